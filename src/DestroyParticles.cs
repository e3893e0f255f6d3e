using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
	void LateUpdate ()
	{
		//Particle system self destruction 
		if (!particleSystem.IsAlive ()) {
			// Once no particles are alive, the parent is destroyed if there is one, otherwise this
			// object.
			if (transform.parent != null) {//if the particle system is a child, detroy the parent
				Destroy (transform.parent.gameObject);
			} else {
				Destroy (gameObject);
			}
		}
	}
}
