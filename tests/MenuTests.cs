// The menu jobs, run through the menu scene, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.GameState;

/// <summary>
/// Each test begins on the main menu that the GameTest constructor loads with an empty save folder,
/// so values a test does not set start at the defaults; StoreAnswersUnpaidAndGivesNothing, for one,
/// expects zero coins.
/// </summary>
public class MenuTests : GameTest {

	// The store as only a test may set it: every purchase is paid.
	class PaidStore : StoreManager {
		/// <summary>
		/// Reports success to GameManager at once and prints nothing; the test that uses it swaps
		/// it into the static StoreManager.Instance and puts the old one back in finally, so later
		/// tests get the unpaid store again.
		/// </summary>
		public override void Purchase (string package) {
			SingeltonBase<GameManager>.Instance.PurchaseProductResult (package, true);
		}
	}

	static GameManager Game {
		get { return SingeltonBase<GameManager>.Instance; }
	}

	/// <summary>
	/// Find gives the last active object of that name, so this throws a NullReferenceException when
	/// none is active, rather than failing an assertion.
	/// </summary>
	static string Sprite (string name) {
		return Find (name).GetComponentInChildren<UISprite> ().spriteName;
	}

	// What the device printed since the last call.
	string Printed () {
		// Clearing the buffer means each result holds only the output since the previous call; a
		// call whose result is dropped just marks where the next check starts.
		string s = device.ToString ();
		device.GetStringBuilder ().Clear ();
		return s;
	}

	[Fact]
	public void LaunchEntersTheMainMenuWithOneAdAndTheSavedCoins () {
		// The coins are saved before Restart so the second run must load 300 from the save folder;
		// the Printed before it drops the first run's output, so each Split count covers only the
		// relaunch (one occurrence gives two pieces, hence the minus one).
		UserPrefs.totalCoins = 300;
		UserPrefs.Save ();
		Printed ();
		Restart ();
		EngineHost.Run (1f);
		string s = Printed ();
		Assert.Equal (S.MAINMENU, State);
		Assert.Contains ("analytics design: GameLaunch::Splash", s);
		Assert.Equal (1, s.Split ("ad: interstitial").Length - 1);
		Assert.Equal (1, s.Split ("sound: Music").Length - 1);
		Assert.Equal ("300", Label ("Coins"));
		// The music plays on through play and back: it does not start a second time.
		Play ();
		Click ("TutorialButton");
		Click ("ResetButton");
		Click ("btnMenu", 1f);
		Assert.Equal (S.MAINMENU, State);
		Assert.DoesNotContain ("sound: Music", Printed ());
	}

	[Fact]
	public void EvolvePurchaseTakesThePriceAndRaisesTheCounter () {
		// Traced from the asserts: 120 coins, the attack upgrade takes 50 (70 left) and raises the
		// counter from 1 to 2, filling bar 2; health takes another 50 (20 left); energy costs more
		// than 20, so coins and its counter of 1 stay.
		UserPrefs.totalCoins = 120;
		Click ("btnEvolve");
		Assert.Equal (GameManager.GameState.EVOLVEMENU, State);
		Click ("btnAttacKPurchase");
		Assert.Equal (70, UserPrefs.totalCoins);
		Assert.Equal (2, UserPrefs.AttackBarCounter);
		Assert.Equal ("bar-fill", Find ("Attackbar_2").GetComponentInChildren<UISprite> ().spriteName);
		Click ("btnHealthPurchase");
		Assert.Equal (20, UserPrefs.totalCoins);
		Click ("btnEnergyPurchase");
		Assert.Equal (20, UserPrefs.totalCoins);
		Assert.Equal (1, UserPrefs.EnergyBarCounter);
		Click ("btnBack");
		Assert.Equal (GameManager.GameState.MAINMENU, State);
		Assert.Equal ("20", Label ("Coins"));
	}

