// The screen as text: scene, state, coins, level, the HUD's bars, labels and buttons, the quest
// panel, the open popups, the badger and what lies within 20 m of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using P = PreviewLabs.PlayerPrefs;

public static class Show {
	static readonly string[] near = { "Type1Animal", "Type2Animal", "Type3Animal", "SupportPlayer", "DeadAnimal", "HoneyComb", "Burrow", "Water" };

	public static string Screen () {
		StringBuilder s = new StringBuilder ();
		// The percentage is 0 when no positive expNeeded is stored. Otherwise, 30 points of 120
		// needed prints 25 %.
		float needed = P.GetFloat ("expNeeded");
		s.AppendFormat ("scene {0}, state {1}, coins {2}, level {3}, xp {4:F0} %, time {5:F1} s{6}\n", EngineHost.LoadedScene,
			SingeltonBase<GameManager>.Instance.GetCurrentGameState (), UserPrefs.totalCoins, P.GetInt ("currentExpLevel"),
			needed > 0 ? 100 * P.GetFloat ("currentExpPoints") / needed : 0, Time.time, Time.timeScale == 0 ? " (paused)" : "");
		// The UI is every visible object on layer 5.
		List<GameObject> ui = EngineHost.SceneObjects.Where (g => g.layer == 5 && Visible (g)).ToList ();
		// HUD objects are those under no popup and no quest panel.
		List<GameObject> hud = ui.Where (g => Owner (g) == null).ToList ();
		Line (s, "bars", string.Join (", ", hud.Select (g => g.GetComponent<UISlider> ()).Where (b => b != null).Select (b => b.name + " " + b.sliderValue.ToString ("F2"))));
		Line (s, "labels", Texts (hud));
		Line (s, "sprites", Sprites (hud));
		Line (s, "buttons", Buttons (hud));
		// Owner returns a root for itself, so this picks each visible popup or quest panel and
		// prints one line of its visible items.
		foreach (GameObject owner in ui.Where (g => g == Owner (g))) {
			List<GameObject> items = ui.Where (g => Owner (g) == owner).ToList ();
			Line (s, owner.tag == "QuestPanel" ? "quest" : "popup " + owner.tag, string.Join ("; ", new[] { Texts (items), Sprites (items), Buttons (items) }.Where (t => t != "")));
		}
		GameObject player = GameObject.FindWithTag ("Player");
		// The menu scene has no badger, so the screen ends after its UI.
		if (player == null)
			return s.ToString ();
		Transform b = player.transform;
		Transform cam = GameObject.FindWithTag ("MainCamera").transform;
		s.AppendFormat ("badger at ({0:F1}, {1:F1}) heading {2:F0}; camera {3:F1} m away, heading {4:F0}\n", b.position.x, b.position.z, b.eulerAngles.y,
			Vector3.Distance (cam.position, b.position), cam.eulerAngles.y);
		// Things within 20 m whose tag is in near, nearest first.
		foreach (GameObject g in EngineHost.SceneObjects.Where (g => g.activeInHierarchy && near.Contains (g.tag) && Vector3.Distance (g.transform.position, b.position) < 20f)
			.OrderBy (g => Vector3.Distance (g.transform.position, b.position))) {
			Vector3 d = g.transform.position - b.position;
			// Atan2 (dx, dz) measures from +z toward +x, and DeltaAngle turns it into -180 to 180
			// from the badger's heading, positive to the right. For the Hare at (-4, 7), with the
			// badger at the origin heading 0, this gives about 8.1 m at bearing -30.
			s.AppendFormat ("  {0} {1:F1} m, bearing {2:F0}{3}\n", g.name, d.magnitude, Mathf.DeltaAngle (b.eulerAngles.y, Mathf.Atan2 (d.x, d.z) * Mathf.Rad2Deg), Health (g));
		}
		// Then every other active object off the UI layer within 20 m that World has something to
		// say about.
		Line (s, "world", string.Join (", ", EngineHost.SceneObjects.Where (g => g.activeInHierarchy && g.layer != 5 && Vector3.Distance (g.transform.position, b.position) < 20f)
			.Select (World).Where (t => t != null)));
		return s.ToString ();
	}

