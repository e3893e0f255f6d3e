/*
 * Runs the tutorial only at experience level 0; at any other level the object destroys itself. At
 * level 0 it turns off the night effect during the day phase, pauses the radar at once, and after
 * 0.5 seconds pauses the game through PauseResume on this object.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (ExperienceManager.currentExpLevel != 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.CurrentTime.DAY)
            {
                GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>().DisableNightEffect();
            }
            GameObject.FindGameObjectWithTag("radar").GetComponent<RadarNew>().pause();
            Invoke("pauseGame", 0.5f);
        }
	}
    void pauseGame() {
        this.gameObject.GetComponent<PauseResume>().pauseGame();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
