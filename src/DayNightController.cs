// The day/night manager (tag DayNightManager): the current phase and the night effect object.
using UnityEngine;

public class DayNightController : MonoBehaviour {
	public enum CurrentTime { DAY, NIGHT }
	public CurrentTime currentPhase = CurrentTime.DAY;
	public GameObject nightEffect;

	public void DisableNightEffect () {
		nightEffect.SetActive (false);
	}
}