	[Fact]
	public void EvolveAndFamilyButtonsHideAtTen () {
		// Health already at 10 shows no price and its button takes no clicks; attack goes from 9
		// to 10 for 450 (1000 to 550), and a further click costs nothing.
		UserPrefs.totalCoins = 1000;
		UserPrefs.AttackBarCounter = 9;
		UserPrefs.HealthBarCounter = 10;
		Click ("btnEvolve");
		Assert.False (Find ("btnHealthPurchase").collider.enabled);
		Assert.Null (Find ("HealthPrice"));
		Click ("btnAttacKPurchase");
		Assert.Equal (550, UserPrefs.totalCoins);
		Assert.Equal (10, UserPrefs.AttackBarCounter);
		Click ("btnAttacKPurchase");
		Assert.Equal (550, UserPrefs.totalCoins);
		Assert.False (Find ("btnAttacKPurchase").collider.enabled);
		Assert.Null (Find ("AttackPrice"));
		Click ("btnBack");
		// The counters are set only after the evolve menu is closed; the family menu then reads
		// them: family 2 at 10 is disabled, family 1 goes from 9 to 10 for 140 (550 to 410).
		UserPrefs.Family1Counter = 9;
		UserPrefs.Family2Counter = 10;
		Click ("btnFamily");
		Assert.False (Find ("btnFamily2Purchase").collider.enabled);
		Click ("btnFamily1Purchase");
		Assert.Equal (410, UserPrefs.totalCoins);
		Click ("btnFamily1Purchase");
		Assert.Equal (410, UserPrefs.totalCoins);
		Assert.Equal (10, UserPrefs.Family1Counter);
		Assert.False (Find ("btnFamily1Purchase").collider.enabled);
	}

	[Fact]
	public void FamilyPurchaseUnlocksForTwoHundredThenUpgradesAndIsSaved () {
		// 270 coins: unlocking family 1 takes 200 (70 left), its next upgrade is priced 60 (10
		// left, counter 2); family 2 with 10 coins gives OUTOFCOINS and no unlock. There is no
		// Save call, so the Restart checks prove the purchases saved themselves.
		UserPrefs.totalCoins = 270;
		Click ("btnFamily");
		Assert.Equal ("200", Label ("Family1Price"));
		Assert.Null (Find ("Family1Description"));
		Click ("btnFamily1Purchase");
		Assert.Equal (70, UserPrefs.totalCoins);
		Assert.True (UserPrefs.supportAnimal1);
		Assert.NotNull (Find ("Family1Description"));
		Assert.Equal ("bar-fill", Sprite ("Family1bar_1"));
		Assert.Equal ("60", Label ("Family1Price"));
		Click ("btnFamily1Purchase");
		Assert.Equal (10, UserPrefs.totalCoins);
		Assert.Equal (2, UserPrefs.Family1Counter);
		Click ("btnFamily2Purchase");
		Assert.Equal (S.OUTOFCOINS, State);
		Assert.False (UserPrefs.supportAnimal2);
		Click ("btnBack");
		Assert.Equal (S.MAINMENU, State);
		Assert.Equal ("10", Label ("Coins"));
		Restart ();
		Assert.True (UserPrefs.supportAnimal1);
		Assert.Equal (2, UserPrefs.Family1Counter);
		Assert.Equal (10, UserPrefs.totalCoins);
	}

