// Stand-in of the iTween animation plug-in: only MoveTo, moving the object linearly to
// "position" (local when "islocal") over "time" seconds (default 1).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float time, elapsed;
	bool local;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// A new move replaces the one running on the object.
	public static void MoveTo (GameObject go, Hashtable args) {
		iTween t = go.GetComponent<iTween> ();
		if (t == null)
			t = go.AddComponent<iTween> ();
		t.local = args.ContainsKey ("islocal") && (bool)args["islocal"];
		t.from = t.local ? go.transform.localPosition : go.transform.position;
		t.to = (Vector3)args["position"];
		t.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1f;
		t.elapsed = 0f;
		t.enabled = true;
	}

	void Update () {
		elapsed += Time.deltaTime;
		Vector3 p = Vector3.Lerp (from, to, time > 0f ? elapsed / time : 1f);
		if (local)
			transform.localPosition = p;
		else
			transform.position = p;
		// Done: stays on the object, disabled, for the next move.
		if (elapsed >= time)
			enabled = false;
	}
}
