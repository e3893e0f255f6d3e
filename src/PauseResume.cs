/*
 * Pauses and resumes play. pauseGame sets Time.timeScale to 0, turns off the colliders of the four
 * on-screen buttons so they take no input, marks the joystick paused and pauses the radar.
 * resumeGame undoes each step. joyStick is cached in Start, so a call before Start finds it null.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour {
	//---Buttons references---//
	public GameObject stinkbombbtn;
	public GameObject runbtn;
	public GameObject attackbtn;
	public GameObject pausebtn;
	public GameObject Joystick;

	//private
	private EasyMobileJoystick joyStick;

	// Use this for initialization
	void Start () {
		joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //methods
    public void pauseGame()
    {
        Time.timeScale = 0;
        stinkbombbtn.collider.enabled = false;
        runbtn.collider.enabled = false;
        attackbtn.collider.enabled = false;
        pausebtn.collider.enabled = false;
        // Time.timeScale is 0 here, so the joystick gets an explicit pause flag as well.
        joyStick.pause = true;
        GameObject.FindGameObjectWithTag("radar").GetComponent<RadarNew>().pause();
    }
    public void resumeGame()
    {
        Time.timeScale = 1;
        stinkbombbtn.collider.enabled = true;
        runbtn.collider.enabled = true;
        attackbtn.collider.enabled = true;
        pausebtn.collider.enabled = true;
        joyStick.pause = false;
        GameObject.FindGameObjectWithTag("radar").GetComponent<RadarNew>().resume();
    }
}