	// What a world behaviour near the badger shows: where it turns, its texture's offset, whether
	// it is shown or emits, its text's alpha; spent effects and splats still there.
	static string World (GameObject g) {
		// The checks run in this order and the first match describes the object. Anything else
		// gives null and is left out.
		if (g.GetComponent<LookAtBehaviour> () || g.GetComponent<LookAtCameraBehaviour> () || g.GetComponent<RotateBehaviour> ())
			return g.name + " heading " + g.transform.eulerAngles.y.ToString ("F0");
		if (g.GetComponent<ScrollBehaviour> ())
			return g.name + " texture offset " + g.GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x.ToString ("F1");
		if (g.GetComponent<HighlightCircleController> ())
			return g.name + (g.GetComponent<Renderer> ().enabled ? " shown" : " hidden");
		if (g.GetComponent<BeeSwarmEffect> ())
			return g.name + (g.GetComponent<ParticleSystem> ().enableEmission ? " emitting" : " still") + " turned " + g.transform.eulerAngles.y.ToString ("F0");
		if (g.GetComponent<fadeOutText> ())
			return g.name + " alpha " + g.GetComponent<Renderer> ().material.color.a.ToString ("F2");
		// Instantiated effects and splats, named with (Clone), show up for as long as they remain
		// in the scene.
		if (g.name.EndsWith ("(Clone)") && (g.GetComponent<ParticleSystem> () || g.GetComponent<SplatDestroy> ()))
			return g.name;
		return null;
	}

	static void Line (StringBuilder s, string title, string text) {
		// An empty section adds no line.
		if (text != "")
			s.Append (title + ": " + text + "\n");
	}

	static string Health (GameObject g) {
		bool dead = g.GetComponent<Type1NPCAnimalController> ()?.isDead == true || g.GetComponent<Type2NPCAnimalController> ()?.isDead == true
			|| g.GetComponent<Type3NPCAnimalController> ()?.isDead == true || g.GetComponent<MeatSnatchAnimalController> ()?.isDead == true;
		// Only objects whose tag starts with Type, the animals, get a health reading.
		UISlider h = g.tag.StartsWith ("Type") ? g.GetComponentInChildren<UISlider> () : null;
		return (h != null ? ", health " + h.sliderValue.ToString ("F2") : "") + (dead ? ", dead" : "")
			+ (g.tag == "HoneyComb" ? ", size " + g.transform.localScale.x.ToString ("F2") : "");
	}

	// The popup or quest panel an object belongs to, if any.
	static GameObject Owner (GameObject g) {
		// Starts at the object itself, so a popup root or the quest panel is its own owner.
		for (Transform t = g.transform; t != null; t = t.parent)
			if (t.tag == "QuestPanel" || Scenes.Popups.Contains (t.tag))
				return t.gameObject;
		return null;
	}

	// Active, and no panel or widget on the way up is faded out.
	static bool Visible (GameObject g) {
		if (!g.activeInHierarchy)
			return false;
		for (Transform t = g.transform; t != null; t = t.parent) {
			UIPanel p = t.GetComponent<UIPanel> ();
			UIWidget w = t.GetComponent<UIWidget> ();
			// Any panel or widget at alpha 0 or below, on the object or above it, hides it.
			if ((p != null && p.alpha <= 0f) || (w != null && w.alpha <= 0f))
				return false;
		}
		return true;
	}

	static string Texts (IEnumerable<GameObject> items) {
		return string.Join (", ", items.Select (g => g.GetComponent<UILabel> ()).Where (l => l != null && l.text != "").Select (l => l.name + " \"" + l.text + "\""));
	}

	// Sprites by name (its number left out) and picture, with how many show it.
	static string Sprites (IEnumerable<GameObject> items) {
		return string.Join (", ", items.Select (g => g.GetComponent<UISprite> ()).Where (i => i != null && i.spriteName != "")
			.GroupBy (i => i.name.TrimEnd ("0123456789".ToCharArray ()) + " " + i.spriteName).Select (n => n.Key + (n.Count () > 1 ? " x" + n.Count () : "")));
	}

	// The objects a tap reaches: those whose collider is on; a checkbox shows its state.
	static string Buttons (IEnumerable<GameObject> items) {
		// A checkbox adds [x] or [ ] after its name.
		return string.Join (" ", items.Where (g => g.GetComponent<Collider> () != null && g.GetComponent<Collider> ().enabled)
			.Select (g => g.name + (g.GetComponent<UICheckbox> () != null ? (g.GetComponent<UICheckbox> ().isChecked ? "[x]" : "[ ]") : "")));
	}
}
