using UnityEngine;

public class RateUsContoller : MonoBehaviour
{

    // Use this for initialization
    public GameObject rateuspanel;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnClick()
    {
        // The star count is the last character of the button name, for example a name ending in
        // "3" gives 3. A non-digit gives -1, and then no star is lit and all five are cleared.
        string name = this.gameObject.name;
        int length = name.Length;
        int numRate = (int)(char.GetNumericValue(name[length - 1]));

    
        // This lights the first numRate of five children and clears the rest, so rateuspanel needs
        // at least five children.
        for (int i = 0; i < numRate; i++) {
        	rateuspanel.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = Mathf.Max(numRate, 0); i < 5; i++) {
        	rateuspanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The 0.5 s delay leaves the filled stars visible before the store link opens.
        Invoke("RateUs", 0.5f);
        Constants.neverrateus = true;

    }
    void RateUs()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS::Rate");
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.example.honeybadger.simulator");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.honeybadger.simulator");
        }
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        Destroy(GameObject.FindGameObjectWithTag("RateUs"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
    }
    void sendRateUsCall()
    {
        Debug.Log("sendRateUsCall");
        
        Application.OpenURL("market://details?id=com.example.honeybadger.simulator");
        
    }
}
