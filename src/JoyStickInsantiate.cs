/*
 * Spawns a "Single Joystick" prefab where the first touch begins and destroys one tagged object
 * when that touch ends. Only touch index 0 is checked each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyStickInsantiate : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Debug.LogError("Position of joystick = " + Input.GetTouch(0).position);
                // The touch's screen-pixel position becomes the spawn position, with z set to 0.
                Instantiate(Resources.Load("Single Joystick"), new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0), Quaternion.identity);

            }
        }
        if (Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Debug.LogError("destroy the joystick ");
                // Finds only one tagged object; if none exists, the end of the touch is ignored.
                GameObject check = GameObject.FindGameObjectWithTag("Single Joystick");
                if (check != null)
                {
                    Destroy(check.gameObject);
                }
            }
        }
	}
}
