/*
 * Shows each of the four animal objects whose UserPrefs unlock flag is set, both at scene start
 * and when ExperienceManager unlocks one during a level-up. It only ever activates these objects
 * and never hides them.
 */
using UnityEngine;

public class AnimalUnlockManger : MonoBehaviour
{

    public GameObject Lion;
    public GameObject Elephant;
    public GameObject Snake;
    public GameObject Rhino;


	// Use this for initialization
	void Start ()
	{
	    if (UserPrefs.isLionUnlock)
	    {
	        ActivateLion();
	    }

	    if (UserPrefs.isElephantUnlock)
	    {
	        ActivateElephant();
	    }

	    if (UserPrefs.isSnakeUnlock)
	    {
	        ActivateSnake();
	    }

	    if (UserPrefs.isRhinoUnlock)
	    {
	        ActivateRhino();
	    }

	}
	
	// Update is called once per frame
	void Update () {
	 
	}

    /// <summary>
    /// Rechecks the flag, so a call while the animal is still locked changes nothing; a caller must
    /// set the flag before calling.
    /// </summary>
    public void ActivateLion()
    {
        if (UserPrefs.isLionUnlock)
        {
            Lion.SetActive(true);
        }
    }

    public void ActivateElephant()
    {
        if (UserPrefs.isElephantUnlock)
        {
            Elephant.SetActive(true);
        }
    }

    public void ActivateSnake()
    {
        if (UserPrefs.isSnakeUnlock)
        {
            Snake.SetActive(true);
        }
    }

    public void ActivateRhino()
    {
        if (UserPrefs.isRhinoUnlock)
        {
            Rhino.SetActive(true);
        }
    }
}
