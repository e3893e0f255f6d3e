using UnityEngine;

public class Resume : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// This restores timeScale only. Button colliders, the joystick and the radar keep whatever
	/// state they were left in.
	/// </summary>
	public void resumeGame(){
		Time.timeScale=1;
	}
}
