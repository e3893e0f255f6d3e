/*
 * Handles the pause dialog's buttons, with each instance branching on its GameObject name. Resume,
 * restart and menu each call resumeGame on the object tagged resetbtn, then destroy the dialog
 * tagged LevelExit and free unused assets. Resume returns to the previous game state, restart
 * reloads the gameplay scene, and menu loads the menu scene; the last two request an ad first.
 */
using UnityEngine;

public class LevelExitListener : MonoBehaviour {
	
	void Start(){
		// Only the cancel button's instance turns the submenu background on.
		if (gameObject.name.Equals("btnCancel")){
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}
	
	void Update(){
		
	}
	
	void OnClick() {
		
		if (name.Equals("btnResume")){
			GameObject resetbtn = GameObject.FindGameObjectWithTag("resetbtn");
			resetbtn.GetComponent<PauseResume>().resumeGame();		
			Destroy(GameObject.FindGameObjectWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		
		} else if (name.Equals("btnRestart")){
			GameObject resetbtn = GameObject.FindGameObjectWithTag("resetbtn");
			resetbtn.GetComponent<PauseResume>().resumeGame();
			
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnMainMenu();
			
			Destroy(GameObject.FindGameObjectWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Test1 HB");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
			
		} else if (name.Equals("btnMenu")){
			GameObject resetbtn = GameObject.FindGameObjectWithTag("resetbtn");
			resetbtn.GetComponent<PauseResume>().resumeGame();
			
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnMainMenu();
			
			Destroy(GameObject.FindGameObjectWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		}
	}
}