	[Fact]
	public void AnimalPanelShowsEachAnimalAndBuysOnlyWithEnoughCoins () {
		// Each tuple gives the button, the sprite it shows, how many of the eight health and
		// attack bars are lit, the price label and the level named in the unlock text.
		foreach (var (button, sprite, bars, price, level) in new[] { ("btnLion", "lion", 6, "1000", 4), ("btnElephant", "Elephant", 8, "2000", 6), ("btnRhino", "Rhino", 8, "1500", 8), ("btnSnake", "snake", 4, "500", 2) }) {
			Click (button);
			Assert.Equal (sprite, Sprite ("AnimalSprite"));
			for (int i = 1; i <= 8; i++) {
				Assert.Equal (i <= bars ? "red-enable" : "disable-bar", Sprite ("health_bar" + i));
				Assert.Equal (i <= bars ? "green-enable" : "disable-bar", Sprite ("attack_bar" + i));
			}
			Assert.Equal (price, Label ("Price"));
			Assert.Equal ("Require level " + level + " to unlock", Label ("UnlockDescription"));
		}
		// 1200 minus the lion's 1000 leaves 200 and the remaining count drops from 4 to 3; the
		// elephant's 2000 is more than 200, so its purchase goes to the default store, which does
		// not pay.
		UserPrefs.totalCoins = 1200;
		Click ("btnLion");
		Click ("btnPurchase");
		Assert.Equal (200, UserPrefs.totalCoins);
		Assert.NotNull (Find ("Lion"));
		Assert.Null (Find ("btnPurchase"));
		Assert.Equal ("3", Label ("RemainingAnimals"));
		Assert.Equal ("200", Label ("Coins"));
		Click ("btnElephant");
		Printed ();
		Click ("btnPurchase");
		Assert.Contains ("store: android.test.purchased not paid", Printed ());
		Assert.Equal (200, UserPrefs.totalCoins);
		Assert.False (UserPrefs.isElephantUnlock);
		// Back from play the panel shows the snake again, and its button buys the snake.
		Play ();
		Click ("TutorialButton");
		Click ("ResetButton");
		Click ("btnMenu", 1f);
		Assert.Equal ("snake", Sprite ("AnimalSprite"));
		UserPrefs.totalCoins = 500;
		Click ("btnPurchase");
		Assert.True (UserPrefs.isSnakeUnlock);
		Assert.Equal (0, UserPrefs.totalCoins);
		Restart ();
		Assert.True (UserPrefs.isLionUnlock);
		Assert.NotNull (Find ("Lion"));
	}

	[Fact]
	public void SettingsIconsFollowTheSavedSettingsAndTogglesAreSaved () {
		// Set without Save: the settings icons follow the value in memory. Turning music on plays
		// it; turning sound off silences the click on cancel. Restart then shows both toggles were
		// saved.
		UserPrefs.isMusic = false;
		Click ("btnSettings");
		Assert.Equal ("sound-on", Sprite ("btnSound"));
		Assert.Equal ("music-off", Sprite ("btnMusic"));
		Printed ();
		Click ("btnMusic");
		Assert.Equal ("music-on", Sprite ("btnMusic"));
		Assert.Contains ("sound: Music", Printed ());
		Click ("btnSound");
		Assert.Equal ("sound-off", Sprite ("btnSound"));
		Click ("btnCancel");
		Assert.Equal (S.MAINMENU, State);
		Assert.Null (GameObject.FindWithTag ("LevelSettings"));
		Assert.DoesNotContain ("sound: BUTTONCLICKSOUND", Printed ());
		Restart ();
		Assert.False (UserPrefs.isSound);
		Assert.True (UserPrefs.isMusic);
		Click ("btnSettings");
		Assert.Equal ("sound-off", Sprite ("btnSound"));
		Click ("btnSound");
		Printed ();
		// The tilt control is saved, and play goes on in it with the family following.
		Find ("btnCancel").GetComponent<LevelSettingsListener> ().SetVeichleControls (1);
		Assert.Equal ("tilt-activated", Sprite ("btnControl3"));
		Click ("btnCancel");
		Assert.Contains ("sound: BUTTONCLICKSOUND", Printed ());
		Restart ();
		Assert.Equal (1, UserPrefs.accelerometerFactor);
		Play ();
		Click ("TutorialButton");
		GameObject.FindWithTag ("Player").transform.position = new Vector3 (0f, 0f, 5f);
		EngineHost.Run (1f);
	}

