// Stand-in of the touch joystick plug-in: position is the first finger's offset from where it went
// down, over radius pixels, within the unit circle; zero with no finger, when paused or disabled.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour {
	public Vector2 position;
	public bool pause;
	public bool enableJoyStick = true;
	public float radius = 100f;

	Vector2 start;
	bool down;

	void Update () {
		position = Vector2.zero;
		if (Input.touchCount == 0) {
			down = false;
			return;
		}
		Touch t = Input.GetTouch (0);
		if (t.phase == TouchPhase.Began || !down)
			start = t.position;
		down = t.phase != TouchPhase.Ended;
		if (!down || pause || !enableJoyStick)
			return;
		Vector2 d = (t.position - start) / radius;
		position = d.magnitude > 1f ? d.normalized : d;
	}
}
