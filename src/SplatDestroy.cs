using UnityEngine;

public class SplatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        // Blood splats vanish after 0.6 s and all other splats after 1 s.
        if (this.gameObject.name.Contains("BloodSplat"))
        {
            Destroy(this.gameObject, 0.6f);
        }
        else
        {
            Destroy(this.gameObject, 1f);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
