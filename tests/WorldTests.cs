// The play scene's jobs and the respawn queue, run through the play scene.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {

	/// <summary>
	/// Shortcut to the GameManager singleton that every test drives through ChangeState, AddCoins,
	/// AddTime and ShowTime.
	/// </summary>
	static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }
	static Transform Badger { get { return GameObject.FindWithTag ("Player").transform; } }
	/// <summary>
	/// A button counts as usable when its collider is enabled, so this reads whether the named
	/// control can take a click right now.
	/// </summary>
	static bool On (string name) { return Find (name).GetComponent<Collider> ().enabled; }
	/// <summary>
	/// Counts every scene object with exactly this name, so spawned copies are matched by their
	/// "(Clone)" suffix.
	/// </summary>
	static int Count (string name) { return EngineHost.SceneObjects.Count (g => g.name == name); }
	/// <summary>
	/// Distance on the ground plane only: y is dropped, so a camera held above its target is
	/// measured by how far back it sits.
	/// </summary>
	static float Flat (Vector3 a, Vector3 b) { return Vector2.Distance (new Vector2 (a.x, a.z), new Vector2 (b.x, b.z)); }
	/// <summary>
	/// Default tolerance is 0.05 either side; for example, Near(90f, 90.04f) passes and Near(90f,
	/// 90.06f) fails.
	/// </summary>
	static void Near (float expected, float actual, float within = 0.05f) { Assert.InRange (actual, expected - within, expected + within); }

	// Plays past the first-time tutorial's pause.
	void PlayOn () {
		Play ();
		Click ("TutorialButton");
	}

	[Fact]
	public void PauseStopsPlayAndTheExitPopupResumesRestartsOrLeaves () {
		PlayOn ();
		Transform radar = Find ("Radar").transform;
		EasyMobileJoystick stick = Find ("Joystick").GetComponent<EasyMobileJoystick> ();
		Click ("ResetButton");
		Assert.Equal (GameManager.GameState.LEVELEXIT, State);
		Assert.Equal (0f, Time.timeScale);
		Assert.NotNull (GameObject.FindWithTag ("LevelExit"));
		// While paused, the attack, run, stink-bomb and pause buttons all have their colliders
		// off, so none can be pressed again.
		Assert.False (On ("Attack1") || On ("RunToggle") || On ("StinkBombButton") || On ("ResetButton"));
		Assert.True (stick.pause);
		// The badger turns 90 degrees during the pause, but the radar must still read 0 until play
		// resumes, when it catches up to 90.
		Badger.Rotate (0f, 90f, 0f);
		EngineHost.Run (0.1f);
		Near (0f, radar.localEulerAngles.z);
		Click ("btnResume");
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Assert.Equal (1f, Time.timeScale);
		Assert.Null (GameObject.FindWithTag ("LevelExit"));
		Assert.True (On ("Attack1") && On ("RunToggle") && On ("StinkBombButton") && On ("ResetButton"));
		Assert.False (stick.pause);
		Near (90f, radar.localEulerAngles.z);

		// Restart reloads the level and plays on: its timer counts again.
		GameObject manager = Find ("Manager");
		// Pauses again so the restart button on the exit popup can be clicked.
		Click ("ResetButton");
		Click ("btnRestart", 1f);
		// Unity overloads == so a destroyed object compares equal to null; Assert.Null would only
		// see the C# reference and would fail here.
		Assert.True (manager == null);
		Assert.Contains ("ad: main menu", device.ToString ());
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Click ("TutorialButton");
		LevelTimer timer = Find ("Thumb").GetComponent<LevelTimer> ();
		float left = timer.timeLeft;
		EngineHost.Run (1f);
		// One second of play takes one second off the reloaded level's timer, which shows the
		// restart left the game running.
		Near (left - 1f, timer.timeLeft);

		Click ("ResetButton");
		Click ("btnMenu");
		Assert.Equal ("MenuScene", EngineHost.LoadedScene);
		Assert.Equal (GameManager.GameState.MAINMENU, State);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TutorialPausesALevelZeroPlayerUntilItsButton () {
		// The Play click is given 0.4 s so the level is loaded before the tutorial is checked.
		Click ("btnPlay", 0.4f);
		GameObject night = EngineHost.SceneObjects.First (g => g.name == "NightEffect");
		Assert.False (night.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Badger.Rotate (0f, 90f, 0f);
		EngineHost.Run (0.2f);
		// Within 0.2 s the level-0 tutorial has set the time scale to 0 and turned off the attack
		// button.
		Assert.Equal (0f, Time.timeScale);
		Assert.False (On ("Attack1"));
		Near (0f, Find ("Radar").transform.localEulerAngles.z);
		Click ("TutorialButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (On ("Attack1"));
		Assert.Null (Find ("TutorialText"));
		Assert.Null (Find ("TutorialButton"));
		Near (90f, Find ("Radar").transform.localEulerAngles.z);

		// Past level 0 the tutorial removes itself.
		PreviewLabs.PlayerPrefs.SetInt ("currentExpLevel", 1);
		// Flush writes the new level to storage so the restarted game reads 1 instead of the
		// cached 0.
		PreviewLabs.PlayerPrefs.Flush ();
		Restart ();
		Play ();
		Assert.Null (Find ("TutorialPanel"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (EngineHost.SceneObjects.First (g => g.name == "NightEffect").activeSelf);
	}

	[Fact]
	public void ChallengeTakes20SecondsOffTheTimerForA20CoinReward () {
		PlayOn ();
		LevelTimer timer = Find ("Thumb").GetComponent<LevelTimer> ();
		Game.ChangeState (GameManager.GameState.TUTORIAL);
		EngineHost.Run (0.1f);
		// The challenge popup text is compared word for word.
		Assert.Equal ("Complete this levele in 12980 seconds without any fault to earn bonus points.", Label ("ChallengeText"));
		Click ("RejectBtn");
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Assert.Null (GameObject.FindWithTag ("Tutorial"));
		Assert.False (Constants.ChallengeState);

		Game.ChangeState (GameManager.GameState.TUTORIAL);
		float left = timer.timeLeft;
		Click ("AcceptBtn");
		// Accepting takes the penalty straight off the remaining time: a timer at 500 s ends near
		// 479.9 s.
		Near (left - 20.1f, timer.timeLeft);
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Assert.Null (GameObject.FindWithTag ("Tutorial"));
		Game.AddCoins (10);
		// With the challenge accepted, adding 10 coins gives 30 in total, so 20 reward coins come
		// on top of the 10.
		Assert.Equal (30, UserPrefs.totalCoins);

		Game.ChangeState (GameManager.GameState.TUTORIAL);
		Click ("CloseBtn");
		Assert.Equal (GameManager.GameState.GAMEPLAY, State);
		Assert.Null (GameObject.FindWithTag ("Tutorial"));
		Game.AddCoins (10);
		// Closing instead of accepting gives no bonus: the next 10 coins only bring the total from
		// 30 to 40.
		Assert.Equal (40, UserPrefs.totalCoins);
	}

	[Fact]
	public void ScreenshotKeyWritesPngFilesOfTheScreen () {
		// Each "k" press writes the next numbered file, so two presses should leave files 0 and 1.
		for (int i = 0; i < 2; i++) {
			EngineHost.KeyDown ("k");
			EngineHost.Run (0.1f);
		}
		foreach (string name in new[] { "testscreen-0.png", "testscreen-1.png" }) {
			byte[] png = File.ReadAllBytes (Path.Combine (saveFolder, "Data", "Desktop", name));
			// The first eight bytes must be the PNG file signature.
			Assert.Equal (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take (8));
			// Bytes 16-19 hold the image width big-endian; reading the low two is enough for
			// normal screens, e.g. a width of 1280 gives bytes 5 and 0, and 5*256+0 = 1280.
			Assert.Equal (Screen.width, png[18] * 256 + png[19]);
		}
	}

	[Fact]
	public void FirstTouchPlacesAJoystickThatGoesWhenTheFingerLifts () {
		PlayOn ();
		// The first touch places the joystick at (300, 200); the second touch, 60 pixels lower, is
		// a drag of the same finger and must not add a second joystick.
		EngineHost.Touch (300f, 200f);
		EngineHost.Run (0.1f);
		EngineHost.Touch (300f, 260f);
		EngineHost.Run (0.1f);
		Assert.Equal (1, Count ("Single Joystick(Clone)"));
		Vector3 at = GameObject.FindWithTag ("Single Joystick").transform.position;
		Assert.True (at.x == 300f && at.y == 200f && at.z == 0f);
		EngineHost.Lift ();
		EngineHost.Run (0.1f);
		Assert.Null (GameObject.FindWithTag ("Single Joystick"));
	}

	// Look-at, billboard, rotate, scroll, occlusion, fading text, the direction log, and effects,
	// splats and the level-up popup that remove themselves.
	[Fact]
	public void WorldObjectsTurnScrollFadeAndGo () {
		PlayOn ();
		Transform cam = Camera.main.transform, mill = Find ("Windmill").transform;
		Material water = Find ("Pond").GetComponent<Renderer> ().materials[0];
		// Starting windmill yaw, water texture offset and sign alpha are taken before one second
		// of play, so each check below measures a per-second rate.
		float yaw = mill.eulerAngles.y, offset = water.GetTextureOffset ("_MainTex").x, alpha = Find ("FadingSign").GetComponent<Renderer> ().material.color.a;
		EngineHost.Run (1f);
		foreach (string n in new[] { "Signpost", "Billboard" }) {
			Transform t = Find (n).transform;
			Vector3 to = cam.position - t.position;
			// Both the camera direction and the object's forward are reduced to a heading in
			// radians on the ground plane, so each object must face the camera to within 0.01 rad.
			Near (Mathf.Atan2 (to.x, to.z), Mathf.Atan2 (t.forward.x, t.forward.z), 0.01f);
		}
		// One second of play turns the windmill 30 degrees, scrolls the water by 1 and fades the
		// sign by 0.1.
		Near (yaw + 30f, mill.eulerAngles.y, 0.1f);
		Near (offset + 1f, water.GetTextureOffset ("_MainTex").x);
		Near (alpha - 0.1f, Find ("FadingSign").GetComponent<Renderer> ().material.color.a, 0.011f);
		// Layers 8 to 11 get their own cull distances; the other layers are not checked.
		Assert.Equal (new float[] { 100, 140, 50, 90 }, Camera.main.layerCullDistances.Skip (8).Take (4));
		Assert.Contains ("The angle between lion and deer = (-0.5, 0.0, 0.9)", log.ToString ());

		// Saving 40 experience triggers a level-up, which shows the popup and spawns a level-up
		// effect next to the hand-made blood splat.
		Find ("Manager").GetComponent<ExperienceManager> ().saveExp (40);
		Object.Instantiate (Resources.Load ("BloodSplat"));
		EngineHost.Run (0.1f);
		UIPanel popup = GameObject.FindWithTag ("LevelComplete").GetComponent<UIPanel> ();
		// After 0.1 s the popup is still fading in, so its alpha lies just below 0.1.
		Assert.InRange (popup.alpha, 0.078f, 0.1f);
		Assert.True (Count ("LevelUpEffect(Clone)") == 1 && Count ("BloodSplat(Clone)") == 1);
		EngineHost.Run (1f);
		Assert.True (popup.alpha > 0.2f);
		// Both effects have removed themselves by 1.1 s, and the popup is gone by 3.1 s.
		Assert.Equal (0, Count ("LevelUpEffect(Clone)") + Count ("BloodSplat(Clone)"));
		EngineHost.Run (2f);
		Assert.Null (GameObject.FindWithTag ("LevelComplete"));
	}

	// The highlight circle within 10 m, the bee swarm within 15 m, the hot spring's steam once.
	[Fact]
	public void WorldObjectsAnswerTheBadgerNearThem () {
		PlayOn ();
		MeshRenderer circle = Find ("HighlightCircle").GetComponent<MeshRenderer> ();
		ParticleSystem bees = Find ("BeeSwarm").GetComponent<ParticleSystem> ();
		Transform swarm = bees.transform;
		Assert.True (circle.enabled && bees.enableEmission);
		// This spot is beyond the highlight circle's reach but still near the swarm; the next one
		// is 6 m further out and beyond both.
		Badger.position = new Vector3 (-6f, 0f, 14f);
		EngineHost.Run (0.1f);
		Assert.False (circle.enabled);
		Assert.True (bees.enableEmission);
		float spin = swarm.eulerAngles.y;
		Badger.position = new Vector3 (-6f, 0f, 20f);
		EngineHost.Run (0.1f);
		Assert.False (bees.enableEmission);
		// Out of range the swarm also stops turning, so its yaw stays exactly where it was.
		Assert.Equal (spin, swarm.eulerAngles.y);

		// The badger enters the hot spring and leaves it twice, yet only one steam spray may
		// appear, and it is gone within 5 s.
		for (int i = 0; i < 2; i++) {
			Badger.position = new Vector3 (-15f, 0f, -12.6f);
			EngineHost.Run (0.1f);
			Badger.position = Vector3.zero;
			EngineHost.Run (0.1f);
		}
		Assert.Equal (1, Count ("SteamSpray(Clone)"));
		EngineHost.Run (5f);
		Assert.Equal (0, Count ("SteamSpray(Clone)"));
	}

	[Fact]
	public void CameraFollowsBehindAndZoomsOutWhenTheLevelEnds () {
		PlayOn ();
		Transform cam = Camera.main.transform, body = Find ("EmptyBody").transform;
		// Dragging the finger 100 pixels down the screen for 2 s moves the badger forward along
		// +z.
		EngineHost.Touch (640f, 300f);
		EngineHost.Run (0.1f);
		EngineHost.Touch (640f, 400f);
		EngineHost.Run (2f);
		EngineHost.Lift ();
		EngineHost.Run (0.1f);
		Assert.True (Badger.position.z > 1f);
		Near (7.5f, Flat (cam.position, body.position));
		// The camera sits 7.5 m from the body on the ground plane, on its -z side, so it trails
		// behind.
		Assert.True (cam.position.z < body.position.z);
		Game.ChangeState (GameManager.GameState.LEVELCOMPLETE);
		EngineHost.Run (3f);
		// On level complete the camera pulls out to 30 m and 6.6 m above the body; returning to
		// play brings it back to 7.5 m.
		Near (30f, Flat (cam.position, body.position));
		Near (body.position.y + 6.6f, cam.position.y);
		Game.ChangeState (GameManager.GameState.GAMEPLAY);
		EngineHost.Run (3f);
		Near (7.5f, Flat (cam.position, body.position));

		// Presets 0-8 set the view; another resets the choice to 1.
		SmoothFollow follow = cam.GetComponent<SmoothFollow> ();
		// Preset 3 sets the yaw to 270 degrees plus the shared rotation factor.
		UserPrefs.currentCameraControl = 3;
		follow.SetCameraAngle ();
		Assert.Equal (270f + CameraRotation.rotationFactor, CameraRotation.x);
		// 9 is outside 0-8, so SetCameraAngle rewrites the stored preset to 1.
		UserPrefs.currentCameraControl = 9;
		follow.SetCameraAngle ();
		Assert.Equal (1, UserPrefs.currentCameraControl);
	}

	[Fact]
	public void LevelTimerCountsDownInPlayTakesAddedTimeAndShowsIt () {
		PlayOn ();
		LevelTimer timer = Find ("Thumb").GetComponent<LevelTimer> ();
		float left = timer.timeLeft;
		Game.AddTime (-100f);
		EngineHost.Run (1f);
		// The added -100 and one second of countdown add up: a timer at 300 s reads about 199 s.
		Near (left - 101f, timer.timeLeft);
		// The label shows the remaining time cut to a whole number, e.g. 199.7 shows as "199".
		Assert.Equal (((int)timer.timeLeft).ToString (), Label ("TimerText"));
		Game.ShowTime (42);
		Assert.Equal ("42", Label ("TimerText"));
		Game.ChangeState (GameManager.GameState.LEVELCOMPLETE);
		left = timer.timeLeft;
		EngineHost.Run (1f);
		// Once the level is complete the timer stops, so a second of play changes nothing.
		Assert.Equal (left, timer.timeLeft);
	}

	/// <summary>
	/// Builds a saved death record with the given id at a ground position and no rotation, as the
	/// spawn queue stores it.
	/// </summary>
	static PreyBO Prey (int id, float x, float z) {
		PreyBO p = new PreyBO ();
		p.animalID = id;
		p.animalPosition = new Vector3 (x, 0f, z);
		p.animalRotation = Quaternion.identity;
		return p;
	}

	// Deaths come back one a minute from the first, in turn, each as itself at its saved place; an
	// unknown id brings nothing.
	[Fact]
	public void RespawnQueueBringsEachDeadAnimalBackInTurn () {
		PlayOn ();
		Find ("HungerBar").GetComponent<UISlider> ().sliderValue = 1f;
		SpawnManager spawn = Find ("Manager").GetComponent<SpawnManager> ();
		// Id 11 dies at t=0, then ids 10 and 99 at t=10; all three wait in the queue.
		spawn.saveAnimalTransform (Prey (11, 30f, 30f));
		EngineHost.Run (10f);
		spawn.saveAnimalTransform (Prey (10, -30f, 30f));
		spawn.saveAnimalTransform (Prey (99, 0f, -30f));
		// At t=59.9 nothing is back yet; at t=60.1 the first death returns as a rat at (30, 30),
		// while the hare is not due for another minute.
		EngineHost.Run (49.9f);
		Assert.Equal (0, Count ("Rat(Clone)"));
		EngineHost.Run (0.2f);
		Assert.Equal (0, Count ("Hare(Clone)"));
		Near (0f, Flat (Find ("Rat(Clone)").transform.position, new Vector3 (30f, 0f, 30f)), 0.5f);
		// The hare comes back at t=120.1 at its saved place, (-30, 30).
		EngineHost.Run (60f);
		Near (0f, Flat (Find ("Hare(Clone)").transform.position, new Vector3 (-30f, 0f, 30f)), 0.5f);
		int animals = EngineHost.SceneObjects.Count (g => g.tag.StartsWith ("Type"));
		// Id 99's turn brings nothing, so the count of animals tagged "Type..." does not change.
		EngineHost.Run (60f);
		Assert.Equal (animals, EngineHost.SceneObjects.Count (g => g.tag.StartsWith ("Type")));
	}

	// A meat-snatch bear, killed and left behind, comes back a minute later as a bear.
	[Fact]
	public void KilledMeatSnatchBearComesBackAsABear () {
		PlayOn ();
		GameObject bear = (GameObject)Object.Instantiate (Resources.Load ("Animals/SnatchBear"), new Vector3 (0f, 0f, 5f), Quaternion.identity);
		EngineHost.Run (0.1f);
		MeatSnatchAnimalController snatcher = bear.GetComponent<MeatSnatchAnimalController> ();
		bear.GetComponentInChildren<UISlider> ().sliderValue = 0.01f;
		// With the bear's health slider nearly empty, three hits are enough to kill it.
		for (int i = 0; i < 3; i++)
			snatcher.getHit (0, 0);
		Assert.True (snatcher.isDead);
		// Moves the badger 25 m away so the dead bear is left behind.
		Badger.position = new Vector3 (0f, 0f, -20f);
		EngineHost.Run (61f);
		Assert.True (bear == null);
		Assert.Equal (0, Count ("Lioness(Clone)"));
		// After 61 s the killed bear is destroyed and an ordinary bear, with the Type1 controller,
		// has taken its place; no lioness appears instead.
		Assert.Contains (EngineHost.SceneObjects, g => g.name == "Bear(Clone)" && g.GetComponent<Type1NPCAnimalController> () != null);
	}
}
