// The main menu's buttons, told apart by GameObject name.
using UnityEngine;

/// <summary>
/// Each click compares the object's name with four button names and asks GameManager for a state
/// change with the button click sound. btnPlay also asks first for the scene "Test1 HB" to load,
/// and any other name does nothing.
/// </summary>
public class MainMenuListener : MonoBehaviour {

	void OnClick () {
		if (name.Equals ("btnPlay")) {
			Application.LoadLevel ("Test1 HB");
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		} else if (name.Equals ("btnEvolve")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EVOLVEMENU);
		} else if (name.Equals ("btnFamily")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.FAMILYMENU);
		} else if (name.Equals ("btnSettings")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
		}
	}
}
