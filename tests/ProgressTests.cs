// The quests and levels, and the rules they rest on, run through the play scene.
using System.Linq;
using UnityEngine;
using Xunit;
using P = PreviewLabs.PlayerPrefs;

public class ProgressTests : GameTest {

	static QuestManager Quests { get { return Find ("Main Camera").GetComponent<QuestManager> (); } }
	static ExperienceManager Exp { get { return Find ("Manager").GetComponent<ExperienceManager> (); } }
	static EventHandler Hud { get { return Find ("Attack1").GetComponent<EventHandler> (); } }
	static Transform Badger { get { return GameObject.FindWithTag ("Player").transform; } }
	// The count label of the quest panel's target 1-3.
	static string Count (int target) { return Find ("Target" + target).GetComponentInChildren<UILabel> ().text; }
	static float Bar (string tag) { return GameObject.FindWithTag (tag).GetComponent<UISlider> ().sliderValue; }
	int Printed (string line) { return device.ToString ().Split ('\n').Count (l => l.Trim () == line); }

	// Plays a saved game at that level (its points 0) and quest.
	void PlayAt (int level, int quest, int iterations = 0) {
		P.SetBool ("gameStarted", true);
		P.SetInt ("currentExpLevel", level);
		P.SetFloat ("expNeeded", 10 * (level + 1) * (level + 1));
		P.SetInt ("currentQuest", quest);
		P.SetInt ("questIterations", iterations);
		P.Flush ();
		Restart ();
		Play ();
	}

	// The badger walks straight ahead until it is that near the target (at most 10 s).
	static void WalkTo (Transform target, float near) {
		EngineHost.Touch (640f, 300f);
		EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Touch (640f, 400f);
		for (int i = 0; i < 500 && Vector3.Distance (target.position, Badger.position) > near; i++)
			EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Lift ();
		EngineHost.Run (0.1f);
	}

	// The badger turns on the spot to face the point, as a finger dragged sideways does.
	static void Face (Vector3 point) {
		Vector3 d = point - Badger.position;
		float turn = Mathf.DeltaAngle (Badger.eulerAngles.y, Mathf.Atan2 (d.x, d.z) * Mathf.Rad2Deg);
		EngineHost.Touch (640f, 300f);
		EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Touch (turn > 0f ? 740f : 540f, 300f);
		EngineHost.Run (Mathf.Abs (turn) / 30f);
		EngineHost.Lift ();
		EngineHost.Run (0.1f);
	}

	// Holds the eat button for that long, then lets go.
	static void Eat (float seconds) {
		GameObject button = Find ("EatButton");
		Assert.True (EngineHost.Press (button, true));
		EngineHost.Run (seconds);
		button.SendMessage ("OnPress", false);
		EngineHost.Run (0.1f);
	}

	// Each animal of the quest counts on the panel, a clone as well; the last one completes
	// it (sound, XP, coins, blink, banner) and the next quest is loaded back on the next run.
	[Fact]
	public void QuestCountsItsAnimalsCompletesAndIsLoadedBack () {
		PlayAt (1, 4);
		Assert.Equal ("Quest: 5 / 20", Label ("QuestNumber"));
		Assert.Equal ("Reward:  50 XP", Label ("Reward"));
		WalkTo (Find ("Rat").transform, 2.3f);
		Click ("Attack1", 1.5f);
		Assert.Equal ("0 / 1", Count (1));
		Assert.Equal ("1 / 2", Count (2));
		Assert.Equal (3, UserPrefs.totalCoins);
		Quests.updateQuest ("Rat(Clone)");
		Assert.Equal ("2 / 2", Count (2));
		Assert.Equal (0, Printed ("sound: QUESTCOMPLETIONSOUND"));
		Quests.updateQuest ("Fox(Clone)");
		Assert.Equal (1, Printed ("sound: QUESTCOMPLETIONSOUND"));
		Assert.Equal (13, UserPrefs.totalCoins);
		// 3 for the rat and 50 for the quest, at level 1 that needs 40.
		Assert.Equal (2, ExperienceManager.currentExpLevel);
		Assert.Equal (13f, ExperienceManager.currentExpPoints);
		Assert.Equal ("Quest: 6 / 20", Label ("QuestNumber"));
		Assert.Equal ("Reward:  60 XP", Label ("Reward"));
		Assert.Equal ("0 / 1", Count (1));
		Assert.NotNull (Find ("NextQuest"));
		UIPanel panel = Find ("QuestPanel").GetComponent<UIPanel> ();
		EngineHost.Run (0.1f);
		Assert.Equal (0.5f, panel.alpha);
		EngineHost.Run (0.5f);
		Assert.Equal (1f, panel.alpha);
		EngineHost.Run (5f);
		Assert.Null (Find ("NextQuest"));
		Assert.Equal (1f, panel.alpha);
		Restart ();
		Play ();
		Assert.Equal ("Quest: 6 / 20", Label ("QuestNumber"));
		Assert.Equal (13, UserPrefs.totalCoins);
	}

