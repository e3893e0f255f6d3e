using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Camera.main is null while no camera is tagged MainCamera.
		if (Camera.main == null) return;
		// Keeps its own y, so it only turns around the vertical axis.
		transform.LookAt(new Vector3 (Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
