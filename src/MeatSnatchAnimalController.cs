using UnityEngine;
using System.Collections.Generic;

public class MeatSnatchAnimalController : MonoBehaviour {

	// global components
	private HealthManager healthManager;
	private PreyBO toSpawnObject;

	// global game objects
	private Animator animalAnim;
	private CharacterController animalController;
	private GameObject player;
	private GameObject deadAnimal;
	private GameObject[] deadAnimals;
	
	// global transform
	private Vector3 recordedPosition;
	private Quaternion recordedRotation;

	// global raycast
	private RaycastHit hit;

	// global direction
	private Vector3 moveDirection;
	private Vector3 angleDifference;
	
	// global quaternion
	private Quaternion rot;

	// global UI
	private UISlider healthBar;

	// global UI touch component
	private BoxCollider eatButtonCollider;
	private UIPanel eatButtonPanel;
	private UISlider eatProgressBar;

	// global control params
	private int fightRound;
	private int attackCount;
	private float visibleRange;
	private float detectionRange;
	private float attackRange;
	private float eatRange;

	// global speed params
	private float moveSpeed;
	private float casualWalkSpeed;

	// global turn speed params
	private float runTurnSpeed;
	private float attackTurnSpeed;
	private float runAwayTurnSpeed;

	// global translate speed params
	private float runAwayTranslateSpeed;

	// global time counting params
	private float recordedTransformTime;
	private float lastRecordedSpeed;
	private float regeneratingTime;

	// global damage params
	private float animalBaseAttack;

	// global bool
	private bool isBoundary;
	private bool isStop;
	private bool noInvoke;
	public bool isDead;
	public bool isEaten;
	private bool isEscape;
	private bool isAttack;
	private bool isRegenerate;
	private bool expDelivered;
	
	// sound bool
	private bool hasPlayedSound;

	// Use this for initialization
	void Start () {

		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();

		// calling animation components
		animalAnim = GetComponent<Animator> ();
		animalController = GetComponent<CharacterController>();
		
		// getting objects from scene
		player = GameObject.FindGameObjectWithTag ("Player");
		
		// preparing array for dead animals in scene
		deadAnimals = GameObject.FindGameObjectsWithTag ("DeadAnimal");

		// fetching UI components
		healthBar = GetComponentInChildren<UISlider> ();
		eatButtonCollider = GameObject.Find ("EatButton").GetComponent<BoxCollider> ();
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<UIPanel>();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent <UISlider> ();
		
		// finding nearest animal
		float initialDistance = Vector3.Distance (transform.position, deadAnimals [0].transform.position);

		foreach (GameObject animal in deadAnimals) {
			if(Vector3.Distance (transform.position, animal.transform.position) <= initialDistance){
				deadAnimal = animal;
				initialDistance = Vector3.Distance (transform.position, animal.transform.position);
			}
		}
		
		// initialise transform
		recordedPosition = transform.position;
		recordedRotation = transform.rotation;

		// play default animation
		animalAnim.SetBool ("IsIdle", true);

		// setup control params
		if (name.Contains ("Lion")) {
			
			runAwayTranslateSpeed = 2.8f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.65f;
			
		} else if (name.Contains ("Bear")) {

			runAwayTranslateSpeed = 2.0f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;

		}
		visibleRange = 40f;
		detectionRange = 12f;
		attackRange = 2.7f;
		eatRange = 1.5f;
		animalBaseAttack = 20f;
		runTurnSpeed = 1.75f;
		attackTurnSpeed = 1.25f;
		runAwayTurnSpeed = 2.5f;

		regeneratingTime = 0f;
		
		isBoundary = false;
		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isRegenerate = false;
		isEaten = false;
		
		fightRound = 1;
		attackCount = 2;

	}