	// Quest 9 brings a meat-snatch lion or bear to a snatch spot; it walks to the carrion and
	// eats, fights the badger and its family member that come near, and once killed the badger
	// eats it; eating the carrion then completes the quest. Completing quest 13 brings one for
	// quest 14.
	[Fact]
	public void CarrionQuestsBringAMeatSnatcherThatCanBeKilledAndEaten () {
		P.SetInt ("HealthBarCounter", 10);
		P.SetBool ("supportAnimal1", true);
		PlayAt (19, 9);
		MeatSnatchAnimalController snatcher = EngineHost.SceneObjects.Single (g => g.GetComponent<MeatSnatchAnimalController> () != null).GetComponent<MeatSnatchAnimalController> ();
		Assert.Contains (snatcher.name, new[] { "Lion(Clone)", "Bear(Clone)" });
		Assert.Contains (Quests.snatchQuestSpawnLocArr, s => Vector3.Distance (s.transform.position, snatcher.transform.position) < 1f);
		Transform carrion = EngineHost.SceneObjects.Where (g => g.name == "Carrion").OrderBy (g => Vector3.Distance (g.transform.position, snatcher.transform.position)).First ().transform;
		EngineHost.Run (40f);
		Assert.InRange (Vector3.Distance (carrion.position, snatcher.transform.position), 0f, 1.5f);
		Assert.True (snatcher.GetComponent<Animator> ().GetBool ("IsEat"));
		Face (carrion.position);
		WalkTo (carrion, 9f);
		EngineHost.Run (8f);
		Assert.True (Bar ("HealthBar") < 1f);
		// The badger's attack sets the family member on it too.
		Face (snatcher.transform.position);
		Click ("Attack1", 1.5f);
		float points = ExperienceManager.currentExpPoints;
		for (int i = 0; i < 400 && !snatcher.isDead; i++) {
			snatcher.getHit (0, 0);
			EngineHost.Run (0.5f);
		}
		Assert.True (snatcher.isDead);
		Assert.Equal (points + (snatcher.name == "Lion(Clone)" ? 35f : 27f), ExperienceManager.currentExpPoints);
		Assert.Equal ("Quest: 10 / 20", Label ("QuestNumber"));
		Face (snatcher.transform.position);
		WalkTo (snatcher.transform, 1.5f);
		Eat (2.5f);
		Assert.True (snatcher == null);
		Assert.True (Bar ("HungerBar") > 0.9f);
		Face (carrion.position);
		WalkTo (carrion, 1.2f);
		// The finger lifts as the bar empties: the carrion goes, and its eat button with it.
		GameObject button = Find ("EatButton");
		Assert.True (EngineHost.Press (button, true));
		for (int i = 0; i < 500 && Bar ("EatProgressBar") > 0f; i++)
			EngineHost.Step ();
		button.SendMessage ("OnPress", false);
		EngineHost.Run (0.1f);
		Assert.True (carrion == null);
		Assert.False (button.GetComponent<Collider> ().enabled);
		Assert.Equal ("Quest: 11 / 20", Label ("QuestNumber"));
		Assert.DoesNotContain (EngineHost.SceneObjects, g => g.GetComponent<MeatSnatchAnimalController> () != null);

		PlayAt (19, 13);
		int calls = Printed ("sound: Lion") + Printed ("sound: Bear");
		Quests.updateQuest ("Bear");
		Quests.updateQuest ("Wolf(Clone)");
		EngineHost.Run (0.1f);
		Assert.Equal ("Quest: 15 / 20", Label ("QuestNumber"));
		Assert.Single (EngineHost.SceneObjects, g => g.GetComponent<MeatSnatchAnimalController> () != null);
		Assert.Equal (calls + 1, Printed ("sound: Lion") + Printed ("sound: Bear"));
	}

