// The timer's text (tag TimerText): shows the seconds GameManager.ShowTime passes.
using UnityEngine;

public class TimerLabel : MonoBehaviour {

	public void ScaledTimerText (int n) {
		GetComponent<UILabel> ().text = n.ToString ();
	}
}