	void FixedUpdate () {

		// Checking if the animal is not dead
		if (!isDead) {

			if (Constants.isEscapeSpray && Vector3.Distance(player.transform.position, transform.position) < detectionRange) {

				animalAnim.enabled = false;
				escapePlayer();

			} else {

				// animal self healing
				healthRegenerate();

				// AI logic calculation base on the distance from surrounding items				

				// animal normal behaviour
				if (Vector3.Distance(player.transform.position, transform.position) < visibleRange) {
					
					// activating animation
					animalAnim.enabled = true;
					
					// back up last time and position
					if(Time.time > recordedTransformTime + 20f) {	
						
						recordedPosition = transform.position;
						recordedRotation = transform.rotation;
						recordedTransformTime = Time.time;
						
					}

					// setting up scene related params
					moveDirection = player.transform.position - transform.position;

					// play sound
					if(!hasPlayedSound){

						playSound(gameObject.name);
						hasPlayedSound = true;
						
					}

					// checking if wild animal nearby
					if(Vector3.Distance (player.transform.position, transform.position) < detectionRange) {
						
						// checking if player in progress of fighting this
						if(!isEscape){
							
							if(Vector3.Distance (player.transform.position, transform.position) < attackRange) {
								
								attackPlayer ();
								
							} else {
								
								chasePlayer();
								
							}
							
						} else {
							
							isRegenerate = true;
							escapePlayer();
							
						}
						
					} else if(deadAnimal != null){
						
						// looking for dead animal and starting eating
						if(Vector3.Distance(deadAnimal.transform.position, transform.position) > eatRange){
							
							walkBackTowardsDeadAnimal ();
							
						} else if(!animalAnim.GetBool("IsEat")){
							
							eatAnimation();
							
						}
						
					} else if (!isStop) {

						// wondering around
						casualWalk();
						
					}
					
				} else if(deadAnimal != null){
					
					// looking for dead animal and starting eating
					if(Vector3.Distance(deadAnimal.transform.position, transform.position) > eatRange){
						
						walkBackTowardsDeadAnimal ();
						
					} else if(!animalAnim.GetBool("IsEat")){
						
						eatAnimation();
						
					}
					
				} else {

					// set animal sound bool to false
					hasPlayedSound = false;

					// changing animation
					if(!animalAnim.GetBool("IsIdle")){
						
						idleAnimation();
						animalAnim.enabled = false;
						
					} 
					
				}

			}
			
		} else {

			// dissolve body
			layDead();
		}
		
	}

	void layDead () {

		// destroy body if out of range or eaten out
		if(Vector3.Distance(transform.position, player.transform.position) > detectionRange && !isEaten){
			
			dissolveBody();
			
		}

		if(eatProgressBar.sliderValue<=0 && !isEaten)
		{
			dissolveBody();
		}

	}

	void OnTriggerStay(Collider other) {
		
		if(other.gameObject.tag == "Player" && isDead)
		{

			eatButtonCollider.enabled = true;
			eatButtonPanel.alpha = 1;

		}
		
	}

	void OnTriggerExit(Collider other) {
		
		if(other.gameObject.tag == "Player" && isDead)
		{
			
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
			
		}
		
	}

	void healthRegenerate () {

		// start regeneration process 
		if(isRegenerate) {
			
			if(healthBar.sliderValue < 1.0f){

				healthManager.regenerateHealth(gameObject, 0);

			} else {
				
				isRegenerate = false;
				isEscape = false;
				
			}
			
		} 

	}

	// attack if animal is angry
	void attackPlayer () {

		// looking at player
		lookAtPlayer (attackTurnSpeed);

		// attack animation
		if (!animalAnim.GetBool ("IsAttack")) {

			attackAnimation ();

		}

	}

 	// chasing player if within visible range
	void chasePlayer () {

		// looking at player
		lookAtPlayer (runTurnSpeed);

		// locomotion animation
		if (!animalAnim.GetBool ("IsLocomotion")) {
			
			locomotionAnimation ();
			
		}

		// apply gravity to prevent from rising above surface
		if (!animalController.isGrounded) {
			
			animalController.Move (Vector3.down * Time.deltaTime);
			
		}

		// play locomotion animation based on speed
		animalAnim.SetFloat ("Speed", speedCalculation ());
		
		// chasing player
		animalController.Move (transform.TransformDirection (Vector3.forward) * speedCalculation() * 4.5f * Time.deltaTime);

		lastRecordedSpeed = 4.5f;

	}

	// run away if angry or xpray is triggerd
	void escapePlayer () {

		moveDirection = transform.position - player.transform.position;
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);

		if(moveDirection != Vector3.zero){

			runAway();
			
		}

		if(!animalController.isGrounded) {

			animalController.Move(Vector3.down * Time.deltaTime);

		}

		if(!animalAnim.GetBool("IsLocomotion")){
			
			locomotionAnimation();
			
		}

		// play locomotion animation based on speed
		animalAnim.SetFloat ("Speed", scale(0, 0.7f, 0, 1, runAwayTranslateSpeed));
		
		animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
		
