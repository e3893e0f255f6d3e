using UnityEngine;

public class LevelRewardMenu : MonoBehaviour {
	
	void Start(){
    }
    void Update(){
    }
	
	void OnClick(){
		Debug.Log(this);
		if (name.Equals("btnOk")){
			Destroy(GameObject.FindGameObjectWithTag("RewardMenu"));
			// Quits the app; this has no effect in the editor.
			Application.Quit();
		}
    }
}
