// The menu scene's manager: enters the main menu and shows the coins; kept across scenes, it
// takes the menu of the menu scene each time that scene loads again.
using UnityEngine;

public class MenuManager : SingeltonBase<MenuManager> {
	public GameObject mainMenu;
	public UILabel coinsLabel;

	public override void Awake () {
		base.Awake ();
		if (Instance != this) {
			// Back in the menu scene: this copy goes, the kept one shows this scene's menu.
			Instance.mainMenu = mainMenu;
			Instance.coinsLabel = coinsLabel;
			Instance.StartMenu ();
		}
	}

	void Start () {
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.MAINMENU);
		StartMenu ();
	}

	// The family and animal unlock purchases spend coins while the main menu shows them.
	void Update () {
		if (coinsLabel)
			coinsLabel.text = UserPrefs.totalCoins.ToString ();
	}

	public void StartMenu () {
		mainMenu.SetActive (true);
		coinsLabel.text = UserPrefs.totalCoins.ToString ();
	}

	public void PurchaseProductResult (string package, bool result) {
		coinsLabel.text = UserPrefs.totalCoins.ToString ();
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.THANKYOU);
	}
}
