// The play jobs and the rules they rest on, run through the play scene.
using System.Linq;
using UnityEngine;
using Xunit;
using P = PreviewLabs.PlayerPrefs;

/// <summary>
/// Each test drives the play scene through EngineHost touches, frame steps and clicks, then reads
/// the outcome back off HUD sliders, labels, colliders and the text collected in device.
/// </summary>
public class PlayTests : GameTest {

	/// <summary>
	/// xUnit builds a new instance for each test, so these static fields are set back here; without
	/// this, an escape or dig flag or a raised rat or hare speed left by one test would change
	/// another test's numbers.
	/// </summary>
	public PlayTests () {
		// As in a new run of the program.
		Constants.isEscapeSpray = false;
		Constants.isDiggingDone = false;
		Constants.updatedRatSpeed = 1.5f;
		Constants.updatedHareSpeed = 2f;
		ExperienceManager.currentQuest = 0;
	}

	/// <summary>
	/// Looked up again on every use, so after the death reload it returns the new badger and not
	/// the destroyed one.
	/// </summary>
	static Transform Badger { get { return GameObject.FindWithTag ("Player").transform; } }
	static EventHandler Hud { get { return Find ("Attack1").GetComponent<EventHandler> (); } }
	/// <summary>
	/// Bar reads a HUD slider found by tag, while Health reads the first slider under the named
	/// animal, its own health bar.
	/// </summary>
	static float Bar (string tag) { return GameObject.FindWithTag (tag).GetComponent<UISlider> ().sliderValue; }
	static float Health (string animal) { return Find (animal).GetComponentInChildren<UISlider> ().sliderValue; }
	static float Distance (string name) { return Vector3.Distance (Find (name).transform.position, Badger.position); }
	static bool Shown (string button) { return Find (button).GetComponent<Collider> ().enabled; }
	/// <summary>
	/// The appended newline stops a longer line that merely begins with the same text from counting
	/// as a match.
	/// </summary>
	bool Printed (string line) { return device.ToString ().Contains (line + "\n"); }

	// Plays past the first-time tutorial.
	void Start () {
		Play ();
		Click ("TutorialButton");
	}

	// A finger goes down, drags (dx, dy) pixels, holds that many seconds and lifts.
	static void Drag (float dx, float dy, float seconds) {
		EngineHost.Touch (640f, 300f);
		EngineHost.Run (EngineHost.FrameTime);
		EngineHost.Touch (640f + dx, 300f + dy);
		EngineHost.Run (seconds);
		EngineHost.Lift ();
		EngineHost.Run (0.1f);
	}

	// Brings the animal that far in front of the badger.
	static GameObject Ahead (string name, float metres) {
		GameObject a = Find (name);
		// Badger.forward is used, so the animal lands in front of the badger even after it has
		// turned.
		a.transform.position = Badger.position + Badger.forward * metres;
		return a;
	}

	// Holds the eat button that long, then lifts the finger (which reaches it even once its collider is off).
	static void Eat (float seconds) {
		// Asserting the press result makes the helper fail at once if the eat button could not be
		// pressed.
		Assert.True (EngineHost.Press (Find ("EatButton"), true));
		EngineHost.Run (seconds);
		Find ("EatButton").SendMessage ("OnPress", false);
		EngineHost.Run (0.1f);
	}

	[Fact]
	public void PlayBuildsTheBadgerTheCameraBehindTheHudAndTheQuest () {
		// The camera check projects the camera's offset onto the badger's facing. A value between
		// -7.4 and -7.4 to -7.6 means the camera sits about 7.5 m straight behind. Hunger starts
		// just under half.
		Play ();
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Assert.True (Printed ("analytics design: PlayArea:Start"));
		Assert.Equal ("HoneyBadger(Clone)", Badger.name);
		Vector3 back = Find ("Main Camera").transform.position - Badger.position;
		Assert.InRange (Vector3.Dot (back, Badger.forward), -7.6f, -7.4f);
		Assert.Equal (1f, Bar ("HealthBar"));
		Assert.Equal (1f, Bar ("EnergyBar"));
		Assert.InRange (Bar ("HungerBar"), 0.49f, 0.5f);
		Assert.Equal ("0", Label ("LevelNumber"));
		Assert.Equal ("Quest: 1 / 20", Label ("QuestNumber"));
		Assert.Equal ("Reward:  10 XP", Label ("Reward"));
	}

