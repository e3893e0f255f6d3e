using UnityEngine;

	
public class DestroyPaticles : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
/// <summary>
/// The string passed to Invoke must match the method name destroy exactly.
/// </summary>
void DestroyEffect() {
		Invoke ("destroy", 1f);
	}

	void destroy() {
		Destroy (gameObject);
	}
}
