/*
 * Handles the level challenge popup. Start shows the level's time limit minus 20 seconds. Each
 * button destroys the popup tagged Tutorial, unloads unused assets and returns GameManager to
 * gameplay with a click sound. Only AcceptBtn takes the 20 seconds off with AddTime and sets
 * Constants.ChallengeState to true; CloseBtn and RejectBtn set it to false.
 */
using UnityEngine;

public class TotorialListener : MonoBehaviour {

	public UILabel challengeText;

	// Use this for initialization
	void Start ()
	{
		// Episode and level are 1-based, hence the -1 on each index; a stored limit of 90 shows as
		// 70.
		string t = (Constants.timePerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1]-20f).ToString();
		challengeText.GetComponent<UILabel>().text =  "Complete this levele in " + t +" seconds without any fault to earn bonus points.";
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnClick()
	{
		if(this.name.Equals("CloseBtn"))
		{
			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
		else if(this.name.Equals("AcceptBtn"))
		{
			SingeltonBase<GameManager>.Instance.AddTime(-20f);
			Constants.ChallengeState = true;
			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else if(this.name.Equals("RejectBtn"))
		{
			Debug.LogError("Challenge Rejected");
			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
	}
}