	[Fact]
	public void HudBarsDrainRegrowBlinkAndDeathReloadsThePlayScene () {
		Start ();
		Click ("RunToggle");
		// Two seconds of running costs 10 to 20 % of energy, and three idle seconds refill it
		// fully. After 150 s hunger is empty and health has started to fall, but the low-health
		// sound has not yet played.
		Drag (0f, 100f, 2f);
		Assert.InRange (Bar ("EnergyBar"), 0.8f, 0.9f);
		EngineHost.Run (3f);
		Assert.Equal (1f, Bar ("EnergyBar"));
		EngineHost.Run (150f);
		Assert.Equal (0f, Bar ("HungerBar"));
		Assert.InRange (Bar ("HealthBar"), 0.8f, 0.99f);
		Assert.False (Printed ("sound: PLAYERHEALTHDOWNSOUND"));
		// Capped at 1000 runs of 0.1 s, so a bar that never falls to 0.3 cannot hang the test.
		for (int i = 0; i < 1000 && Bar ("HealthBar") > 0.3f; i++)
			EngineHost.Run (0.1f);
		// Both flags only ever turn on, so the blink passes if each alpha shows up in any of the
		// 50 frames, in either order.
		bool dim = false, lit = false;
		for (int i = 0; i < 50; i++) {
			EngineHost.Step ();
			float alpha = Find ("HealthPanel").GetComponent<UIPanel> ().alpha;
			dim |= alpha == 0.5f;
			lit |= alpha == 1f;
		}
		Assert.True (dim && lit);
		Assert.True (Printed ("sound: PLAYERHEALTHDOWNSOUND"));
		// Kept so the check after the reload can use Unity's overloaded ==, which makes a
		// destroyed object compare equal to null.
		Transform dead = Badger;
		for (int i = 0; i < 2000 && !Printed ("sound: PLAYERDEATHSOUND"); i++)
			EngineHost.Step ();
		// 1.9 s after the death sound the ad has shown while health still reads 0. After 0.2 s
		// more the scene has reloaded, with full health and hunger back at half.
		EngineHost.Run (1.9f);
		Assert.True (Printed ("ad: interstitial"));
		Assert.Equal (0f, Bar ("HealthBar"));
		EngineHost.Run (0.2f);
		Assert.True (dead == null);
		Assert.Equal (1f, Bar ("HealthBar"));
		Assert.Equal (0.5f, Bar ("HungerBar"), 2);
	}

	[Fact]
	public void TouchWalksRunsBacksAndTurnsWithTheCameraAndFamilyFollowing () {
		Start ();
		// One second of walking ends near z 3.1. Running adds about 6 m more, to about 9.3, and
		// one second of backing loses about 3 m. A one-second left drag turns to about 329
		// degrees, roughly 30 degrees a second, and two seconds to the right end near 28.
		Drag (0f, 100f, 1f);
		Assert.InRange (Badger.position.z, 2.9f, 3.3f);
		Click ("RunToggle");
		Drag (0f, 100f, 1f);
		Assert.InRange (Badger.position.z, 8.9f, 9.7f);
		Click ("RunToggle");
		Drag (0f, -100f, 1f);
		Assert.InRange (Badger.position.z, 6.0f, 7f);
		Drag (-100f, 0f, 1f);
		Assert.InRange (Badger.eulerAngles.y, 327f, 331f);
		Drag (100f, 0f, 2f);
		Assert.InRange (Badger.eulerAngles.y, 26f, 31f);
		EngineHost.Run (2f);
		Vector3 back = Find ("Main Camera").transform.position - Badger.position;
		Assert.True (Vector3.Dot (back, Badger.forward) < -7f);
		Assert.True (Distance ("SupportHoneyBadger1") < 2.5f && Distance ("SupportHoneyBadger2") < 2.5f);
	}

