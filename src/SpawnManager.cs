/*
 * Respawns killed animals after a delay and spawns hares or rats at burrows. saveAnimalTransform
 * queues a PreyBO carrying the animal's ID, position and rotation; the first call starts a
 * repeating spawnCheck every spawnInterval seconds. Each spawnCheck dequeues at most one entry and
 * spawnAnimal turns its ID into a prefab instance at the saved pose, so entries come back in the
 * order they were saved. spawnHareOrRatonClosestBurrow works alone, placing a random hare or rat
 * at the burrow nearest to a given transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour
{		
	public GameObject lion;
	public GameObject lioness;
	public GameObject bear;
	public GameObject zebra;
	public GameObject buffalo;
	public GameObject fox;
	public GameObject snake;
	public GameObject wildCat;
	public GameObject wolf;
	public GameObject deer;
	public GameObject hare;
	public GameObject rat;
	public GameObject mouse;
	public GameObject rhino;
	public GameObject elephant;
	
	/// <summary>
	/// Animals waiting to respawn, first in first out; one leaves per timer tick.
	/// </summary>
	private Queue<PreyBO> animalSpawnPool;
	float spawnInterval;
	float timeStamp;
	PreyBO tempObject;
	/// <summary>
	/// Set after the first saved animal so InvokeRepeating is started only once; a second call
	/// would add a second timer and double the spawn rate.
	/// </summary>
	bool firstTime;
	
	void Start () {
		animalSpawnPool = new Queue<PreyBO> ();
		tempObject = new PreyBO ();
		timeStamp = Time.time;
		// Seconds both before the first spawnCheck and between later checks; it is read when the
		// repeat starts, so changing it afterwards has no effect.
		spawnInterval = 60;
		firstTime = false;
	}
	
	
	void spawnCheck ()
	{
		if (animalSpawnPool.Count != 0) {
			spawnAnimal (animalSpawnPool.Dequeue ());					
		}
	}
	public void saveAnimalTransform (PreyBO animal)
	{
		// A new PreyBO for each call, so every queued entry keeps its own ID and pose instead of
		// sharing one object.
		tempObject = new PreyBO ();
		tempObject.animalID = animal.animalID;
		tempObject.animalPosition = animal.animalPosition;
		tempObject.animalRotation = animal.animalRotation;
		if (!firstTime) {
			InvokeRepeating ("spawnCheck", spawnInterval, spawnInterval);	
			firstTime = true;
		}
		animalSpawnPool.Enqueue (tempObject);
	}
	
	void spawnAnimal (PreyBO animal)
	{
		// Maps IDs 0 to 13 to prefabs (6 is the snake field); any other ID spawns nothing and the
		// entry is simply dropped.
		if (animal.animalID == 0) {
			Instantiate (lion, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 1) {
			Instantiate (lioness, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 2) {
			Instantiate (bear, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 3) {
			Instantiate (zebra, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 4) {
			Instantiate (buffalo, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 5) {
			Instantiate (fox, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 6) {
			Instantiate (snake, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 7) {
			Instantiate (deer, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 8) {
			Instantiate (wildCat, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 9) {
			Instantiate (wolf, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 10) {
			Instantiate (hare, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 11) {
			Instantiate (rat, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 12) {
			Instantiate (rhino, animal.animalPosition, animal.animalRotation);
		} else if (animal.animalID == 13) {
			Instantiate (elephant, animal.animalPosition, animal.animalRotation);
		}
	}
		
	public void spawnHareOrRatonClosestBurrow (Transform spawnTransform) {
		GameObject[] allBurrows = GameObject.FindGameObjectsWithTag("Burrow");
		
		// Starts from burrow 0 as the closest; at least one object tagged Burrow must exist, since
		// index 0 is read without a check.
		float distToCurrentClosestBurrow = Vector3.Distance(allBurrows[0].transform.position, spawnTransform.position);
		float distToNextBurrow;
		int currentBurrowIndex = 0;
		
		for (int i = 1; i < allBurrows.Length; i++) {
			distToNextBurrow = Vector3.Distance(allBurrows[i].transform.position, spawnTransform.position);
			// Skips burrows with the same name as the spawn transform's object, but burrow 0 gets
			// no such check because it is only the starting value.
			if (distToNextBurrow < distToCurrentClosestBurrow && allBurrows[i].gameObject.name != spawnTransform.gameObject.name) {
				distToCurrentClosestBurrow = distToNextBurrow;
				currentBurrowIndex = i;
			}
		}
		
		GameObject closestBurrow = allBurrows[currentBurrowIndex];
		// Random.Range(0, 2) returns 0 or 1, giving a hare or a rat with equal odds.
		int animalIndex = Random.Range(0, 2);
		
		if (animalIndex == 0) {
			// Raised 0.18 units above the burrow's position, with no rotation.
			Instantiate(hare, new Vector3(closestBurrow.transform.position.x, closestBurrow.transform.position.y + 0.18f, closestBurrow.transform.position.z), Quaternion.identity); 
		} else if (animalIndex == 1) {
			Instantiate(rat, new Vector3(closestBurrow.transform.position.x, closestBurrow.transform.position.y + 0.18f, closestBurrow.transform.position.z), Quaternion.identity); 	
		}
		
	}
}
