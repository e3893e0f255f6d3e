using UnityEngine;

public class BeeSwarmEffect : MonoBehaviour {
	private GameObject player;
	private ParticleSystem particleHoneyBee;
	private float rotateSpeed;
	private float distanceFromPlayer;
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		particleHoneyBee = gameObject.GetComponent<ParticleSystem> ();
		rotateSpeed = 30f;
		distanceFromPlayer = 15f;
	}
	// Update is called once per frame
	void FixedUpdate ()
	{
		//checking whether player is within 15 mtrs from the honey bee swarm
		if (Vector3.Distance (transform.position, player.transform.position) < distanceFromPlayer) {
			// Bees emit and spin only while the player is within 15 units.
			particleHoneyBee.enableEmission = true;
			// In FixedUpdate, deltaTime is the fixed step, so this spins 30 degrees per second on
			// x and y.
			transform.Rotate(Time.deltaTime * rotateSpeed, Time.deltaTime * rotateSpeed, 0);
		} else {
			particleHoneyBee.enableEmission = false;
		}
	}
}