	[Fact]
	public void StoreAnswersUnpaidAndGivesNothing () {
		// With the default store the 1800 pack logs its try and fail events with price 299,
		// restore finds nothing, and no coins or state change.
		Printed ();
		Game.PurchasePackage ("com.brilaro.sbd.coins1800");
		Game.Restore ();
		EngineHost.Run (0.1f);
		string s = Printed ();
		Assert.Contains ("analytics design: Store:IAP:Try:299", s);
		Assert.Contains ("analytics design: Store:IAP:Fail:299", s);
		Assert.Contains ("store: nothing to restore", s);
		Assert.Equal (0, UserPrefs.totalCoins);
		Assert.Equal (S.MAINMENU, State);
	}

	[Fact]
	public void PaidPacksAddTheirCoinsAndThanksAndRemoveAdsStopsAds () {
		StoreManager store = StoreManager.Instance;
		StoreManager.Instance = new PaidStore ();
		try {
			// Running sum of the packs: 1000, 3500, 5300, 8800; each success logs its price and
			// opens the thank-you popup, which btnOk closes.
			int coins = 0;
			foreach (var (package, added, price) in new[] { ("android.test.purchased", 1000, 99), ("com.brilaro.hsj.coins2500", 2500, 199), ("com.brilaro.sbd.coins1800", 1800, 299), ("com.brilaro.sbd.coins3500", 3500, 399) }) {
				Printed ();
				Game.PurchasePackage (package);
				EngineHost.Run (0.1f);
				coins += added;
				Assert.Equal (coins, UserPrefs.totalCoins);
				Assert.Contains ("analytics business: Store:IAP:Success: USD " + price, Printed ());
				Assert.Equal (S.THANKYOU, State);
				Assert.Equal (coins.ToString (), Label ("Coins"));
				Click ("btnOk");
				Assert.Null (GameObject.FindWithTag ("LevelThankyou"));
			}
			Assert.True (UserPrefs.isCoinsPurchsed);
			// Buying coins alone does not stop ads, as the evolve round trip still prints one;
			// only after remove-ads does the same round trip print no ad.
			Click ("btnEvolve");
			Click ("btnBack");
			Assert.Contains ("ad: interstitial", Printed ());
			// Bought from the main menu, remove-ads thanks only when restored.
			Game.PurchasePackage ("com.brilaro.hsj.removead");
			EngineHost.Run (0.1f);
			Assert.Equal (S.MAINMENU, State);
			Assert.Equal (coins, UserPrefs.totalCoins);
			Click ("btnEvolve");
			Click ("btnBack");
			Assert.DoesNotContain ("ad:", Printed ());
		} finally {
			StoreManager.Instance = store;
		}
	}

	[Fact]
	public void RateUsLightsTheStarsThenOpensTheStoreAndIsKept () {
		// With 0.4 seconds run the three stars are lit but no store is opened; another 0.2 seconds
		// opens it, closes the popup and leaves LEVELCOMPLETE. The flag is saved, and with the
		// build flag set btnRate5 opens the other store address.
		Game.ChangeState (S.RATEUS);
		Printed ();
		Click ("btnRate3", 0.4f);
		for (int i = 1; i <= 5; i++)
			Assert.Equal (i <= 3, Find ("Star" + i) != null);
		Assert.DoesNotContain ("open url", Printed ());
		EngineHost.Run (0.2f);
		Assert.Contains ("open url: market://details?id=com.example.honeybadger.simulator", Printed ());
		Assert.Null (GameObject.FindWithTag ("RateUs"));
		Assert.Equal (S.LEVELCOMPLETE, State);
		Restart ();
		Assert.True (UserPrefs.isRatesUS);
		UserPrefs.isAmazonBuild = true;
		try {
			Game.ChangeState (S.RATEUS);
			Click ("btnRate5", 0.6f);
			Assert.Contains ("open url: amzn://apps/android?p=com.example.honeybadger.simulator", Printed ());
		} finally {
			UserPrefs.isAmazonBuild = false;
		}
	}