	[Fact]
	public void AttackSpendsEnergyAndKillsPayCoinsXpAndQuestWhileTheCatFightsBack () {
		Start ();
		Drag (0f, 100f, 3.4f);
		Assert.True (Find ("Rat").transform.position.z > 11f);
		Click ("Attack1");
		Assert.True (Printed ("sound: PLAYERATTACKSOUND"));
		// One attack costs exactly 5 energy.
		Assert.Equal (Hud.totalEnergy - 5f, Hud.playerUpdatedEnergy);
		Assert.True (Bar ("EnergyBar") < 1f);
		EngineHost.Run (1.5f);
		Assert.True (Find ("Rat").GetComponent<Type3NPCAnimalController> ().isDead);
		Assert.Equal ("+3$", Label ("CoinsWon"));
		Assert.Equal ("+3XP", Label ("XPWon"));
		// The rat pays 3 coins on top of a starting 10, giving 13, and moves the quest on from 1
		// to 2.
		Assert.Equal (13, UserPrefs.totalCoins);
		Assert.Equal ("Quest: 2 / 20", Label ("QuestNumber"));
		// A wild cat: 19 % a hit with the attack bought up and level 1; it earns 9 XP.
		UserPrefs.AttackBarCounter = 10;
		Type2NPCAnimalController cat = Ahead ("WildCat", 4f).GetComponent<Type2NPCAnimalController> ();
		float xp = ExperienceManager.currentExpPoints;
		// Up to 15 clicks, 1.06 s apart, are enough for the level-1 attack to bring the cat down.
		for (int i = 0; i < 15 && !cat.isDead; i++)
			Click ("Attack1", 1.06f);
		Assert.True (cat.isDead);
		Assert.True (Bar ("HealthBar") < 1f);
		// The cat's 5 coins take the total from 13 to 18.
		Assert.Equal (18, UserPrefs.totalCoins);
		Assert.Equal ("+5$", Label ("CoinsWon"));
		Assert.Equal (xp + 9f, ExperienceManager.currentExpPoints);
		Assert.Equal ("+9XP", Label ("XPWon"));
	}

	[Fact]
	public void TypeOneFightsBackEscapesAndHealsTwiceThenDies () {
		Start ();
		// A lioness placed 3 m ahead attacks on its own within 3 s.
		Type1NPCAnimalController lioness = Ahead ("Lioness", 3f).GetComponent<Type1NPCAnimalController> ();
		EngineHost.Run (3f);
		Assert.True (Bar ("HealthBar") < 1f);
		for (int round = 0; round < 3; round++) {
			Ahead ("Lioness", 2.5f);
			// The badger's hits, as its clip's deliverAttack sends them.
			for (int i = 0; i < 30 && Health ("Lioness") >= 0.02f; i++)
				lioness.getHit (0, 0);
			// The third round ends straight after its hits, so the flee, ignored-hit and heal
			// checks apply only to the first two rounds.
			if (round == 2)
				break;
			Assert.False (lioness.isDead);
			EngineHost.Run (1f);
			Assert.True (Distance ("Lioness") > 4f);
			float health = Health ("Lioness");
			lioness.getHit (0, 0);
			// A hit while it flees leaves its health unchanged.
			Assert.Equal (health, Health ("Lioness"));
			EngineHost.Run (20f);
			Assert.Equal (1f, Health ("Lioness"));
		}
		Assert.True (lioness.isDead);
		Assert.Equal ("+10$", Label ("CoinsWon"));
		Assert.Equal ("+35XP", Label ("XPWon"));
		Assert.Equal (10, UserPrefs.totalCoins);
	}

	[Fact]
	public void EatingABodyFillsHungerThenItGoesAndComesBackAMinuteLater () {
		Start ();
		Drag (0f, 100f, 3.4f);
		// The kill alone does not show the eat button; it appears only after moving 0.3 s closer
		// to the body.
		Click ("Attack1", 1.5f);
		Assert.False (Shown ("EatButton"));
		Drag (0f, 100f, 0.3f);
		Assert.True (Shown ("EatButton"));
		float hunger = Bar ("HungerBar");
		Assert.True (EngineHost.Press (Find ("EatButton"), true));
		EngineHost.Run (1f);
		Assert.True (Bar ("HungerBar") > hunger + 0.2f);
		// About half the progress is used after one second, so a full eat lasts roughly two
		// seconds.
		Assert.InRange (Bar ("EatProgressBar"), 0.4f, 0.6f);
		// The finger lifts as the bar empties: the body goes, and its eat button with it.
		for (int i = 0; i < 500 && Bar ("EatProgressBar") > 0f; i++)
			EngineHost.Step ();
		Find ("EatButton").SendMessage ("OnPress", false);
		EngineHost.Run (0.1f);
		Assert.Null (Find ("Rat"));
		Assert.False (Shown ("EatButton"));
		// 10 starting coins, 3 for the kill and 2 for eating give 15.
		Assert.Equal (15, UserPrefs.totalCoins);
		Assert.Equal ("+2$", Label ("CoinsWon"));
		Assert.Equal ("+3XP", Label ("XPWon"));
		// No clone exists 55 s after the eat; the loop below then steps up to 500 frames until one
		// appears.
		EngineHost.Run (55f);
		Assert.Null (Find ("Rat(Clone)"));
		for (int i = 0; i < 500 && Find ("Rat(Clone)") == null; i++)
			EngineHost.Step ();
		// It comes back where it was last recorded, where it stood at the start, not where it died.
		Assert.True (Vector3.Distance (Find ("Rat(Clone)").transform.position, new Vector3 (0f, 0f, 6f)) < 0.1f);
	}

