using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Camera.current can be null outside camera rendering.
		if (Camera.current == null) return;
		// Keeps its own y, so it only turns around the vertical axis.
		transform.LookAt(new Vector3 (Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
