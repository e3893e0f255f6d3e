// Stand-in of the engine's physics, plainly: every collider is a sphere round its object; trigger
// and first-touch messages, overlap and ray queries. Objects on layer 5 (UI) take no part.
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual float Size { get { return 0.5f; } }
		internal virtual Vector3 Offset { get { return Vector3.zero; } }
		internal Vector3 Center { get { return transform.TransformPoint (Offset); } }
		internal float Radius { get { return Size * transform.ScaleFactor; } }

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody> ();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Vector3 center;
		internal override float Size { get { return radius; } }
		internal override Vector3 Offset { get { return center; } }
	}

	// Its sphere has half the largest side.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override float Size { get { return Mathf.Max (size.x, Mathf.Max (size.y, size.z)) * 0.5f; } }
		internal override Vector3 Offset { get { return center; } }
	}

	// Moves its object with no collision; always on the ground.
	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center;
		internal override float Size { get { return radius; } }
		internal override Vector3 Offset { get { return center; } }
		public bool isGrounded { get { return true; } }
		public void Move (Vector3 motion) { transform.position += motion; }
		// Speed in units a second, along the ground.
		public bool SimpleMove (Vector3 speed) {
			transform.position += new Vector3 (speed.x, 0f, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collision {
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		internal Collision (Collider other) { collider = other; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics {
		class Pair { public Collider a, b; public bool trigger; }
		static Dictionary<(Collider, Collider), Pair> pairs = new Dictionary<(Collider, Collider), Pair> ();

		// Enabled colliders of active scene objects not on the UI layer, with their spheres.
		static List<(Collider c, Vector3 p, float r)> Colliders (int layerMask = -1) {
			var l = new List<(Collider, Vector3, float)> ();
			foreach (GameObject go in EngineHost.objects) {
				if (go.layer == 5 || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled)
						l.Add ((col, col.Center, col.Radius));
			}
			return l;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = -1) {
			List<Collider> hits = new List<Collider> ();
			foreach (var e in Colliders (layerMask))
				if (Vector3.Distance (position, e.p) <= radius + e.r)
					hits.Add (e.c);
			return hits.ToArray ();
		}

		// The nearest sphere along the ray within maxDistance; one holding the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (var e in Colliders ()) {
				Vector3 oc = origin - e.p;
				float b = Vector3.Dot (oc, d), cc = oc.sqrMagnitude - e.r * e.r;
				if (cc < 0f || b * b < cc)
					continue;
				float t = -b - Mathf.Sqrt (b * b - cc);
				if (t >= 0f && t <= best) {
					best = t;
					hitInfo.collider = e.c;
					hitInfo.distance = t;
					hitInfo.point = origin + d * t;
					hitInfo.normal = (hitInfo.point - e.p).normalized;
				}
			}
			return hitInfo.collider != null;
		}

		// One physics step: OnTriggerEnter/Stay/Exit for pairs with a trigger, OnCollisionEnter for
		// solid pairs that first touch; to both objects and to a Rigidbody holder above them.
		internal static void Simulate () {
			var l = Colliders ();
			var now = new Dictionary<(Collider, Collider), Pair> ();
			for (int i = 0; i < l.Count; i++)
				for (int j = i + 1; j < l.Count; j++)
					if (Vector3.Distance (l[i].p, l[j].p) < l[i].r + l[j].r)
						now[(l[i].c, l[j].c)] = new Pair { a = l[i].c, b = l[j].c, trigger = l[i].c.isTrigger || l[j].c.isTrigger };
			var old = pairs;
			pairs = now;
			foreach (var kv in old)
				if (kv.Value.trigger && !now.ContainsKey (kv.Key))
					Both (kv.Value, "OnTriggerExit");
			foreach (var kv in now) {
				bool had = old.ContainsKey (kv.Key);
				if (kv.Value.trigger)
					Both (kv.Value, had ? "OnTriggerStay" : "OnTriggerEnter");
				else if (!had)
					Both (kv.Value, "OnCollisionEnter");
			}
		}

		static void Both (Pair p, string message) {
			Deliver (p.a, p.b, message);
			Deliver (p.b, p.a, message);
		}

		static void Deliver (Collider self, Collider other, string message) {
			if (!self)
				return;
			object arg = message == "OnCollisionEnter" ? new Collision (other) : (object)other;
			EngineHost.Send (self.gameObject, message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject)
				EngineHost.Send (rb.gameObject, message, arg);
		}

		internal static void Clear () { pairs.Clear (); }
	}
}