	[Fact]
	public void HoneycombShrinksFillsHungerAndPaysTheBeehiveCountsForTheQuestAndGrowsBack () {
		// currentQuest counts from 0, as the constructor's 0 shows as Quest 1, so 2 starts a saved
		// game at quest 3.
		P.SetBool ("gameStarted", true);
		P.SetInt ("currentQuest", 2);
		P.SetFloat ("expNeeded", 10f);
		Start ();
		// The beehive 6.3 m away, 72 degrees left: it shrinks, pays +10 coins and 9 XP and counts for the quest.
		Drag (-100f, 0f, 2.4f);
		Drag (0f, 100f, 1.8f);
		Transform hive = Find ("BeeHive").transform;
		Assert.True (EngineHost.Press (Find ("EatButton"), true));
		EngineHost.Run (1f);
		// After one second of eating the hive is at about 0.6 of its scale.
		Assert.InRange (hive.localScale.x, 0.55f, 0.65f);
		EngineHost.Run (1.5f);
		Find ("EatButton").SendMessage ("OnPress", false);
		EngineHost.Run (0.1f);
		Assert.Equal ("+9XP", Label ("XPWon"));
		// The hive's 10 coins take the starting 10 to 20, and the quest label jumps from 3 to 4.
		Assert.Equal (20, UserPrefs.totalCoins);
		Assert.Equal ("Quest: 4 / 20", Label ("QuestNumber"));
		Assert.False (Shown ("EatButton"));
		// It grows back slowly; stepping off and back into it meanwhile offers nothing to eat.
		EngineHost.Run (60f);
		// Sixty seconds later it has only regrown to about 0.16.
		Assert.InRange (hive.localScale.x, 0.15f, 0.17f);
		Drag (0f, -100f, 1.4f);
		Drag (0f, 100f, 1.5f);
		Assert.False (Shown ("EatButton"));
		// The comb, 75 degrees left and 5.8 m on: +2 XP, +2 coins and gone.
		Drag (-100f, 0f, 2.5f);
		Drag (0f, 100f, 1.7f);
		Assert.True (Shown ("EatButton"));
		Eat (2.5f);
		Assert.Null (Find ("HoneyComb"));
		Assert.Equal (1f, Bar ("HungerBar"), 2);
		Assert.Equal ("+2$", Label ("CoinsWon"));
		Assert.Equal ("+2XP", Label ("XPWon"));
		// The comb's 2 coins take 20 to 22.
		Assert.Equal (22, UserPrefs.totalCoins);
	}

	[Fact]
	public void StinkBombSpraysMakesAnimalsFleeAndCoolsDown () {
		Start ();
		EngineHost.Run (3f);
		GameObject cat = Ahead ("WildCat", 5f);
		Click ("StinkBombButton");
		Assert.True (Printed ("sound: STINGBOMBSOUND"));
		Assert.NotNull (Find ("StinkSpray(Clone)"));
		// Right after the spray the cooldown bar reads about 0.01. Click reports false for a
		// second press 2 s later, and after 5 more seconds the bar is only near 0.085.
		Assert.Equal (0.01f, Bar ("StinkBombCooldown"), 2);
		Assert.False (Click ("StinkBombButton", 2f));
		Assert.True (Distance ("WildCat") > 8f);
		EngineHost.Run (5f);
		Assert.False (Constants.isEscapeSpray);
		Assert.InRange (Bar ("StinkBombCooldown"), 0.08f, 0.09f);
		// The animal flees but its health is untouched.
		Assert.Equal (1f, cat.GetComponentInChildren<UISlider> ().sliderValue);
	}

