// Stand-in of the PreviewLabs PlayerPrefs plug-in: values kept in memory, read from and written
// (by Flush) to playerprefs.txt under Application.persistentDataPath, one "key<TAB>type<TAB>value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs {
	/// <summary>
	/// Values come back only as the type they were stored with, so an int read with GetFloat gives
	/// the default. A reload for a new folder drops values not yet flushed, and Flush rewrites the
	/// whole file.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string folder;

		// Loaded on first use, and again when the save folder has changed.
		static Dictionary<string, object> Values {
			get {
				string dir = Application.persistentDataPath;
				if (values != null && dir == folder)
					return values;
				folder = dir;
				values = new Dictionary<string, object> ();
				string file = Path.Combine (dir, "playerprefs.txt");
				if (File.Exists (file)) {
					foreach (string line in File.ReadAllLines (file)) {
						string[] p = line.Split ('\t');
						if (p.Length < 3)
							continue;
						if (p[1] == "i")
							values[p[0]] = int.Parse (p[2], CultureInfo.InvariantCulture);
						else if (p[1] == "f")
							values[p[0]] = float.Parse (p[2], CultureInfo.InvariantCulture);
						else
							values[p[0]] = p[2] == "True";
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Values.TryGetValue (key, out object o) && o is int v ? v : defaultValue;
		}
		public static float GetFloat (string key, float defaultValue = 0f) {
			return Values.TryGetValue (key, out object o) && o is float v ? v : defaultValue;
		}
		public static bool GetBool (string key, bool defaultValue = false) {
			return Values.TryGetValue (key, out object o) && o is bool v ? v : defaultValue;
		}
		public static void SetInt (string key, int value) { Values[key] = value; }
		public static void SetFloat (string key, float value) { Values[key] = value; }
		public static void SetBool (string key, bool value) { Values[key] = value; }

		public static void Flush () {
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "b";
				lines.Add (kv.Key + "\t" + type + "\t" + string.Format (CultureInfo.InvariantCulture, "{0}", kv.Value));
			}
			Directory.CreateDirectory (folder);
			File.WriteAllLines (Path.Combine (folder, "playerprefs.txt"), lines);
		}
	}
}
