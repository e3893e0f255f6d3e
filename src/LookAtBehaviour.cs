using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
    public Transform Target;
	// Use this for initialization
	void Start () {
        // Requires an object tagged MainCamera at start, otherwise this line throws.
        Target = GameObject.FindWithTag("MainCamera").transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (Target != null)
        {
            transform.LookAt(Target);
        }
	}
}