	[Fact]
	public void FamilyMembersFollowRunAndAttackTheBadgersTarget () {
		// The 200 coins pay for family member 1, bought from the family menu before play begins.
		UserPrefs.totalCoins = 200;
		Click ("btnFamily");
		Click ("btnFamily1Purchase");
		Click ("btnBack");
		Start ();
		Click ("RunToggle");
		Drag (0f, 100f, 2f);
		Assert.True (Distance ("SupportHoneyBadger1") < 4f);
		Click ("RunToggle");
		EngineHost.Run (2f);
		// One hit of the badger's takes 9 %; then member 1's hits take more.
		Ahead ("Fox", 3.5f);
		EngineHost.Run (1.5f);
		Click ("Attack1", 4f);
		Assert.True (Health ("Fox") < 0.85f);
		Assert.True (Distance ("SupportHoneyBadger1") < Distance ("Fox"));
	}

	[Fact]
	public void DigShowsAfterTheCooldownAndAHareOrRatComesOutOfTheNearestBurrow () {
		P.SetBool ("gameStarted", true);
		P.SetInt ("currentQuest", 6);
		P.SetFloat ("expNeeded", 10f);
		Start ();
		QuestManager quests = Find ("Main Camera").GetComponent<QuestManager> ();
		// isDiggingDone is false from the constructor, so this rat does not count and the label
		// stays at quest 7.
		quests.updateQuest ("Rat");
		Assert.Equal ("Quest: 7 / 20", Label ("QuestNumber"));
		// The burrow 4 m behind, before the 10 s cooldown is over: nothing.
		Drag (0f, -100f, 1.4f);
		Assert.False (Shown ("DigBtn"));
		Drag (0f, 100f, 1.4f);
		// Added to the earlier drags of 1.4 s each, this brings the time past the 10 s cooldown.
		EngineHost.Run (8f);
		Drag (0f, -100f, 1.4f);
		Assert.True (Shown ("DigBtn"));
		Assert.True (EngineHost.Press (Find ("DigBtn"), true));
		EngineHost.Run (2f);
		Assert.True (Printed ("sound: DIGSOUND"));
		// Either prey can come out, so whichever clone exists is taken.
		GameObject prey = Find ("Hare(Clone)") ?? Find ("Rat(Clone)");
		Assert.True (Vector3.Distance (prey.transform.position, new Vector3 (-5f, 0.18f, -9f)) < 1.5f);
		// The prey running out of its burrow leaves the button to the digging badger.
		EngineHost.Run (3f);
		Assert.True (Shown ("DigBtn"));
		// The bar drains 0.0135 a second, whatever the number of burrows.
		Assert.InRange (Bar ("DigProgressBar"), 0.92f, 0.95f);
		EngineHost.Press (Find ("DigBtn"), false);
		EngineHost.Run (0.1f);
		Assert.Equal (1f, Bar ("DigProgressBar"));
		quests.updateQuest ("Rat");
		// After a real dig the same rat now counts, moving the quest from 7 to 8.
		Assert.Equal ("Quest: 8 / 20", Label ("QuestNumber"));
		// Digging at (6, -12): the prey comes out of the nearest other burrow, (0, -4).
		Badger.position = new Vector3 (6f, 0f, -12f);
		EngineHost.Run (0.1f);
		Assert.True (EngineHost.Press (Find ("DigBtn"), true));
		EngineHost.Run (2f);
		// Last is used because the first dig's prey may still be in the scene.
		prey = EngineHost.SceneObjects.Last (g => g.name == "Hare(Clone)" || g.name == "Rat(Clone)");
		Assert.True (Vector3.Distance (prey.transform.position, new Vector3 (0f, 0.18f, -4f)) < 1.5f);
	}

