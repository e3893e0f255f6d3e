// Stand-in of the NGUI interface plug-in: widgets keep their values (text, sprite, slider, alpha)
// and nothing is drawn; TweenAlpha fades over time; UIButtonMessage forwards a click and
// UIButtonActivate shows or hides an object on a click.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

public class UIFilledSprite : UISprite {
}

public class UISlider : MonoBehaviour {
	float val = 1f;
	// Kept within 0..1, as NGUI does.
	public float sliderValue {
		get { return val; }
		set { val = Mathf.Clamp01 (value); }
	}
}

public class UICheckbox : MonoBehaviour {
	public bool isChecked;

	void OnClick () {
		isChecked = !isChecked;
	}
}

public class UIPanel : MonoBehaviour {
	float val = 1f;
	public float alpha {
		get { return val; }
		set { val = Mathf.Clamp01 (value); }
	}
}

// Fades the alpha of the object's UIWidget (or UIPanel) to a value over a duration.
public class TweenAlpha : MonoBehaviour {
	float from, to, duration, elapsed;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha t = go.GetComponent<TweenAlpha> ();
		if (t == null)
			t = go.AddComponent<TweenAlpha> ();
		t.from = t.Value;
		t.to = alpha;
		t.duration = duration;
		t.elapsed = 0f;
		t.enabled = duration > 0f;
		if (duration <= 0f)
			t.Value = alpha;
		return t;
	}

	float Value {
		get {
			UIWidget w = GetComponent<UIWidget> ();
			if (w != null)
				return w.alpha;
			UIPanel p = GetComponent<UIPanel> ();
			return p != null ? p.alpha : 1f;
		}
		set {
			UIWidget w = GetComponent<UIWidget> ();
			if (w != null)
				w.alpha = value;
			else if (GetComponent<UIPanel> () != null)
				GetComponent<UIPanel> ().alpha = value;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		Value = from + (to - from) * Mathf.Clamp01 (elapsed / duration);
		if (elapsed >= duration)
			enabled = false;
	}
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) {
		go.SetActive (state);
	}
}

// Sends functionName to target (or to its own object) when clicked.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		GameObject go = target != null ? target : gameObject;
		go.SendMessage (functionName, SendMessageOptions.DontRequireReceiver);
	}
}

// Sets target active (state true) or inactive when clicked.
public class UIButtonActivate : MonoBehaviour {
	public GameObject target;
	public bool state;

	void OnClick () {
		NGUITools.SetActive (target, state);
	}
}