	[Fact]
	public void RewardPopupOkClosesItAndGoesBack () {
		// Ok must close the popup and return to the main menu without asking the host to quit.
		Game.ChangeState (S.REWARDMENU);
		Click ("btnOk");
		Assert.Null (GameObject.FindWithTag ("RewardMenu"));
		Assert.False (EngineHost.QuitRequested);
		Assert.Equal (S.MAINMENU, State);
	}

	// A manager read before its Awake stays the one of its kind.
	[Fact]
	public void AManagerReadBeforeItsAwakeStaysTheOne () {
		// Reset leaves no scenes registered, so the scene is made here; Instance is read in the
		// same step as AddComponent, before Run gives the engine a frame, and the assertion
		// requires the same object afterwards.
		EngineHost.Reset ();
		GAManager read = null;
		EngineHost.RegisterScene ("Managers", () => {
			new GameObject ("GAManager").AddComponent<GAManager> ();
			read = SingeltonBase<GAManager>.Instance;
		});
		EngineHost.LoadScene ("Managers");
		EngineHost.Run (0.1f);
		Assert.NotNull (Find ("GAManager"));
		Assert.True (read == SingeltonBase<GAManager>.Instance);
	}

	[Fact]
	public void TweetSignsInThenOpensOnePopupMutedAndPostOrCancelUnmutes () {
		// The first click only signs in; the second and third must leave a single popup. While it
		// is open the click sound prints nothing; posting and cancelling each restart the music
		// and let the click sound print again.
		Printed ();
		Click ("btnTwitter");
		Assert.Contains ("twitter: signed in", Printed ());
		Assert.Null (GameObject.FindWithTag ("TweetPopup"));
		Click ("btnTwitter");
		Click ("btnTwitter");
		Assert.Single (GameObject.FindGameObjectsWithTag ("TweetPopup"));
		Game.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		EngineHost.Run (0.1f);
		Assert.DoesNotContain ("sound:", Printed ());
		Click ("btnPostTweet");
		Game.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		string s = Printed ();
		Assert.Contains ("tweet: ", s);
		Assert.Contains ("sound: Music", s);
		Assert.Contains ("sound: BUTTONCLICKSOUND", s);
		Assert.Null (GameObject.FindWithTag ("TweetPopup"));
		Click ("btnTwitter");
		Click ("btnCancelTweet");
		Assert.Null (GameObject.FindWithTag ("TweetPopup"));
		Assert.Contains ("sound: Music", Printed ());
		Game.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		Assert.Contains ("sound: BUTTONCLICKSOUND", Printed ());
	}

	[Fact]
	public void AnalyticsEventsPrintExceptInAnAmazonBuild () {
		// The launch event from the constructor's run is still in the buffer. With the build flag
		// set and a Restart, neither event prints, even in GAMEPLAY.
		Assert.Contains ("analytics design: GameLaunch::Splash", Printed ());
		SingeltonBase<GAManager>.Instance.LogBusinessEvent ("Store:IAP:Success:", "USD", 99);
		SingeltonBase<GAManager>.Instance.LogErrorEvent (GA_Error.SeverityType.error, "lost");
		string s = Printed ();
		Assert.Contains ("analytics business: Store:IAP:Success: USD 99", s);
		Assert.Contains ("analytics error: error lost", s);
		UserPrefs.isAmazonBuild = true;
		try {
			Restart ();
			Game.ChangeState (S.GAMEPLAY);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent ("Store:IAP:Success:", "USD", 99);
			SingeltonBase<GAManager>.Instance.LogErrorEvent (GA_Error.SeverityType.error, "lost");
			Assert.DoesNotContain ("analytics", Printed ());
		} finally {
			UserPrefs.isAmazonBuild = false;
		}
	}

