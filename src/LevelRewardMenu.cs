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
			// Closes the popup, back to the state before it.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		}
    }
}
