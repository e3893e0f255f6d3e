// Stand-in of the engine's Object: names, Instantiate (a deep copy of a hierarchy), Destroy at the
// end of the frame, and the rule that a destroyed object equals null and is false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	[Flags]
	public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		string objName;
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) {
			bool na = !Alive (a), nb = !Alive (b);
			return na || nb ? na && nb : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original) {
			return Clone (original, null, Quaternion.identity);
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Clone (original, position, rotation);
		}
		public static T Instantiate<T> (T original) where T : Object {
			return (T)Clone (original, null, Quaternion.identity);
		}

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) {
			if (Alive (obj))
				EngineHost.destroys.Add ((obj, Time.timeD + t));
		}
		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }
		public static void DestroyObject (Object obj, float t) { Destroy (obj, t); }
		public static void DestroyImmediate (Object obj) { EngineHost.DestroyNow (obj); }

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		// Active scene objects only, not those kept out of the scene's save (HideFlags.DontSave).
		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in EngineHost.objects) {
				if (!go.destroyed && (go.hideFlags & HideFlags.DontSave) == 0 && go.activeInHierarchy) {
					Component c = go.GetComponent (type);
					if (c != null)
						return c;
				}
			}
			return null;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }

		// Copies a GameObject's hierarchy (or the object of a component) into the scene; any other
		// asset is copied shallowly.
		static Object Clone (Object original, Vector3? position, Quaternion rotation) {
			if (!Alive (original))
				throw new ArgumentException ("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : original as GameObject;
			if (src == null) {
				Object copy = (Object)original.MemberwiseClone ();
				copy.Copied ();
				return copy;
			}
			var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree (src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = position.HasValue ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map) {
				if (kv.Key is Component from && !(from is Transform)) {
					for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType) {
						if (t == typeof (MonoBehaviour))
							continue;
						// Every instance field declared below MonoBehaviour is copied, private and
						// non-serialized ones too, whereas Unity's Instantiate copies only
						// serialized fields and leaves the others at their initial values.
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue (kv.Value, Remap (f.GetValue (from), map));
					}
					((Object)kv.Value).Copied ();
				}
			}
			EngineHost.WakeTree (root);
			return comp != null ? map[comp] : root;
		}

		static GameObject CopyTree (GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject (src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.hideFlags = src.hideFlags;
			go.activeSelf = src.activeSelf;
			Transform s = src.transform, d = go.transform;
			map[s] = d;
			if (parent != null)
				d.SetParent (parent, false);
			d.localPosition = s.localPosition;
			d.localRotation = s.localRotation;
			d.localScale = s.localScale;
			foreach (Component c in src.components) {
				if (!(c is Transform))
					map[c] = go.Attach ((Component)Activator.CreateInstance (c.GetType (), true), false);
			}
			foreach (Transform child in s.children)
				CopyTree (child.gameObject, d, map);
			return go;
		}

		// References into the copied hierarchy point to the copies; arrays and lists are new.
		static object Remap (object v, Dictionary<Object, Object> map) {
			if (v is Object o)
				return map.TryGetValue (o, out Object c) ? c : o;
			if (v is Array a) {
				Array n = (Array)a.Clone ();
				if (!a.GetType ().GetElementType ().IsValueType && a.Rank == 1) {
					for (int i = 0; i < n.Length; i++)
						n.SetValue (Remap (a.GetValue (i), map), i);
				}
				return n;
			}
			if (v is IList l && v.GetType ().IsGenericType && v.GetType ().GetGenericTypeDefinition () == typeof (List<>)) {
				IList n = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object e in l)
					n.Add (Remap (e, map));
				return n;
			}
			// Any other reference, such as an instance of a serializable class, stays shared with
			// the original here, whereas Unity's Instantiate gives the copy its own instance.
			return v;
		}

		// Called on a fresh copy, for the stand-in's own types to part shared state.
		internal virtual void Copied () { }
	}
}
