/*
 * Records the time of the first Update and, while isLerp is set, computes a value falling from 1
 * to 0 over six seconds.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	private float lerpStartingTime;
	private float timeToReduceSpeed = 6;
	private bool isLerp;
	private bool check;

	void Start () {
	}

	void Update () {
		if (!check) {
			check = true;
			lerpStartingTime = Time.time;
		}
	}

	void FixedUpdate () {
		if (isLerp) {
			lerpCalculate ();
		}
	}

	private float lerpCalculate () {
		float timeElapsed = Time.time - lerpStartingTime;
		float percentage = timeElapsed / timeToReduceSpeed;
		float worldSpeed = Mathf.Lerp (1, 0, percentage);
		// Once six seconds pass the value returns to 1; at three seconds it is 0.5.
		if (percentage >= 1) {
			worldSpeed = 1;//Set normal world speed here
		}
		return worldSpeed;
	}
}
