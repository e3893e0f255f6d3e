using UnityEngine;

public class LevelThankyouListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only the OK button's instance enables the background, so it happens once per popup.
        if (this.gameObject.name.Equals("btnOk"))
        {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick() {
        if (this.name.Equals("btnOk"))
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
            Resources.UnloadUnusedAssets();
        }
    
    }
}
