// Stand-in of the engine's Component, Behaviour and MonoBehaviour (Invoke, coroutines), and the
// things a coroutine yields.
using System;
using System.Collections;

namespace UnityEngine {

	/// <summary>
	/// Each component forwards its members to its GameObject go. Invoke and StartCoroutine add
	/// entries to EngineHost's lists, which Step runs, repeats or drops; Invoke is InvokeRepeating
	/// with rate -1 and so runs once.
	/// </summary>
	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public bool CompareTag (string tag) { return go.tag == tag; }

		public Collider collider { get { return go.GetComponent<Collider> (); } }
		public Renderer renderer { get { return go.GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem> (); } }

		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }
		public void SendMessage (string methodName, SendMessageOptions options) { go.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					if (this is MonoBehaviour mb)
						EngineHost.EnabledChanged (mb);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add (new EngineHost.Invocation { mb = this, name = methodName, due = Time.timeD + time, rate = repeatRate });
		}
		public void CancelInvoke () { EngineHost.invokes.RemoveAll (i => i.mb == this); }
		public void CancelInvoke (string methodName) { EngineHost.invokes.RemoveAll (i => i.mb == this && i.name == methodName); }
		public bool IsInvoking (string methodName) { return EngineHost.invokes.Exists (i => i.mb == this && i.name == methodName); }

		// Runs to its first yield now; then yield null/0 waits a frame, WaitForSeconds scaled time,
		// WaitForEndOfFrame the frame's end. It stops when the object goes inactive or away.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { mb = this, routine = routine };
			EngineHost.coroutines.Add (c);
			EngineHost.Resume (c);
			return c;
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Yielding a Coroutine waits only one frame in Step, as does any value other than
	/// WaitForSeconds or WaitForEndOfFrame. Unity instead waits until that coroutine ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour mb;
		internal IEnumerator routine;
		internal object wait;
		internal double due;
		internal int frame;
		internal bool done;
	}
}
