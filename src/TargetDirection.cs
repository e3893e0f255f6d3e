using UnityEngine;

public class TargetDirection : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 p1 = GameObject.FindGameObjectWithTag ("Player").transform.position;
		Vector3 p2 = GameObject.FindGameObjectWithTag ("eat").transform.position;
		Vector3 d = p2 - p1;
		float dMagnitude = d.magnitude;
		// This is the unit vector from the player to the "eat" object. If they coincide,
		// dMagnitude is zero and u is NaN.
		Vector3 u = d / dMagnitude;
		 Debug.LogError ("The angle between lion and deer = " + u);
	}
}
