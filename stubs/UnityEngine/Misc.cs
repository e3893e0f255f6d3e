// Stand-ins of the engine's smaller parts: Time, Input, Debug, Application, Resources, Screen,
// Camera, renderers and materials, particles, textures (a real PNG of a blank screen), audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {

	public static class Time {
		internal static double timeD, realD;
		internal static float dt;
		internal static int frame;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return dt; } }
		/// <summary>
		/// Read-only here and tied to the host's frame time; Unity's fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return EngineHost.FrameTime; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get { return frame; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Fed by EngineHost.Touch/Lift/KeyDown: one finger at most.
	public static class Input {
		internal static bool down;
		internal static Touch touch;
		internal static HashSet<string> keys = new HashSet<string> (), nextKeys = new HashSet<string> ();
		public static int touchCount { get { return down ? 1 : 0; } }
		public static Touch GetTouch (int index) {
			if (!down || index != 0)
				throw new ArgumentException ("Index out of bounds.");
			return touch;
		}
		public static bool GetKeyDown (string name) { return keys.Contains (name); }
	}

	public static class Debug {
		/// <summary>
		/// All three levels write the bare message to standard error, with no level marker or stack
		/// trace as the Unity console shows.
		/// </summary>
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogWarning (object message) { Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	public static class Application {
		// At the end of the frame, as EngineHost.LoadScene.
		public static void LoadLevel (string name) {
			if (EngineHost.scenes.ContainsKey (name))
				EngineHost.pendingLoad = name;
			else
				Debug.LogError ("Level '" + name + "' couldn't be loaded: it is not a registered scene.");
		}
		public static void Quit () {
			EngineHost.QuitRequested = true;
			EngineHost.Print ("quit");
		}
		/// <summary>
		/// Only prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL (string url) { EngineHost.Print ("open url: " + url); }
		// The game's data folder: "Data" in the host's folder, holding the Desktop folder that the
		// game's screenshots go to.
		public static string dataPath {
			get {
				string data = Path.Combine (persistentDataPath, "Data");
				Directory.CreateDirectory (Path.Combine (data, "Desktop"));
				return data;
			}
		}
		public static string persistentDataPath {
			get { return Directory.CreateDirectory (EngineHost.PersistentDataPath).FullName; }
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof (Object)); }
		// The asset registered for the path; else a blank one of the type, made once and kept.
		public static Object Load (string path, Type type) {
			// Unity gives null for a path with no asset; this stub never does, and makes a blank
			// asset instead.
			if (assets.TryGetValue (path, out Object a)) {
				if (type.IsInstanceOfType (a))
					return a;
				if (a is GameObject g && g.GetComponent (type) != null)
					return g.GetComponent (type);
			}
			if (type == typeof (Object))
				type = typeof (GameObject);
			string key = path + "|" + type.FullName, name = path.Substring (path.LastIndexOf ('/') + 1);
			if (assets.TryGetValue (key, out a))
				return a;
			if (type == typeof (GameObject) || type.IsSubclassOf (typeof (Component))) {
				GameObject go = EngineHost.NewAsset (name);
				a = type == typeof (GameObject) ? go : go.AddComponent (type);
			} else {
				a = (Object)Activator.CreateInstance (type, true);
				a.name = name;
			}
			return assets[key] = a;
		}
		/// <summary>
		/// Does nothing here; Unity's starts unloading and returns an operation to wait on.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	public static class Screen {
		/// <summary>
		/// Settable and fixed at 1280 by 720 here; Unity's Screen.width and height are read-only
		/// and report the real window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class Camera : Behaviour {
		public float[] layerCullDistances = new float[32];
		// The camera that drew the last frame.
		public static Camera current { get; internal set; }
		// The first enabled camera of an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public void SetTextureOffset (string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset (string name) { return offsets.TryGetValue (name, out Vector2 v) ? v : Vector2.zero; }
		internal override void Copied () { offsets = new Dictionary<string, Vector2> (offsets); }
	}

	// material/materials give this renderer's own copies, made on first use, as the engine does.
	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = new Material[0];
		bool own;
		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { mats = new Material[] { value }; own = false; }
		}
		public Material material {
			get { return materials[0]; }
			set { mats = new Material[] { value }; own = true; }
		}
		public Material[] materials {
			get {
				if (!own) {
					own = true;
					mats = mats.Length == 0 ? new Material[] { new Material () } : Array.ConvertAll (mats, m => m == null ? new Material () : Instantiate (m));
				}
				return mats;
			}
			set { mats = value; own = true; }
		}
		internal override void Copied () { own = false; }
	}

	public class MeshRenderer : Renderer { }

	// Alive until duration seconds after it was made or played, or while it loops.
	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float duration = 1f;
		public bool loop;
		double start = Time.timeD;
		bool playing = true;
		public void Play () { start = Time.timeD; playing = true; }
		public void Stop () { playing = false; }
		public bool IsAlive () { return playing && (loop || Time.timeD < start + duration); }
		internal override void Copied () { start = Time.timeD; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipmap arguments are ignored; EncodeToPNG always writes an 8-bit RGB
		/// image of the given size.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : this (width, height) { }
		// The screen is blank (black), and so are the pixels read from it.
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }

		public byte[] EncodeToPNG () {
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] head = new byte[13];
			Int (head, 0, width);
			Int (head, 4, height);
			head[8] = 8;
			head[9] = 2;
			Chunk (png, "IHDR", head);
			MemoryStream z = new MemoryStream ();
			using (ZLibStream zs = new ZLibStream (z, CompressionLevel.Optimal, true))
				zs.Write (new byte[(width * 3 + 1) * height]);
			Chunk (png, "IDAT", z.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void Int (byte[] b, int at, long v) {
			for (int i = 0; i < 4; i++)
				b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void Chunk (MemoryStream png, string type, byte[] data) {
			byte[] b = new byte[data.Length + 12];
			Int (b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			data.CopyTo (b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
			}
			Int (b, b.Length - 4, ~crc);
			png.Write (b);
		}
	}

	public class AudioClip : Object { }

	// The device's speaker: a played sound is printed as "sound: <clip name>".
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play () {
			isPlaying = clip != null && enabled && gameObject.activeInHierarchy;
			Sound (clip);
		}
		public void PlayOneShot (AudioClip clip) { Sound (clip); }
		/// <summary>
		/// volumeScale, like the volume field, changes nothing here; only the printed line marks
		/// the sound.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) { Sound (clip); }
		public void Stop () { isPlaying = false; }
		void Sound (AudioClip c) {
			if (c != null && !mute && enabled && gameObject.activeInHierarchy)
				EngineHost.Print ("sound: " + c.name);
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour { }
}