	[Fact]
	public void UserPrefsAreSavedAndLoadedBackOnTheNextRun () {
		// Defaults of a fresh save: accelerometer factor 2, level 1, attack counter 1, family 1
		// counter 0, four animals to unlock. Coins are zeroed after Save, so 1234 after Restart
		// must come from the file.
		Assert.True (UserPrefs.isSound && UserPrefs.isMusic);
		Assert.Equal (new[] { 2, 1, 1, 0, 4 }, new[] { UserPrefs.accelerometerFactor, UserPrefs.currentLevel, UserPrefs.AttackBarCounter, UserPrefs.Family1Counter, UserPrefs.remainingUnlockAnimal });
		UserPrefs.totalCoins = 1234;
		UserPrefs.isSound = false;
		UserPrefs.isSnakeUnlock = true;
		UserPrefs.supportAnimal2 = true;
		UserPrefs.EnergyBarCounter = 7;
		UserPrefs.Family2Counter = 3;
		UserPrefs.questIterations = 2;
		UserPrefs.Save ();
		UserPrefs.totalCoins = 0;
		Restart ();
		Assert.Equal (1234, UserPrefs.totalCoins);
		Assert.False (UserPrefs.isSound);
		Assert.True (UserPrefs.isSnakeUnlock && UserPrefs.supportAnimal2);
		Assert.Equal (new[] { 7, 3, 2 }, new[] { UserPrefs.EnergyBarCounter, UserPrefs.Family2Counter, UserPrefs.questIterations });
	}

	[Fact]
	public void EachPopupStateOpensItsPopupAndOtherStatesHideTheBackground () {
		// The background shows with the settings popup and goes with it; OUTOFCOINS must add no
		// objects at all, while each state in the list opens the popup found by its tag.
		Click ("btnSettings");
		Assert.NotNull (Find ("Background(Clone)"));
		Click ("btnCancel");
		Assert.Null (Find ("Background(Clone)"));
		int objects = EngineHost.SceneObjects.Count ();
		Game.ChangeState (S.OUTOFCOINS);
		Assert.Equal (objects, EngineHost.SceneObjects.Count ());
		foreach (var (state, tag) in new[] { (S.LEVELEXIT, "LevelExit"), (S.LEVELSETTINGS, "LevelSettings"), (S.EVOLVEMENU, "EvolveMenu"), (S.FAMILYMENU, "FamilyMenu"), (S.RATEUS, "RateUs"), (S.THANKYOU, "LevelThankyou"), (S.REWARDMENU, "RewardMenu"), (S.TUTORIAL, "Tutorial") }) {
			Game.ChangeState (state);
			Assert.Equal (state, State);
			Assert.NotNull (GameObject.FindWithTag (tag));
		}
	}

	[Fact]
	public void MainMenuAdFollowsTheStateBeforeAndRateUsComesOnTheThirdLevelComplete () {
		// Each pair gives the state left and whether entering the main menu then prints an
		// interstitial.
		foreach (var (before, ad) in new[] { (S.EVOLVEMENU, true), (S.LEVELEXIT, true), (S.GAMEPLAY, true), (S.FAMILYMENU, false), (S.LEVELSETTINGS, false), (S.THANKYOU, false) }) {
			Game.ChangeState (before);
			Printed ();
			Game.ChangeState (S.MAINMENU);
			Assert.Equal (ad, Printed ().Contains ("ad: interstitial"));
		}
		// The third LEVELCOMPLETE turns into RATEUS and the fourth does not; once isRatesUS is
		// saved, three completes after Restart stay LEVELCOMPLETE.
		Game.ChangeState (S.LEVELCOMPLETE);
		Game.ChangeState (S.LEVELCOMPLETE);
		Assert.Equal (S.LEVELCOMPLETE, State);
		Game.ChangeState (S.LEVELCOMPLETE);
		Assert.Equal (S.RATEUS, State);
		Assert.NotNull (GameObject.FindWithTag ("RateUs"));
		Game.ChangeState (S.LEVELCOMPLETE);
		Assert.Equal (S.LEVELCOMPLETE, State);
		UserPrefs.isRatesUS = true;
		UserPrefs.Save ();
		Restart ();
		for (int i = 0; i < 3; i++)
			Game.ChangeState (S.LEVELCOMPLETE);
		Assert.Equal (S.LEVELCOMPLETE, State);
	}
}