		lastRecordedSpeed = runAwayTranslateSpeed; 
		
	}
	
	void casualWalk () {

		// locomotion animation
		if (!animalAnim.GetBool ("IsLocomotion")) {
			
			locomotionAnimation ();
			
		}

		// play wondering around animation 
		animalAnim.SetFloat ("Speed", 0);

		// raycast to a specific angle of animal
		Vector3 rayDirection = transform.TransformDirection (Vector3.forward);
		
		if (Physics.Raycast (transform.position, rayDirection, out hit, 20f)) {
			
			if (hit.transform != transform) {
				
				if (hit.collider.gameObject.tag == "Tree" || hit.collider.gameObject.tag == "Rock" || hit.collider.gameObject.tag == "TreeTrunk") {

					transform.Rotate (0f, (Time.deltaTime * 40f), 0);
					isBoundary = true;
					
				} else {
					
					isBoundary = false;
					
				}
				
			} else {
				
				isBoundary = false;
				
			}
		}

		// wipe off moving distance in y-dir
		moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);

		// apply gravity to prevent from rising above surface
		if(!animalController.isGrounded) {
			
			animalController.Move(Vector3.down * Time.deltaTime);
			
		}

		// applying random walk with fixed walk distance in x- or z-dir
		if (isBoundary) {
			
			animalController.Move(rayDirection.normalized * moveSpeed * Time.deltaTime);
			
		} else {
			
			animalController.Move(transform.TransformDirection (Vector3.forward) * casualWalkSpeed * Time.deltaTime);
			transform.Rotate (0f, (Time.deltaTime * 1f), 0);
			
		}

		if(!noInvoke){
			
			Invoke("stopToIdle", 6f);
			noInvoke = true;
			
		}
		
	}

	void walkBackTowardsDeadAnimal () {

		// locomotion animation
		if (!animalAnim.GetBool ("IsLocomotion")) {
			
			locomotionAnimation ();
			
		}

		// play idle animation 
		animalAnim.SetFloat ("Speed", 0);

		// walk towards the nearest dead animal
		moveDirection = deadAnimal.transform.position - transform.position;

		// looking towards the nearest dead animal
		lookAtDeadAnimal (runTurnSpeed);

		// raycast to a specific angle of animal
		Vector3 rayDirection = transform.TransformDirection (Vector3.forward);
		
		if (Physics.Raycast (transform.position, rayDirection, out hit, 20f)) {
			
			if (hit.transform != transform) {
				
				if (hit.collider.gameObject.tag == "Tree" || hit.collider.gameObject.tag == "Rock" || hit.collider.gameObject.tag == "TreeTrunk") {
					
					transform.Rotate (0f, (Time.deltaTime * 40f), 0);
					isBoundary = true;
					
				} else {
					
					isBoundary = false;
					
				}
				
			} else {
				
				isBoundary = false;
				
			}
		}
		
		// wipe off moving distance in y-dir
		moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);
		
		// apply gravity to prevent from rising above surface
		if(!animalController.isGrounded) {
			
			animalController.Move(Vector3.down * Time.deltaTime);
			
		}
		
		// applying random walk with fixed walk distance in x- or z-dir
		if (isBoundary) {
			
			animalController.Move(rayDirection.normalized * moveSpeed * Time.deltaTime);
			
		} else {
			
			animalController.Move(transform.TransformDirection (Vector3.forward) * casualWalkSpeed * Time.deltaTime);
			
		}

	}
	
	// animal state change
	void idleAnimation () {
		
		animalAnim.SetBool ("IsIdle", true);

		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsEat", false);

	}

	void locomotionAnimation () {

		animalAnim.SetBool ("IsLocomotion", true);
		
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);

	}

	void attackAnimation () {

		animalAnim.SetBool ("IsAttack", true);

		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", false);

	}

	void eatAnimation () {

		animalAnim.SetBool ("IsAttack", false);

		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", true);

	}

	void deathAnimation () {
		
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);
		animalAnim.SetBool ("IsDeath", true);
		
	}

	// animal dead
	public void death () {

		EventHandler eventHandler = GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler> ();
		
		eventHandler.SetExtraScore ("+20$");
		eventHandler.SetExtraXP ("+5XP");

		isDead = true;
		deathAnimation ();
		
		QuestManager questManager = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<QuestManager>();
		questManager.updateQuest (gameObject.name);

	}

	// animal get eatttttt!
	public void bodyBeingEaten () {

		if (!isEaten) {

			GameObject.Find ("Attack1").GetComponent<EventHandler> ().hungerGain (0.6f);

		}
		
	}
	
	// animal get disappear
	void dissolveBody () {

		if (!isEaten) {

			EventHandler eventHandler = GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler>();

			eventHandler.SetExtraScore("+20$");
			eventHandler.SetExtraXP("+5XP");

			isEaten = true;
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			Destroy (this.gameObject);

		}
		
	}
		
	// stopping behaviour
	void stopToIdle () {

		isStop = true;
		noInvoke = false;
		idleAnimation();

		Invoke("idleToWalk", 5f+Random.Range(1,3));

	}
	
	// starting behaviour
	void idleToWalk () {

		if (!animalAnim.GetBool ("IsLocomotion")) {

			locomotionAnimation ();

		} 

		animalAnim.SetFloat ("Speed", 0);
		isStop = false;

	}
	
	// looking at player
	void lookAtPlayer (float rotateSpeed) {
		
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * rotateSpeed);
		
	}

	// looking at dead body
	void lookAtDeadAnimal (float rotateSpeed) {
		
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * rotateSpeed);
		
	}
	
	// run away
	void runAway () {

		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
		
	}

	// getting hit
	public void getHit (int attackFrom, int supportChildID) {
		
		// checking if not in regeneration phase
		if (!isRegenerate) {
			
			// event triggered by player
			if(attackFrom == 0) {

				GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().reduceHealth (gameObject, attackFrom, supportChildID);
				
			} else if(attackFrom == 1){
				
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().reduceHealth (gameObject, attackFrom, supportChildID);
				
			}

			if (GetComponentInChildren<UISlider> ().sliderValue < 0.02f) {
				
				if (fightRound < 0) {
					
					death ();

					toSpawnObject = new PreyBO();
					toSpawnObject.animalPosition = recordedPosition;
					toSpawnObject.animalRotation = recordedRotation;

					if(name.Contains ("Lion") && !expDelivered){

						expDelivered = true;

						toSpawnObject.animalID = 0;
						GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.lionExp);

					} else if(name.Contains ("Bear") && !expDelivered){

						expDelivered = true;

						toSpawnObject.animalID = 2;
						GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (Constants.bearExp);

					}
					
				} else {
					
					isEscape = true;
					fightRound--;
					
				}
				
			}
			
		}
		
	}
	
	public void deliverAttackType1 () {
		
		if (Vector3.Distance (player.transform.position, transform.position) < 3.0f) {
			
			GameObject.Find ("Attack1").GetComponent<EventHandler> ().healthDecrease(animalBaseAttack + (PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") * Constants.animalAttackUpgradeFactor));
			player.GetComponent<PlayerController>().hitTime = Time.time;
			
			if(attackCount > 0){
				attackCount--;
			} else {
				attackCount = 2;
				player.GetComponent<PlayerController>().getHit();
			}
			
		}
		
	}
	
	public void endAttackType1 () {
		
		isAttack = false;
		
	}
	
	void isAttackFalse () {
		
		isAttack = false;
		
	}

	// return euler of angle from the quaternion
	Vector3 EulerAnglesBetween(Quaternion from, Quaternion to) {
		
		Vector3 v = to.eulerAngles - from.eulerAngles;

		if (v.x > 180) {
			v.x = v.x - 360;
		} else if (v.x < -180) {
			v.x = v.x + 360;
		}

		if (v.y > 180) {
			v.y = v.y - 360;
		} else if (v.y < -180) {
			v.y = v.y + 360;
		}

		if (v.z > 180) {
			v.z = v.z - 360;
		} else if (v.z < -180) {
			v.z = v.z + 360;
		}

		return v;
		
	}

	// range adjustment
	float scale (float OldMin, float OldMax, float NewMin, float NewMax, float OldValue) {
		
		float  OldRange = (OldMax - OldMin);  
		float  NewRange = (NewMax - NewMin); 
		float  NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		
		return(NewValue);
		
	}

	float speedCalculation () {
	
		float speed;

		if ((Vector3.Distance (player.transform.position, transform.position) / 9.3f) < 1f) {

			speed = 1.3f - (Vector3.Distance (player.transform.position, transform.position) / 9.3f);
			return speed;
			
		} else {
			
			speed = 0.3f;
			return speed;
			
		}
		

	}

	void playSound (string gameObjectName) {

		string subString = "(Clone)";
		int i = gameObjectName.IndexOf (subString);
		string cleanUpString = (i < 0) ? gameObjectName : gameObjectName.Remove (i, subString.Length);

		switch (cleanUpString) {

		case "Lion":
			SoundManager.Instance.PlayPreySound(0);
			break;
		case "Bear":
			SoundManager.Instance.PlayPreySound(1);
			break;

		}

	}
	
}
