// The HUD radar (tag radar): turns with the player's heading unless paused.
using UnityEngine;

public class RadarNew : MonoBehaviour {
	private Transform player;
	private bool paused;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void Update () {
		if (!paused) {
			transform.localEulerAngles = new Vector3 (0, 0, player.eulerAngles.y);
		}
	}

	public void pause () {
		paused = true;
	}

	public void resume () {
		paused = false;
	}
}