	[Fact]
	public void ReduceHealthTakesTheShareOfEachAttackerByTag () {
		Start ();
		// The upgrade counters and level are fixed before the table, so the expected shares below
		// hold only for these values.
		UserPrefs.AttackBarCounter = 4;
		UserPrefs.Family1Counter = 2;
		UserPrefs.Family2Counter = 5;
		P.SetInt ("currentExpLevel", 3);
		HealthManager rules = Find ("Manager").GetComponent<HealthManager> ();
		(string animal, int from, int member, float share)[] hits = {
			("Lioness", 0, 0, 15f / 150f), ("Lioness", 1, 1, 5f / 150f), ("Lioness", 1, 2, 8f / 150f),
			("Fox", 0, 0, 0.15f), ("Fox", 1, 1, 0.05f), ("Fox", 1, 2, 0.08f),
			("Rat", 0, 0, 0.99f), ("Rat", 1, 1, 0.495f), ("Hare", 0, 0, 0.5f), ("Hare", 1, 2, 0.25f) };
		foreach (var h in hits) {
			// Each row starts from a full bar, so one reduceHealth call leaves exactly 1 minus its
			// share. For example, a badger hit on the fox leaves 0.85.
			Find (h.animal).GetComponentInChildren<UISlider> ().sliderValue = 1f;
			rules.reduceHealth (Find (h.animal), h.from, h.member);
			Assert.Equal (1f - h.share, Health (h.animal), 4);
		}
		// A bar at 2 % or less takes no more.
		Find ("Lioness").GetComponentInChildren<UISlider> ().sliderValue = 0.02f;
		rules.reduceHealth (Find ("Lioness"), 0, 0);
		// The bar stays at 0.02 after the call.
		Assert.Equal (0.02f, Health ("Lioness"));
	}

	[Fact]
	public void HitsHealthRegrowsEightSecondsAfterAndEnergyLimitsAttacksAndRunning () {
		Start ();
		// Hit in an attack, then again while spraying: the badger gets its controls back.
		PlayerController badger = Badger.GetComponent<PlayerController> ();
		Click ("Attack1");
		// The badger is hit mid-attack and again mid-spray; after 3 s each time the attack flag
		// must be clear.
		badger.getHit ();
		EngineHost.Run (3f);
		Click ("StinkBombButton");
		badger.getHit ();
		EngineHost.Run (3f);
		Assert.False (badger.isAttack);
		Hud.healthDecrease (22f);
		// Setting hitTime to now starts the wait. A 22-point loss leaves the bar at 0.8, which
		// means a total of 110.
		Find ("HoneyBadger(Clone)").GetComponent<PlayerController> ().hitTime = Time.time;
		EngineHost.Run (1f);
		Assert.Equal (0.8f, Bar ("HealthBar"), 2);
		EngineHost.Run (6.5f);
		Assert.Equal (0.8f, Bar ("HealthBar"), 2);
		// The bar is still 0.8 at 7.5 s and has grown past 0.81 by 8.5 s, so regrowth begins about
		// 8 s after the hit.
		EngineHost.Run (1f);
		Assert.True (Bar ("HealthBar") > 0.81f);
		// Running until energy is out switches running off; then, short of its 5, an attack does nothing.
		Click ("RunToggle");
		// The finger stays down instead of using Drag, so running goes on until the toggle
		// unchecks itself.
		EngineHost.Touch (640f, 300f);
		EngineHost.Step ();
		EngineHost.Touch (640f, 400f);
		UICheckbox run = Find ("RunToggle").GetComponent<UICheckbox> ();
		for (int i = 0; i < 1000 && run.isChecked; i++)
			EngineHost.Step ();
		EngineHost.Lift ();
		Assert.False (run.isChecked);
		Assert.Equal (0f, Bar ("EnergyBar"));
		// Clearing the output makes the missing-sound check see only this click.
		device.GetStringBuilder ().Clear ();
		Click ("Attack1");
		Assert.False (Printed ("sound: PLAYERATTACKSOUND"));
		Assert.False (Badger.GetComponent<PlayerController> ().isAttack);
	}

	[Fact]
	public void TriggersReachTheScriptsAsTheBadgerComesAndGoes () {
		Start ();
		Drag (0f, 100f, 3.4f);
		Click ("Attack1", 1.5f);
		Drag (0f, 100f, 0.3f);
		Assert.True (Shown ("EatButton") && Find ("EatButtonPanel").GetComponent<UIPanel> ().alpha == 1f);
		Drag (0f, -100f, 1f);
		// Backing away hides the button and fades its panel to 0, as it left the body's trigger.
		Assert.False (Shown ("EatButton") || Find ("EatButtonPanel").GetComponent<UIPanel> ().alpha > 0f);
		// Running through the pond splashes water.
		Drag (-100f, 0f, 4.8f);
		Click ("RunToggle");
		// The badger turns and then runs for 4 s into the pond.
		Drag (0f, 100f, 4f);
		Assert.True (Printed ("sound: WATERSPLASHSOUND"));
		Assert.NotNull (Find ("WaterSplashEffect(Clone)"));
	}
}
