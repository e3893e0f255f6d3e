// Stand-in of the engine's GameObject: a named, tagged holder of components in the scene (or an
// asset outside it), with the finders and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Attach (new Transform (), false);
			EngineHost.objects.Add (this);
		}
		public GameObject (string name, params Type[] components) : this (name) {
			foreach (Type t in components)
				AddComponent (t);
		}

		public void SetActive (bool value) {
			if (value == activeSelf)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				EngineHost.WakeTree (this);
			else if (was && !value && !asset && !EngineHost.building)
				EngineHost.DisableTree (this);
		}

		public Component AddComponent (Type type) {
			return Attach ((Component)Activator.CreateInstance (type, true), true);
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		internal Component Attach (Component c, bool wake) {
			c.go = this;
			components.Add (c);
			if (c is MonoBehaviour mb && !asset) {
				EngineHost.scripts.Add (mb);
				if (wake && !EngineHost.building && activeInHierarchy)
					EngineHost.Wake (mb);
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default (T);
		}
		public Component GetComponent (Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}
		public T[] GetComponents<T> () {
			List<T> l = new List<T> ();
			foreach (Component c in components)
				if (c is T t)
					l.Add (t);
			return l.ToArray ();
		}
		// Self first, then the children depth first; active objects only.
		public T GetComponentInChildren<T> () {
			if (!activeInHierarchy)
				return default (T);
			T r = GetComponent<T> ();
			for (int i = 0; r == null && i < transform.childCount; i++)
				r = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return r;
		}

		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		/// <summary>
		/// Plain string comparison: a tag that is not defined just gives false here, where Unity
		/// reports that the tag is not defined.
		/// </summary>
		public bool CompareTag (string tag) { return this.tag == tag; }

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!EngineHost.Send (this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		// Active scene objects only.
		public static GameObject Find (string name) {
			// Matches the whole name only; Unity's Find also accepts a path through the hierarchy
			// separated by '/', which matches here only if one object's name holds that text.
			foreach (GameObject go in EngineHost.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in EngineHost.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined just gives an empty array here, where Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> l = new List<GameObject> ();
			foreach (GameObject go in EngineHost.objects)
				if (go.tag == tag && go.activeInHierarchy)
					l.Add (go);
			return l.ToArray ();
		}
	}
}
