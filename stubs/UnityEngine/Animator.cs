// Stand-in of the engine's Animator: bool and float parameters, and clips (asset data the host
// adds) that play while their bool is true and send their events' messages to the object.
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		class Clip {
			public string boolName;
			public float length, t;
			public bool loop, playing;
			public (float time, string message)[] events;
		}

		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		List<Clip> clips = new List<Clip> ();

		// Host side: each time boolName turns true the clip plays from 0, sending each event's
		// message at its time; a looping clip repeats while the bool stays true.
		public void AddClip (string boolName, float length, bool loop, params (float time, string message)[] events) {
			clips.Add (new Clip { boolName = boolName, length = length, loop = loop, events = events });
		}

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }
		public void SetBool (string name, bool value) {
			if (GetBool (name) == value)
				return;
			bools[name] = value;
			foreach (Clip c in clips) {
				if (c.boolName == name) {
					c.playing = value;
					c.t = 0f;
				}
			}
		}
		public float GetFloat (string name) { return floats.TryGetValue (name, out float v) ? v : 0f; }
		public void SetFloat (string name, float value) { floats[name] = value; }

		internal void Advance (float dt) {
			foreach (Clip c in clips.ToArray ()) {
				if (!c.playing || dt <= 0f)
					continue;
				float from = c.t;
				c.t += dt;
				Fire (c, from);
				if (c.t >= c.length - Eps) {
					c.playing = c.loop;
					c.t -= c.length;
					if (c.loop)
						Fire (c, 0f);
				}
			}
		}

		// Events in (from, t], or [0, t] from the start; frame times add up with small errors.
		const float Eps = 1e-4f;
		void Fire (Clip c, float from) {
			foreach (var e in c.events)
				if (e.time >= (from > 0f ? from + Eps : 0f) && e.time < c.t + Eps && c.playing && enabled && gameObject.activeInHierarchy)
					gameObject.SendMessage (e.message, SendMessageOptions.DontRequireReceiver);
		}

		internal override void Copied () {
			bools = new Dictionary<string, bool> (bools);
			floats = new Dictionary<string, float> (floats);
			clips = clips.ConvertAll (c => new Clip { boolName = c.boolName, length = c.length, loop = c.loop, events = c.events });
		}
	}
}
