// The level timer (tag Thumb): counts the level's time down during play and shows the whole
// seconds through GameManager.ShowTime; GameManager.AddTime reaches AddTime.
using UnityEngine;

public class LevelTimer : MonoBehaviour {
	public float timeLeft;
	private int shown = -1;

	void Awake () {
		timeLeft = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
	}

	void Update () {
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			timeLeft = Mathf.Max (0f, timeLeft - Time.deltaTime);
		}
		if ((int)timeLeft != shown) {
			shown = (int)timeLeft;
			SingeltonBase<GameManager>.Instance.ShowTime (shown);
		}
	}

	public void AddTime (float t) {
		timeLeft += t;
	}
}
