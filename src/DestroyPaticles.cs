using UnityEngine;

	
public class DestroyPaticles : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
/// <summary>
/// The string passed to Invoke must match the method name desroy exactly.
/// </summary>
void DestroyEffect() {
		Invoke ("desroy", 1f);
	}

	void desroy() {
		Destroy (gameObject);
	}
}
