// The engine player's part that a host (the example, the tests) drives, and the frame loop.
//
// A host registers scene builders (RegisterScene) and prefabs (RegisterPrefab, made with NewAsset,
// which Resources.Load returns and Instantiate copies into the scene), loads a scene (LoadScene),
// then runs frames (Step, Run) and feeds the device's input between them: Touch/Lift (one finger),
// KeyDown, Click/Press (OnClick/OnPress sent to an active object whose collider, if any, is on).
// What the device shows (sounds, ads, analytics, addresses) goes to Output.
//
// While a builder runs, AddComponent does not call Awake: once it returns, Awake and OnEnable run
// for every built script in creation order (so builders set public fields first). At run time
// AddComponent on an active scene object calls Awake at once. So a builder should not call code
// that makes an object and expects it awake at once (such as a lazily made singleton).
//
// Each Step: time advances (deltaTime = FrameTime * timeScale), Start of new scripts, FixedUpdate
// and the physics messages (not while timeScale is 0), Update, due invokes and coroutines, the
// animators' clips, LateUpdate, coroutines waiting for the frame's end, due destroys, then a
// scene load asked for by Application.LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		public const float FrameTime = 0.02f;

		static TextWriter output;
		// What the device shows; Console.Out unless set.
		public static TextWriter Output { get { return output ?? Console.Out; } set { output = value; } }
		public static void Print (string line) { Output.WriteLine (line); }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static readonly List<(Object obj, double time)> destroys = new List<(Object, double)> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static bool building;
		internal static string pendingLoad;

		internal class Invocation {
			public MonoBehaviour mb;
			public string name;
			public double due;
			public float rate;
		}

		public static string LoadedScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		static string dataPath;
		public static string PersistentDataPath {
			get { return dataPath ?? Path.Combine (Directory.GetCurrentDirectory (), "save"); }
			set { dataPath = value; }
		}
		// Live objects in the scene (not assets), active or not.
		public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray (); } }

		// Destroys every object (kept ones too) and forgets scenes, prefabs and input; time restarts.
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					DestroyNow (go);
			objects.Clear ();
			scripts.Clear ();
			destroys.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			scenes.Clear ();
			Resources.assets.Clear ();
			Physics.Clear ();
			pendingLoad = LoadedScene = null;
			QuitRequested = false;
			Time.timeD = Time.realD = Time.dt = 0f;
			Time.frame = 0;
			Time.timeScale = 1f;
			Input.down = false;
			Input.keys.Clear ();
			Input.nextKeys.Clear ();
			Camera.current = null;
		}

		public static void RegisterScene (string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab (string path, Object asset) { Resources.assets[path] = asset; }

		// An object outside the scene: its scripts get no calls until Instantiate copies it in.
		public static GameObject NewAsset (string name, Transform parent = null) {
			GameObject go = new GameObject (name);
			objects.Remove (go);
			go.asset = true;
			if (parent != null)
				go.transform.SetParent (parent, false);
			return go;
		}

		// Loads now: what DontDestroyOnLoad did not keep goes, the builder runs, then Awake.
		public static void LoadScene (string name) {
			if (!scenes.TryGetValue (name, out Action build)) {
				Debug.LogError ("Scene '" + name + "' is not registered.");
				return;
			}
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.kept && (go.hideFlags & HideFlags.DontSave) == 0)
					DestroyNow (go);
			LoadedScene = name;
			building = true;
			try {
				build ();
			} finally {
				building = false;
			}
			foreach (MonoBehaviour mb in scripts.ToArray ())
				if (!mb.awoken && Object.Alive (mb) && mb.go.activeInHierarchy)
					Wake (mb);
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
				Step ();
		}

		public static void Step () {
			Time.frame++;
			Time.dt = FrameTime * Time.timeScale;
			Time.timeD += 0.02 * Time.timeScale;
			Time.realD += 0.02;
			Input.keys = Input.nextKeys;
			Input.nextKeys = new HashSet<string> ();
			foreach (MonoBehaviour mb in scripts.ToArray ())
				if (Ready (mb))
					Begin (mb);
			if (Time.timeScale > 0f) {
				Pass (FixedUpdate);
				Physics.Simulate ();
			}
			Pass (Update);
			RunInvokes ();
			foreach (Coroutine c in coroutines.ToArray ())
				if (!(c.wait is WaitForEndOfFrame) && (c.wait is WaitForSeconds ? Time.timeD >= c.due - 1e-6 : c.frame < Time.frame))
					Resume (c);
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is Animator a && a.enabled)
							a.Advance (Time.dt);
			Pass (LateUpdate);
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.wait is WaitForEndOfFrame)
					Resume (c);
			coroutines.RemoveAll (c => c.done);
			Camera.current = Camera.main;
			foreach (var d in destroys.ToArray ()) {
				if (d.time <= Time.timeD + 1e-6) {
					destroys.Remove (d);
					DestroyNow (d.obj);
				}
			}
			if (pendingLoad != null) {
				string s = pendingLoad;
				pendingLoad = null;
				LoadScene (s);
			}
			Input.keys.Clear ();
			if (Input.touch.phase == TouchPhase.Ended)
				Input.down = false;
			Input.touch.phase = TouchPhase.Stationary;
			Input.touch.deltaPosition = Vector2.zero;
		}

		// First finger down (Began), or moved (Moved) or held (Stationary), at screen pixel x, y.
		public static void Touch (float x, float y) {
			Vector2 p = new Vector2 (x, y);
			if (!Input.down || Input.touch.phase == TouchPhase.Ended) {
				Input.down = true;
				Input.touch = new Touch { position = p, phase = TouchPhase.Began };
				return;
			}
			Input.touch.deltaPosition += p - Input.touch.position;
			Input.touch.position = p;
			if (Input.touch.phase != TouchPhase.Began)
				Input.touch.phase = Input.touch.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
		}
		// Finger up: phase Ended for one frame, then no touch.
		public static void Lift () {
			if (Input.down)
				Input.touch.phase = TouchPhase.Ended;
		}
		public static void KeyDown (string key) { Input.nextKeys.Add (key); }

		public static bool Click (GameObject go) { return Tap (go, "OnClick", null); }
		public static bool Press (GameObject go, bool down) { return Tap (go, "OnPress", down); }
		static bool Tap (GameObject go, string message, object value) {
			if (!go || !go.activeInHierarchy)
				return false;
			Collider c = go.GetComponent<Collider> ();
			if (c != null && !c.enabled)
				return false;
			Send (go, message, value);
			return true;
		}

		// The script hooks, found by name on the script's class and its bases (private too).
		const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnDisable = 6, OnDestroy = 7;
		static readonly string[] hookNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
		static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>> ();

		// The methods of that name with at most one parameter, the most derived first.
		static List<MethodInfo> Methods (Type type, string name) {
			if (!methods.TryGetValue ((type, name), out List<MethodInfo> l)) {
				l = new List<MethodInfo> ();
				for (Type t = type; t != typeof (MonoBehaviour) && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters ().Length <= 1 && !m.ContainsGenericParameters)
							l.Add (m);
				methods[(type, name)] = l;
			}
			return l;
		}

		static readonly Dictionary<(Type, string), MethodInfo> noArg = new Dictionary<(Type, string), MethodInfo> ();
		static MethodInfo NoArg (Type type, string name) {
			if (!noArg.TryGetValue ((type, name), out MethodInfo m))
				noArg[(type, name)] = m = Methods (type, name).Find (x => x.GetParameters ().Length == 0);
			return m;
		}

		static void Hook (MonoBehaviour mb, int kind) {
			MethodInfo m = NoArg (mb.GetType (), hookNames[kind]);
			if (m != null)
				Call (mb, m, null);
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		static void Call (MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				if (m.Invoke (mb, args) is IEnumerator e)
					mb.StartCoroutine (e);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		// Calls the message on every script of an active object: the method taking the value, or
		// else one taking nothing. Returns whether any had it.
		internal static bool Send (GameObject go, string name, object value) {
			bool got = false;
			if (!go.activeInHierarchy)
				return false;
			foreach (Component c in go.components.ToArray ()) {
				if (!(c is MonoBehaviour mb) || !Object.Alive (mb))
					continue;
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in Methods (mb.GetType (), name)) {
					ParameterInfo[] ps = m.GetParameters ();
					if (ps.Length == 0)
						none = none ?? m;
					else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType (value))
						one = one ?? m;
				}
				MethodInfo pick = value == null ? none ?? one : one ?? none;
				if (pick != null) {
					got = true;
					Call (mb, pick, pick == none ? null : new object[] { value });
				}
			}
			return got;
		}

		static bool Ready (MonoBehaviour mb) {
			return mb.awoken && mb.enabled && Object.Alive (mb) && mb.go.activeInHierarchy;
		}

		// A script whose object is destroyed before its first frame (as a duplicate in Awake) never starts.
		static void Begin (MonoBehaviour mb) {
			if (!mb.started && !destroys.Exists (d => d.time <= Time.timeD + 1e-6 && ((object)d.obj == mb || (object)d.obj == mb.go))) {
				mb.started = true;
				Hook (mb, Start);
			}
		}

		static void Pass (int kind) {
			foreach (MonoBehaviour mb in scripts.ToArray ()) {
				if (Ready (mb))
					Begin (mb);
				if (Ready (mb) && mb.started)
					Hook (mb, kind);
			}
		}

		internal static void Wake (MonoBehaviour mb) {
			mb.awoken = true;
			Hook (mb, Awake);
			if (mb.enabled && Object.Alive (mb) && mb.go.activeInHierarchy)
				Hook (mb, OnEnable);
		}

		// Awake (or OnEnable) for the scripts of an object and its children that became active.
		internal static void WakeTree (GameObject go) {
			if (building || go.asset || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour mb && Object.Alive (mb) && go.activeInHierarchy) {
					if (!mb.awoken)
						Wake (mb);
					else if (mb.enabled)
						Hook (mb, OnEnable);
				}
			}
			foreach (Transform t in go.transform.children.ToArray ())
				WakeTree (t.gameObject);
		}

		internal static void DisableTree (GameObject go) {
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
					Hook (mb, OnDisable);
			foreach (Transform t in go.transform.children.ToArray ())
				if (t.gameObject.activeSelf)
					DisableTree (t.gameObject);
		}

		internal static void EnabledChanged (MonoBehaviour mb) {
			if (!building && mb.awoken && mb.go != null && mb.go.activeInHierarchy)
				Hook (mb, mb.enabled ? OnEnable : OnDisable);
		}

		static void RunInvokes () {
			List<Invocation> due = invokes.FindAll (i => i.due <= Time.timeD + 1e-6);
			due.Sort ((a, b) => a.due.CompareTo (b.due));
			foreach (Invocation i in due) {
				if (!invokes.Contains (i))
					continue;
				if (i.rate > 0f)
					i.due += i.rate;
				else
					invokes.Remove (i);
				if (!Object.Alive (i.mb)) {
					invokes.Remove (i);
					continue;
				}
				MethodInfo m = NoArg (i.mb.GetType (), i.name);
				if (m != null)
					Call (i.mb, m, null);
				else
					Debug.LogError ("Trying to Invoke method: " + i.mb.GetType ().Name + "." + i.name + " couldn't be called.");
			}
		}

		// Runs the coroutine to its next yield, unless its object went inactive or away.
		internal static void Resume (Coroutine c) {
			if (c.done || !Object.Alive (c.mb) || !c.mb.go.activeInHierarchy) {
				c.done = true;
				return;
			}
			try {
				c.done = !c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				c.done = true;
			}
			c.wait = c.done ? null : c.routine.Current;
			c.frame = Time.frame;
			if (c.wait is WaitForSeconds w)
				c.due = Time.timeD + w.seconds;
		}

		// Destroys now: OnDisable and OnDestroy of its woken scripts, then it is gone (null).
		internal static void DestroyNow (Object o) {
			if (!Object.Alive (o))
				return;
			if (o is GameObject go) {
				List<GameObject> tree = new List<GameObject> ();
				Collect (go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray ())
						Gone (c);
				go.transform.parent?.children.Remove (go.transform);
				foreach (GameObject g in tree) {
					g.destroyed = true;
					g.components.ForEach (c => c.destroyed = true);
					objects.Remove (g);
				}
			} else if (o is Component c) {
				if (c is Transform)
					return;
				Gone (c);
				c.go.components.Remove (c);
				c.destroyed = true;
			} else {
				o.destroyed = true;
			}
		}

		static void Collect (GameObject go, List<GameObject> tree) {
			tree.Add (go);
			foreach (Transform t in go.transform.children)
				Collect (t.gameObject, tree);
		}

		static void Gone (Component c) {
			if (c is MonoBehaviour mb) {
				scripts.Remove (mb);
				if (mb.awoken && !mb.destroyed) {
					if (mb.enabled && mb.go.activeInHierarchy)
						Hook (mb, OnDisable);
					Hook (mb, OnDestroy);
				}
			}
		}
	}
}