	// Quests 6 and 11 count their animal only once the badger has been into a burrow to dig.
	[Fact]
	public void DiggingQuestsCountOnlyAfterADig () {
		PlayAt (1, 6);
		Quests.updateQuest ("Rat");
		Assert.Equal ("0 / 1", Count (1));
		EngineHost.Run (10f);
		// Back into the burrow behind the badger.
		Collider dig = Find ("DigBtn").GetComponent<Collider> ();
		EngineHost.Touch (640f, 300f);
		EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Touch (640f, 200f);
		for (int i = 0; i < 200 && !dig.enabled; i++)
			EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Lift ();
		Assert.True (EngineHost.Press (Find ("DigBtn"), true));
		EngineHost.Run (2f);
		Assert.Contains (EngineHost.SceneObjects, g => g.name == "Rat(Clone)" || g.name == "Hare(Clone)");
		Quests.updateQuest ("Rat(Clone)");
		Assert.Equal ("Quest: 8 / 20", Label ("QuestNumber"));
		PlayAt (1, 11);
		Quests.updateQuest ("Hare");
		Assert.Equal ("0 / 1", Count (1));
		Assert.Equal ("Quest: 12 / 20", Label ("QuestNumber"));
	}

	// After the 20th quest, done in the same run as the others, the quests start again at
	// the first with one more iteration, which is saved; animals then bite 5 harder.
	[Fact]
	public void AfterTheLastQuestTheCycleStartsAgainHarder () {
		PlayAt (1, 0);
		for (int n = 0; n < 20; n++)
			foreach (string animal in Quests.questInfo[n].ToArray ()) {
				// What walking into a burrow does.
				Constants.isDiggingDone = true;
				Quests.updateQuest (animal + "(Clone)");
				// Quest 17 counts its snake from none, whatever quest 9 counted.
				if (n == 16 && animal == "Zebra")
					Assert.Equal ("0 / 1", Count (2));
			}
		Assert.Equal (20, Printed ("sound: QUESTCOMPLETIONSOUND"));
		Assert.Equal (1, UserPrefs.questIterations);
		Assert.Equal ("Quest: 1 / 20", Label ("QuestNumber"));
		Assert.Equal ("Reward:  10 XP", Label ("Reward"));
		Quests.updateQuest ("Hare");
		Assert.Equal ("0 / 1", Count (1));
		Quests.updateQuest ("Rat");
		Assert.Equal ("Quest: 2 / 20", Label ("QuestNumber"));
		GameObject lioness = Find ("Lioness");
		lioness.transform.position = Badger.position + new Vector3 (0f, 0f, 2f);
		float health = Hud.playerUpdatedHealth;
		lioness.GetComponent<Type1NPCAnimalController> ().deliverAttackType1 ();
		Assert.Equal (20f + 1.5f * ExperienceManager.currentExpLevel + 5f, health - Hud.playerUpdatedHealth, 3);
		Restart ();
		Play ();
		Assert.Equal (1, UserPrefs.questIterations);
		Assert.Equal ("Quest: 2 / 20", Label ("QuestNumber"));
	}

