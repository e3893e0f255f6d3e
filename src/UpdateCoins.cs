using UnityEngine;

public class UpdateCoins : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// The balance is read once at Start, so later changes to totalCoins are not shown here.
		GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
