// The game's two scenes and its prefabs, as the engine would load them: only the objects, names,
// tags and inspector fields that the scripts look up, blank art, and the animators' clips.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public static class Scenes {
	// The popups' tags, each on its popup's root.
	public static readonly string[] Popups = { "LevelExit", "LevelSettings", "EvolveMenu", "FamilyMenu", "RateUs", "LevelThankyou", "RewardMenu", "Tutorial", "TweetPopup", "LevelComplete" };
	/// <summary>
	/// The animal names by kind: Kind gives 1, 2 or 3 from these lists, and each name is also its
	/// prefab's key under "Animals/".
	/// </summary>
	static readonly string[] type1 = { "Lion", "Lioness", "Bear", "Zebra", "Buffalo", "Rhino", "Elephant" };
	static readonly string[] type2 = { "Fox", "Anaconda", "WildCat", "Wolf", "Deer" };
	static readonly string[] type3 = { "Hare", "Rat" };
	/// <summary>
	/// Filled by Prefabs during Register and read by Play, so the play scene can only be built
	/// after Register has run.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
	// While set, Make builds prefab (asset) objects.
	static bool asset;

	public static void Register () {
		// asset is on only while Prefabs runs, so the prefab objects become engine assets and not
		// scene objects. It is off again before the scene builders are registered, and those build
		// live objects whenever their scene loads.
		asset = true;
		Prefabs ();
		asset = false;
		EngineHost.RegisterScene ("MenuScene", Menu);
		EngineHost.RegisterScene ("Test1 HB", Play);
	}

	static GameObject Make (string name, string tag, Transform parent, params Type[] scripts) {
		// An asset gets its parent through NewAsset. A live object is parented here with
		// worldPositionStays false, so any local position set later is relative to its parent.
		GameObject go = asset ? EngineHost.NewAsset (name, parent) : new GameObject (name);
		if (!asset && parent != null)
			go.transform.SetParent (parent, false);
		if (tag != null)
			go.tag = tag;
		// A child takes its parent's layer when it is made, so everything built under a Root lands
		// on layer 5, which Show treats as the UI.
		if (parent != null)
			go.layer = parent.gameObject.layer;
		foreach (Type t in scripts)
			go.AddComponent (t);
		return go;
	}

	/// <summary>
	/// Places the object on the ground plane at local x, z and returns the same object for
	/// chaining.
	/// </summary>
	static GameObject At (GameObject go, float x, float z) {
		go.transform.localPosition = new Vector3 (x, 0f, z);
		return go;
	}

	static GameObject Sphere (GameObject go, float radius, bool trigger) {
		SphereCollider c = go.AddComponent<SphereCollider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return go;
	}

	static UILabel Label (string name, Transform parent, string text, string tag = null) {
		UILabel l = Make (name, tag, parent).AddComponent<UILabel> ();
		l.text = text;
		return l;
	}

	static GameObject Sprite (string name, Transform parent, string sprite) {
		GameObject go = Make (name, null, parent);
		go.AddComponent<UISprite> ().spriteName = sprite;
		return go;
	}

	static GameObject Button (string name, Transform parent, params Type[] scripts) {
		GameObject go = Make (name, null, parent, scripts);
		// The collider is what a tap reaches: Show lists a button only while its collider is on,
		// and Program reports nothing sent when it is off.
		go.AddComponent<BoxCollider> ();
		return go;
	}

	static UIPanel Panel (string name, string tag, Transform parent, float alpha = 1f) {
		UIPanel p = Make (name, tag, parent).AddComponent<UIPanel> ();
		p.alpha = alpha;
		return p;
	}

	// A HUD bar, tagged with its name.
	static UISlider Bar (string name, Transform parent, float value) {
		// The tag is the bar's own name, e.g. "HungerBar".
		UISlider s = Make (name, name, parent).AddComponent<UISlider> ();
		s.sliderValue = value;
		return s;
	}

	static GameObject Root (string name, string tag = null) {
		GameObject go = Make (name, tag, null);
		// Set after Make, because a root has no parent to take a layer from; the root's children
		// then inherit layer 5.
		go.layer = 5;
		return go;
	}

	static Transform Popup (string tag) {
		// The popup's root is named and tagged after the popup and registered under "SubMenus/".
		// Show groups the popup's items through that tag in Popups.
		GameObject go = Root (tag, tag);
		go.AddComponent<UIPanel> ();
		EngineHost.RegisterPrefab ("SubMenus/" + tag, go);
		return go.transform;
	}

	// An animal: type 1, 2, 3 by its controller, 4 a meat snatcher; its health bar; a trigger
	// round it where the eat button shows once it is dead.
	static GameObject Animal (string name, int type) {
		// Indexed by type - 1, so type 4 takes MeatSnatchAnimalController but the Type1Animal tag.
		// For example, Animal ("Lion", 4) gives a lion tagged Type1Animal that has the meat
		// snatcher's controller.
		Type[] controllers = { typeof (Type1NPCAnimalController), typeof (Type2NPCAnimalController), typeof (Type3NPCAnimalController), typeof (MeatSnatchAnimalController) };
		GameObject go = Make (name, "Type" + (type == 4 ? 1 : type) + "Animal", null, controllers[type - 1], typeof (Animator), typeof (CharacterController));
		Sphere (go, 2f, true);
		Animator a = go.GetComponent<Animator> ();
		// Type 2 gets a venom attack clip, types 1 and 4 a plain attack clip with its deliver and
		// end events, and type 3 no attack clip at all.
		if (type == 2)
			a.AddClip ("IsAttack", 1.2f, true, (0.5f, "instantiateVenomEffect"), (0.6f, "deliverAttackType2"));
		else if (type != 3)
			a.AddClip ("IsAttack", 1.5f, true, (0.7f, "deliverAttackType1"), (1.4f, "endAttackType1"));
		// This is the animal's only UISlider, which Show.Health reads through
		// GetComponentInChildren.
		Make ("HealthBar", null, go.transform, typeof (UIPanel), typeof (UISlider));
		if (name == "Anaconda")
			Make ("SpitPos", null, go.transform);
		return go;
	}

	static int Kind (string name) {
		// Any name in neither of the first two lists counts as type 3: "Rat" gives 3, and "Wolf"
		// gives 2.
		return Array.IndexOf (type1, name) >= 0 ? 1 : Array.IndexOf (type2, name) >= 0 ? 2 : 3;
	}

	static void Prefabs () {
		// The badger, which the camera's SmoothFollow brings into the play scene.
		GameObject badger = Make ("HoneyBadger", "Player", null, typeof (Rigidbody), typeof (Animator), typeof (PlayerController));
		Sphere (badger, 0.5f, false);
		Animator pa = badger.GetComponent<Animator> ();
		pa.AddClip ("IsAttack1", 1f, false, (0.5f, "deliverAttack"));
		pa.AddClip ("IsAttack2", 1f, false, (0.4f, "deliverAttack"), (0.6f, "bloodSplatter"));
		pa.AddClip ("IsEat", 1f, true, (0.5f, "eatAnimal"));
		pa.AddClip ("IsDig", 2f, false, (0.3f, "dustEffectOnDig"), (1.5f, "digAnimal"));
		pa.AddClip ("IsHit2", 0.8f, false, (0.1f, "PlayHitSound"));
		Make ("EmptyBody", null, badger.transform).transform.localPosition = new Vector3 (0f, 0.5f, 0f);
		Make ("SprayPosition", "SprayPosition", badger.transform).transform.localPosition = new Vector3 (0f, 0.3f, -0.6f);
		// The two support positions sit 1.2 m behind the badger, one to either side. The family
		// badgers in Play start at the same spots.
		At (Make ("SupportPosition1", "SupportPosition", badger.transform), -1.2f, -1.2f);
		At (Make ("SupportPosition2", "SupportPosition", badger.transform), 1.2f, -1.2f);
		EngineHost.RegisterPrefab ("Player/HoneyBadger", badger);

		// Registers all 14 animals under "Animals/" and keeps each one in prefabs by name for
		// Play.
		foreach (string[] kind in new[] { type1, type2, type3 })
			foreach (string name in kind)
				EngineHost.RegisterPrefab ("Animals/" + name, prefabs[name] = Animal (name, Kind (name)));
		// The meat snatchers reuse the Lion and Bear names as type 4 and are kept under their own
		// keys for the camera's QuestManager.
		EngineHost.RegisterPrefab ("Animals/SnatchLion", prefabs["SnatchLion"] = Animal ("Lion", 4));
		EngineHost.RegisterPrefab ("Animals/SnatchBear", prefabs["SnatchBear"] = Animal ("Bear", 4));

		foreach (string fx in new[] { "BloodSplat", "SteamSpray", "VenomEffect", "Effects/StinkSpray", "Effects/DigEffect", "Effects/WaterSplashEffect", "Effects/LevelUpEffect" }) {
			// The object's name is whatever follows the first slash. "Effects/DigEffect" gives
			// "DigEffect", and "BloodSplat", which has no slash, gives IndexOf -1, so Substring
			// (0) keeps it whole. Only BloodSplat takes SplatDestroy; the rest take a
			// ParticleSystem.
			GameObject go = Make (fx.Substring (fx.IndexOf ('/') + 1), null, null, fx == "BloodSplat" ? typeof (SplatDestroy) : typeof (ParticleSystem));
			// Effects under "Effects/" also get DestroyParticles, and SteamSpray gets
			// DestroyPaticles.
			if (fx.StartsWith ("Effects/"))
				go.AddComponent<DestroyParticles> ();
			if (fx == "SteamSpray")
				go.AddComponent<DestroyPaticles> ();
			EngineHost.RegisterPrefab (fx, go);
		}
		GameObject stick = Root ("Single Joystick", "Single Joystick");
		stick.AddComponent<UISprite> ().spriteName = "joystick";
		EngineHost.RegisterPrefab ("Single Joystick", stick);
		GameObject background = Root ("Background");
		background.AddComponent<UIPanel> ();
		EngineHost.RegisterPrefab ("SubMenus/Background", background);

		Transform p = Popup ("LevelExit");
		// Each button carries its own LevelExitListener.
		foreach (string b in new[] { "btnResume", "btnRestart", "btnMenu", "btnCancel" })
			Button (b, p, typeof (LevelExitListener));

		p = Popup ("LevelSettings");
		foreach (string b in new[] { "btnSound", "btnMusic", "btnControl1", "btnControl2", "btnControl3", "btnCancel" })
			Button (b, p, typeof (LevelSettingsListener), typeof (UISprite)).tag = b;

		p = Popup ("EvolveMenu");
		// One coins label and three price labels, shared below by all four listeners.
		UILabel coins = Label ("Coins", p, "");
		UILabel[] prices = { Label ("HealthPrice", p, ""), Label ("AttackPrice", p, ""), Label ("EnergyPrice", p, "") };
		// Ten empty bar sprites per stat, Healthbar_1 to Healthbar_10 and so on, which Show prints
		// as one entry per stat with x10.
		foreach (string bar in new[] { "Healthbar_", "Attackbar_", "Energybar_" })
			for (int i = 1; i <= 10; i++)
				Sprite (bar + i, p, "bar-empty");
		foreach (string b in new[] { "btnHealthPurchase", "btnAttacKPurchase", "btnEnergyPurchase", "btnBack" }) {
			// Each purchase and back button gets a Background child, and all the listeners get the
			// same labels.
			EvolveMenuListener l = Button (b, p, typeof (EvolveMenuListener)).GetComponent<EvolveMenuListener> ();
			Make ("Background", null, l.transform);
			l.Coins = coins;
			l.healthLabel = prices[0];
			l.AttackLabel = prices[1];
			l.EnergyLabel = prices[2];
		}

		p = Popup ("FamilyMenu");
		coins = Label ("Coins", p, "");
		// Filled two at a time, one pair per family: indices 0 and 1 hold the prices, 2 and 3 the
		// unlock labels, 4 and 5 the descriptions. So k = 1 fills 1, 3 and 5.
		UILabel[] f = new UILabel[6];
		GameObject[] bars = new GameObject[2];
		for (int k = 0; k < 2; k++) {
			string n = "Family" + (k + 1);
			f[k] = Label (n + "Price", p, "");
			f[k + 2] = Label (n + "Unlock", p, "Unlock");
			f[k + 4] = Label (n + "Description", p, "Family member " + (k + 1) + " fights beside you");
			// Each family's ten bar sprites sit under its own Bars object, which is handed to the
			// listeners as a whole.
			bars[k] = Make (n + "Bars", null, p);
			for (int i = 1; i <= 10; i++)
				Sprite (n + "bar_" + i, bars[k].transform, "bar-empty");
		}
		foreach (string b in new[] { "btnFamily1Purchase", "btnFamily2Purchase", "btnBack" }) {
			FamilyMenuListener l = Button (b, p, typeof (FamilyMenuListener)).GetComponent<FamilyMenuListener> ();
			Make ("Background", null, l.transform);
			l.Coins = coins;
			l.family1PriceLabel = f[0];
			l.family2PriceLabel = f[1];
			l.family1UnlockLabel = f[2];
			l.family2UnlockLabel = f[3];
			l.family1LabelDescription = f[4];
			l.family2LabelDescription = f[5];
			l.family1Bars = bars[0];
			l.family2Bars = bars[1];
		}

		p = Popup ("RateUs");
		Label ("RateText", p, "Enjoying the game? Rate us!");
		GameObject stars = Make ("Stars", null, p);
		// The five stars start hidden, and every rate button below gets the same Stars object.
		for (int i = 1; i <= 5; i++)
			Sprite ("Star" + i, stars.transform, "star").SetActive (false);
		for (int i = 1; i <= 5; i++)
			Button ("btnRate" + i, p, typeof (RateUsContoller)).GetComponent<RateUsContoller> ().rateuspanel = stars;

		p = Popup ("LevelThankyou");
		Label ("ThankyouText", p, "Thank you for your purchase!");
		Button ("btnOk", p, typeof (LevelThankyouListener));

		p = Popup ("RewardMenu");
		Label ("RewardText", p, "Well done! Come back soon.");
		Button ("btnOk", p, typeof (LevelRewardMenu));

		// The challenge offer.
		p = Popup ("Tutorial");
		// One challenge label, shared by the accept, reject and close buttons' TotorialListener.
		UILabel challenge = Label ("ChallengeText", p, "");
		foreach (string b in new[] { "AcceptBtn", "RejectBtn", "CloseBtn" })
			Button (b, p, typeof (TotorialListener)).GetComponent<TotorialListener> ().challengeText = challenge;

		p = Popup ("TweetPopup");
		p.gameObject.AddComponent<SocialManagerLocalize> ();
		Label ("TweetText", p, "Share your hunt on Twitter?");
		Button ("btnPostTweet", p, typeof (SocialManagerListener));
		Button ("btnCancelTweet", p, typeof (SocialManagerListener));

		p = Popup ("LevelComplete");
		p.gameObject.AddComponent<LevelCompleteFade> ();
		Label ("LevelUpText", p, "Level up!");
	}

	static void Menu () {
		// The menu scene has its own camera, sound and social managers, with no badger or HUD.
		Make ("Main Camera", "MainCamera", null, typeof (Camera), typeof (ScreenShot));
		Make ("SoundManager", null, null, typeof (SoundManager));
		Make ("SocialManager", "SocialManager", null, typeof (SocialManager));
		// MainMenu hangs under a UI Root, so its buttons and labels are on layer 5.
		Transform main = Panel ("MainMenu", null, Root ("UI Root").transform).transform;
		MenuManager menu = Make ("MenuManager", null, null).AddComponent<MenuManager> ();
		menu.mainMenu = main.gameObject;
		menu.coinsLabel = Label ("Coins", main, "");
		menu.coinsLabel.gameObject.AddComponent<UpdateCoins> ();
		foreach (string b in new[] { "btnPlay", "btnEvolve", "btnFamily", "btnSettings" })
			Button (b, main, typeof (MainMenuListener));
		Button ("btnTwitter", main, typeof (SocialManagerListener));

		// The animal unlock panel, and the animals it shows once unlocked.
		AnimalUnlockManger shown = Make ("AnimalManager", "Manager", null).AddComponent<AnimalUnlockManger> ();
		// The four animals start inactive and stand outside the UI; here the last one is named
		// Snake.
		GameObject[] animals = new GameObject[4];
		string[] names = { "Lion", "Elephant", "Rhino", "Snake" };
		for (int i = 0; i < 4; i++)
			(animals[i] = Make (names[i], null, null)).SetActive (false);
		shown.Lion = animals[0];
		shown.Elephant = animals[1];
		shown.Rhino = animals[2];
		shown.Snake = animals[3];
		Transform u = Panel ("AnimalUnlock", null, main).transform;
		// Tagged LevelNumber, like the level label in the play scene.
		Label ("RemainingAnimals", u, "4", "LevelNumber");
		GameObject picture = Sprite ("AnimalSprite", u, "");
		for (int i = 1; i <= 8; i++) {
			Sprite ("health_bar" + i, u, "disable-bar");
			Sprite ("attack_bar" + i, u, "disable-bar");
		}
		UILabel price = Label ("Price", u, ""), description = Label ("UnlockDescription", u, "");
		GameObject locked = Sprite ("Locked", u, "lock"), coins = Sprite ("CoinsIcon", u, "coins");
		// buttons[0] is the purchase button. buttons[i + 1] belongs to names[i] and has locks[i]
		// as its child lock sprite.
		List<GameObject> buttons = new List<GameObject> { Button ("btnPurchase", u, typeof (AnimalUnlockListener)) };
		GameObject[] locks = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			buttons.Add (Button ("btn" + names[i], u, typeof (AnimalUnlockListener)));
			locks[i] = Sprite ("Lock", buttons[i + 1].transform, "lock");
		}
		// All five listeners share the same picture, labels, sprites and locks.
		foreach (GameObject b in buttons) {
			AnimalUnlockListener l = b.GetComponent<AnimalUnlockListener> ();
			l.showSprites = picture;
			l.unlockButton = buttons[0];
			l.priceLabel = price;
			l.unlockDescriptionLabel = description;
			l.lockedSprite = locked;
			l.coinsSprite = coins;
			l.lionLockedSprite = locks[0];
			l.elephantLockedSprite = locks[1];
			l.rhinoLockedSprite = locks[2];
			l.snakeLockedSprite = locks[3];
		}
	}

	// The play scene: the managers and the HUD first (their Start loads the saved quest and
	// level before the camera's QuestManager reads them), then the camera, then the world.
	static void Play () {
		// One Manager object carries the health, experience, spawn and unlock managers.
		GameObject manager = Make ("Manager", "Manager", null, typeof (HealthManager), typeof (ExperienceManager), typeof (SpawnManager), typeof (AnimalUnlockManger));
		SpawnManager spawn = manager.GetComponent<SpawnManager> ();
		spawn.lion = prefabs["Lion"];
		spawn.lioness = prefabs["Lioness"];
		spawn.bear = prefabs["Bear"];
		spawn.zebra = prefabs["Zebra"];
		spawn.buffalo = prefabs["Buffalo"];
		spawn.fox = prefabs["Fox"];
		// The snake slot takes the Anaconda prefab.
		spawn.snake = prefabs["Anaconda"];
		spawn.wildCat = prefabs["WildCat"];
		spawn.wolf = prefabs["Wolf"];
		spawn.deer = prefabs["Deer"];
		spawn.hare = prefabs["Hare"];
		spawn.rat = prefabs["Rat"];
		spawn.rhino = prefabs["Rhino"];
		spawn.elephant = prefabs["Elephant"];

		// The HUD. Only the attack button's handler runs; the other buttons' copies answer their
		// own clicks and presses.
		Transform ui = Root ("UI Root").transform;
		GameObject attack = Button ("Attack1", ui, typeof (EventHandler));
		attack.tag = "Attack";
		GameObject run = Button ("RunToggle", ui, typeof (UICheckbox));
		run.tag = "RunToggle";
		GameObject stink = Button ("StinkBombButton", ui, typeof (EventHandler));
		stink.tag = "StinkBombEnable";
		GameObject pause = Button ("ResetButton", ui, typeof (EventHandler), typeof (PauseResume));
		pause.tag = "resetbtn";
		Transform eat = Panel ("EatButtonPanel", "EatButtonPanel", ui).transform;
		GameObject eatButton = Button ("EatButton", eat, typeof (EventHandler));
		foreach (GameObject b in new[] { stink, pause, eatButton })
			b.GetComponent<EventHandler> ().enabled = false;
		Bar ("EatProgressBar", eat, 1f);
		Transform dig = Panel ("DigButtonPanel", "DigButtonPanel", ui).transform;
		GameObject digButton = Button ("DigBtn", dig, typeof (BurrowsHandler));
		// Hidden until the badger comes to a burrow, it takes no touch.
		digButton.GetComponent<BoxCollider> ().enabled = false;
		Bar ("DigProgressBar", dig, 1f);
		Bar ("HealthBar", Panel ("HealthPanel", "HealthPanel", ui).transform, 1f);
		Bar ("EnergyBar", ui, 1f);
		// Start values: hunger at half, experience empty, and the stink bomb cooldown at 0.95.
		Bar ("HungerBar", ui, 0.5f);
		Bar ("ExperienceBar", ui, 0f);
		Bar ("StinkBombCooldown", ui, 0.95f);
		Label ("LevelNumber", ui, "0", "LevelNumber");
		Label ("ExperiencePercentage", ui, "0 %", "ExperiencePercentage");
		// Both panels start at alpha 0, so Show leaves their labels out until they are faded in.
		Label ("CoinsWon", Panel ("CoinsWonPanel", null, ui, 0f).transform, "");
		Label ("XPWon", Panel ("XPWonPanel", null, ui, 0f).transform, "");
		Label ("TimerText", ui, "", "TimerText").gameObject.AddComponent<TimerLabel> ();
		Make ("Thumb", "Thumb", ui, typeof (LevelTimer));
		Make ("Radar", "radar", ui, typeof (RadarNew));
		GameObject joystick = Make ("Joystick", "Joystick", ui, typeof (EasyMobileJoystick), typeof (JoyStickInsantiate));

		Transform qp = Panel ("QuestPanel", "QuestPanel", ui).transform;
		QuestUIListener q = qp.gameObject.AddComponent<QuestUIListener> ();
		q.lbl_questNumber = Label ("QuestNumber", qp, "");
		q.lbl_reward = Label ("Reward", qp, "");
		UIPanel[] targets = new UIPanel[3];
		UIFilledSprite[] icons = new UIFilledSprite[3];
		UILabel[] counts = new UILabel[3];
		// Three target panels, each with an Icon and a Count, handed to the quest listener in
		// order.
		for (int i = 0; i < 3; i++) {
			targets[i] = Panel ("Target" + (i + 1), null, qp);
			icons[i] = Make ("Icon", null, targets[i].transform).AddComponent<UIFilledSprite> ();
			counts[i] = Label ("Count", targets[i].transform, "");
		}
		q.panel_1 = targets[0];
		q.panel_2 = targets[1];
		q.panel_3 = targets[2];
		q.image_1 = icons[0];
		q.image_2 = icons[1];
		q.image_3 = icons[2];
		q.lbl_1 = counts[0];
		q.lbl_2 = counts[1];
		q.lbl_3 = counts[2];
		// The special quest panel starts faded out, and the next quest panel starts inactive.
		q.panel_specialQuest = Panel ("SpecialQuest", null, qp, 0f);
		q.lbl_specialQuest = Label ("SpecialQuestText", q.panel_specialQuest.transform, "");
		q.panel_nextQuest = Make ("NextQuest", null, qp);
		q.lbl_nextQuest = Label ("NextQuestText", q.panel_nextQuest.transform, "New quest!");
		q.panel_nextQuest.SetActive (false);

		// The first-time tutorial: its button sends resumeGame to it, then closes it.
		GameObject tutorial = Make ("TutorialPanel", null, ui, typeof (TutorialController), typeof (PauseResume), typeof (Resume));
		Label ("TutorialText", tutorial.transform, "Drag to walk, hunt the rat with Attack, hold Eat by its body.");
		GameObject tutorialButton = Button ("TutorialButton", tutorial.transform, typeof (UIButtonMessage), typeof (UIButtonActivate));
		UIButtonMessage ok = tutorialButton.GetComponent<UIButtonMessage> ();
		// Both of the button's scripts target the tutorial panel itself.
		ok.target = tutorial;
		ok.functionName = "resumeGame";
		UIButtonActivate close = tutorialButton.GetComponent<UIButtonActivate> ();
		close.target = tutorial;
		close.state = false;
		// The pause button's PauseResume and the tutorial's PauseResume get the same HUD buttons
		// and joystick.
		foreach (PauseResume p in new[] { pause.GetComponent<PauseResume> (), tutorial.GetComponent<PauseResume> () }) {
			p.stinkbombbtn = stink;
			p.runbtn = run;
			p.attackbtn = attack;
			p.pausebtn = pause;
			p.Joystick = joystick;
		}
		// The night effect is a plain root object held by the day/night manager.
		Make ("DayNightManager", "DayNightManager", null).AddComponent<DayNightController> ().nightEffect = Make ("NightEffect", null, null);

		// The camera brings the badger in and holds the quests.
		GameObject cam = At (Make ("Main Camera", "MainCamera", null, typeof (Camera), typeof (SmoothFollow), typeof (QuestManager), typeof (OcclusionController), typeof (ScreenShot)), 0f, -7.5f);
		QuestManager quests = cam.GetComponent<QuestManager> ();
		quests.meatSnatchLion = prefabs["SnatchLion"];
		quests.meatSnatchBear = prefabs["SnatchBear"];
		// Three spots the meat snatch quest is given for placing its animals.
		quests.snatchQuestSpawnLocArr = new[] { At (Make ("SnatchSpot", null, null), 28f, -15f), At (Make ("SnatchSpot", null, null), 15f, -28f), At (Make ("SnatchSpot", null, null), 4f, -24f) };

		// The world round the badger, which starts at the origin facing +z.
		Dictionary<string, GameObject> world = new Dictionary<string, GameObject> ();
		// Fourteen animals at fixed spots. Rat stands 6 m straight ahead of the start, so Show
		// gives it bearing 0.
		foreach (var (name, x, z) in new[] { ("Rat", 0f, 6f), ("Hare", -4f, 7f), ("Fox", 12f, 22f), ("Deer", -14f, 26f), ("WildCat", 22f, 6f), ("Wolf", -24f, -4f), ("Anaconda", 26f, 30f), ("Lion", 36f, 42f), ("Lioness", -32f, 36f), ("Bear", 42f, -22f), ("Zebra", -44f, 44f), ("Buffalo", 48f, 12f), ("Rhino", -52f, -32f), ("Elephant", 56f, -42f) })
			world[name] = At (Animal (name, Kind (name)), x, z);
		// The animals that levels or the menu unlock appear when unlocked.
		AnimalUnlockManger unlock = manager.GetComponent<AnimalUnlockManger> ();
		(unlock.Lion = world["Lion"]).SetActive (false);
		(unlock.Elephant = world["Elephant"]).SetActive (false);
		(unlock.Snake = world["Anaconda"]).SetActive (false);
		(unlock.Rhino = world["Rhino"]).SetActive (false);
		// The eat target stands where the Deer does, at (-14, 26).
		At (Make ("EatTarget", "eat", null, typeof (TargetDirection)), -14f, 26f);

		foreach (var (name, x, z) in new[] { ("Burrow1", -5f, -9f), ("Burrow2", 6f, -12f), ("Burrow3", 0f, -4f) })
			Sphere (At (Make (name, "Burrow", null), x, z), 1f, true).AddComponent<BurrowsHandler> ().digBtn = digButton;
		GameObject hive = Sphere (At (Make ("BeeHive", "HoneyComb", null, typeof (HoneyCombController)), -6f, 2f), 1f, true);
		// The hive's children are the objects Show reports as emitting or still, and shown or
		// hidden.
		Make ("BeeSwarm", null, hive.transform, typeof (ParticleSystem), typeof (BeeSwarmEffect));
		Make ("HighlightCircle", null, hive.transform, typeof (MeshRenderer), typeof (HighlightCircleController));
		Sphere (At (Make ("HoneyComb", "HoneyComb", null, typeof (HoneyCombController)), -9f, -3f), 1f, true);
		foreach (var (x, z) in new[] { (15f, -15f), (-25f, 18f) })
			Sphere (At (Make ("Carrion", "DeadAnimal", null, typeof (CarrionController)), x, z), 1.5f, true);
		// The pond's trigger spans 4 m. Its hot spring child has a solid 0.5 m sphere and a
		// SprayPos 0.5 m above it.
		GameObject pond = Sphere (At (Make ("Pond", "Water", null, typeof (MeshRenderer), typeof (ScrollBehaviour)), -15f, -12f), 4f, true);
		GameObject spring = Sphere (Make ("HotSpring", null, pond.transform, typeof (WaterEffect)), 0.5f, false);
		Make ("SprayPos", null, spring.transform).transform.localPosition = new Vector3 (0f, 0.5f, 0f);

		// The family badgers, who follow their places beside the badger.
		for (int i = 1; i <= 2; i++) {
			// Member 1 starts at (-1.2, -1.2) and member 2 at (1.2, -1.2), the badger prefab's two
			// support positions.
			GameObject member = Sphere (At (Make ("SupportHoneyBadger" + i, "SupportPlayer", null, typeof (Animator), typeof (SupportController)), i == 1 ? -1.2f : 1.2f, -1.2f), 0.4f, false);
			member.GetComponent<Animator> ().AddClip ("IsAttack1", 1f, false, (0.5f, "deliverAttack"));
			member.GetComponent<Animator> ().AddClip ("IsAttack2", 1f, false, (0.5f, "deliverAttack"));
		}

		At (Make ("Signpost", null, null, typeof (LookAtBehaviour)), 3f, 3f);
		At (Make ("Billboard", null, null, typeof (LookAtCameraBehaviour)), -3f, 3f);
		// The windmill turns by (0, 30, 0); Show reports its heading.
		At (Make ("Windmill", null, null, typeof (RotateBehaviour)), 8f, -3f).GetComponent<RotateBehaviour> ().RotationAmount = new Vector3 (0f, 30f, 0f);
		// A sign whose text fades as its clip plays.
		Animator fade = At (Make ("FadingSign", null, null, typeof (MeshRenderer), typeof (fadeOutText), typeof (Animator)), 0f, 10f).GetComponent<Animator> ();
		fade.AddClip ("Fade", 0.1f, true, (0.05f, "FadeOut"));
		fade.SetBool ("Fade", true);
	}
}