	// One gain can raise several levels, each by the table 10·(n+1)², the surplus carried;
	// each level-up shows the fading popup and the effect, plays its sound, shows an ad from
	// level 2, grows health and energy, speeds up rats and hares, and unlocks the snake, lion,
	// elephant and rhino at levels 2, 4, 6 and 8; all of it is loaded back on the next run.
	[Fact]
	public void LevelsFollowTheTableUnlockAnimalsAndAreLoadedBack () {
		Play ();
		Click ("TutorialButton");
		int ads = Printed ("ad: interstitial");
		float energy = Hud.totalEnergy;
		Exp.saveExp (145);
		Assert.Equal (3, ExperienceManager.currentExpLevel);
		Assert.Equal (5f, ExperienceManager.currentExpPoints);
		Assert.Equal (160f, ExperienceManager.expNeeded);
		Assert.Equal ("3", Label ("LevelNumber"));
		Assert.Equal ("3 %", Label ("ExperiencePercentage"));
		Assert.Equal (3, Printed ("sound: LEVELUPSOUND"));
		Assert.Equal (ads + 2, Printed ("ad: interstitial"));
		Assert.Equal (170f, Hud.totalHealth);
		Assert.True (Hud.totalEnergy > energy);
		Assert.Equal (1.65f, Constants.updatedRatSpeed, 3);
		Assert.Equal (2.15f, Constants.updatedHareSpeed, 3);
		Assert.True (UserPrefs.isSnakeUnlock);
		Assert.NotNull (Find ("Anaconda"));
		Assert.Null (Find ("Lion"));
		Assert.Equal (3, EngineHost.SceneObjects.Count (g => g.name == "LevelUpEffect(Clone)"));
		UIPanel popup = Find ("LevelComplete(Clone)").GetComponent<UIPanel> ();
		EngineHost.Run (0.5f);
		Assert.InRange (popup.alpha, 0.08f, 0.5f);
		EngineHost.Run (3f);
		Assert.Null (Find ("LevelComplete(Clone)"));
		Assert.Null (Find ("LevelUpEffect(Clone)"));
		Exp.saveExp (1895);
		Assert.Equal (8, ExperienceManager.currentExpLevel);
		Assert.True (UserPrefs.isLionUnlock && UserPrefs.isElephantUnlock && UserPrefs.isRhinoUnlock);
		string[] unlocked = { "Anaconda", "Lion", "Elephant", "Rhino" };
		Assert.All (unlocked, animal => Assert.NotNull (Find (animal)));
		Constants.updatedRatSpeed = 1.5f;
		Restart ();
		Play ();
		Assert.Equal ("8", Label ("LevelNumber"));
		Assert.Equal ("0 %", Label ("ExperiencePercentage"));
		Assert.Equal (810f, ExperienceManager.expNeeded);
		Assert.Equal (270f, Hud.totalHealth);
		Assert.Equal (1.9f, Constants.updatedRatSpeed, 3);
		Assert.All (unlocked, animal => Assert.NotNull (Find (animal)));
	}

	// Kills of animals the quest does not list, or no longer lists, change nothing.
	[Fact]
	public void AnimalsOutsideTheQuestLeaveItAlone () {
		PlayAt (1, 4);
		Quests.updateQuest ("Fox");
		Quests.updateQuest ("Fox(Clone)");
		Quests.updateQuest ("Hare(Clone)");
		Quests.updateQuest ("BeeHive");
		Assert.Equal ("1 / 1", Count (1));
		Assert.Equal ("0 / 2", Count (2));
		Assert.Equal ("Quest: 5 / 20", Label ("QuestNumber"));
		Assert.Equal (0, Printed ("sound: QUESTCOMPLETIONSOUND"));
	}

	// At the top level, 20, the bar stays full and no more experience is taken, on this run and
	// the next.
	[Fact]
	public void AtTheTopLevelExperienceStops () {
		PlayAt (19, 0);
		Exp.saveExp (4005);
		Assert.Equal (20, ExperienceManager.currentExpLevel);
		Assert.Equal ("100 %", Label ("ExperiencePercentage"));
		float earned = ExperienceManager.totalExpEarned;
		Exp.saveExp (500);
		Assert.Equal (earned, ExperienceManager.totalExpEarned);
		Assert.Equal (1, Printed ("sound: LEVELUPSOUND"));
		Restart ();
		Play ();
		Assert.Equal ("20", Label ("LevelNumber"));
		Assert.Equal ("100 %", Label ("ExperiencePercentage"));
	}

	// Every gain is multiplied by the completed cycles plus one: in the third cycle a rat gives 9
	// and the first quest 30.
	[Fact]
	public void QuestIterationsMultiplyEveryExperienceGain () {
		PlayAt (1, 0, 2);
		WalkTo (Find ("Rat").transform, 2.3f);
		Click ("Attack1", 1.5f);
		Assert.Equal ("Quest: 2 / 20", Label ("QuestNumber"));
		Assert.Equal (39f, ExperienceManager.currentExpPoints);
		Assert.Equal (39f, ExperienceManager.totalExpEarned);
	}
}
