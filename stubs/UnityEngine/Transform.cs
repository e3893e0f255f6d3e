// Stand-in of the engine's Transform: local pose and parent; world = parent world * local
// (rotation, scale, position).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		Transform par;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return par == null ? localPosition : par.TransformPoint (localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse (par.rotation) * value; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent {
			get { return par; }
			set { SetParent (value, true); }
		}
		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			par?.children.Remove (this);
			par = p;
			p?.children.Add (this);
			// Only position and rotation are restored, so localScale is left as it was, whereas
			// Unity also adjusts the local scale so that the world scale stays the same.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		public Transform root { get { return par == null ? this : par.root; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		// A direct child by name, or a path "a/b" of them.
		public Transform Find (string name) {
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform FindChild (string name) { return Find (name); }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void Rotate (float xAngle, float yAngle, float zAngle) { Rotate (new Vector3 (xAngle, yAngle, zAngle)); }
		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler (eulers);
			else
				rotation = Quaternion.Euler (eulers) * rotation;
		}
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? TransformDirection (translation) : translation;
		}
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation (d);
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint (Vector3 p) {
			Vector3 v = localPosition + localRotation * Vector3.Scale (localScale, p);
			return par == null ? v : par.TransformPoint (v);
		}
		public Vector3 InverseTransformPoint (Vector3 p) {
			if (par != null)
				p = par.InverseTransformPoint (p);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			Vector3 s = localScale;
			return new Vector3 (s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
		}

		// The largest scale factor down the parent chain, for the spheres of the colliders.
		internal float ScaleFactor {
			get {
				Vector3 s = localScale;
				float f = Mathf.Max (Mathf.Abs (s.x), Mathf.Max (Mathf.Abs (s.y), Mathf.Abs (s.z)));
				return par == null ? f : f * par.ScaleFactor;
			}
		}
	}
}
