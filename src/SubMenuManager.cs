// Opens the popup of a popup game state from Resources "SubMenus/<Tag>" and shows the dim
// background behind it; the popups' own listeners close them.
using UnityEngine;
using System.Collections.Generic;

public class SubMenuManager : SingeltonBase<SubMenuManager> {
	static readonly Dictionary<GameManager.GameState, string> popups = new Dictionary<GameManager.GameState, string> {
		{ GameManager.GameState.LEVELEXIT, "LevelExit" },
		{ GameManager.GameState.LEVELSETTINGS, "LevelSettings" },
		{ GameManager.GameState.EVOLVEMENU, "EvolveMenu" },
		{ GameManager.GameState.FAMILYMENU, "FamilyMenu" },
		{ GameManager.GameState.RATEUS, "RateUs" },
		{ GameManager.GameState.THANKYOU, "LevelThankyou" },
		{ GameManager.GameState.REWARDMENU, "RewardMenu" },
		{ GameManager.GameState.TUTORIAL, "Tutorial" }
	};
	private GameObject background;

	public void SwitchMenu (GameManager.GameState state) {
		string popup;
		if (popups.TryGetValue (state, out popup)) {
			Instantiate (Resources.Load ("SubMenus/" + popup));
		} else if (background) {
			background.SetActive (false);
		}
	}

	public void EnableBackground () {
		if (!background) {
			background = (GameObject)Instantiate (Resources.Load ("SubMenus/Background"));
			background.transform.parent = transform;
		}
		background.SetActive (true);
	}
}
