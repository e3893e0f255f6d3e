/*
 * Moves a companion animal that trails a marker object in the scene, and switches to chasing and
 * striking an enemy handed to it through setAttackTarget. Each FixedUpdate branches on attackMode.
 * Outside attack mode the animal spins while touching the player, is teleported when over 25 units
 * behind, and walks or runs toward its marker at a pace scaled by the joystick. In attack mode it
 * chases or attacks until the target dies, disappears or the player is 20 units away. Damage is
 * dealt by deliverAttack, fired from the attack animation, while setRun chooses walk or run pace.
 */
using System;
using UnityEngine;

public class SupportController : MonoBehaviour {
	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;
	private EasyMobileJoystick joyStick;
	private Animator supportAnimalAnim;
	private CharacterController supportController;
	private GameObject player;
	private GameObject supportBody;
	private GameObject[] supportBodies;
	private GameObject supportBody1;
	private GameObject supportBody2;
	private RaycastHit hit;
	private GameObject targetAnimal;
	private Transform supportTransform;
	private Vector3 moveDirection;
	private Vector3 forwardDirection;
	private Vector3 forward;
	private Quaternion rot;
	private GameObject bloodEffect;
	private GameObject levelUpEffect;
	private GameObject waterSplashEffect;
	private float followRange;
	private float attackRange;
	private float leftBehindRange;
	private float retreatFromAttackRange;
	private float collisionDistance;
	private float spawnBackDistance;
	private float followTurnSpeed;
	private float collisionTurnSpeed;
	private float walkSpeed;
	private float runSpeed;
	private float speedLimiterY;
	private float speedLimiterX;
	private int hitCount; 
	private float joystickXRotation;
	private float joystickYRotation;
	private float joystickForwardSpeed;
	private float joystickBackwardSpeed;
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	private float waterSplashHeight;
	private bool isRun;
	private bool isAttack;
	private bool attackMode;
	private bool targetDeathStatus;
	private bool playerCollisionDetection;

	void Start () {
		supportAnimalAnim = GetComponent <Animator>();
		supportTransform = transform;
		forward = Vector3.forward;
		//find support position
		supportBodies = GameObject.FindGameObjectsWithTag ("SupportPosition");
		// The marker is chosen by pairing names: an object whose name contains SupportHoneyBadger1
		// follows SupportPosition1, and one containing SupportHoneyBadger2 follows
		// SupportPosition2; if several objects match, the last one found wins.
		foreach (GameObject supportBody in supportBodies) {
			if (supportBody.name.Equals ("SupportPosition1") && gameObject.name.Contains ("SupportHoneyBadger1")) {
				this.supportBody = supportBody;
			}
			if (supportBody.name.Equals ("SupportPosition2") && gameObject.name.Contains ("SupportHoneyBadger2")) {
				this.supportBody = supportBody;
			}
		}
		//effects
		bloodEffect = (GameObject)Resources.Load ("BloodSplat");
		waterSplashEffect = (GameObject)Resources.Load ("Effects/WaterSplashEffect");
		levelUpEffect = (GameObject)Resources.Load ("Effects/LevelUpEffect");
		//variables
		this.waterSplashRunInterval = 0.01f;
		this.waterSplashWalkInterval = 0.2f;
		this.waterSplashTimeStamp = Time.time;
		this.waterSplashHeight = 0.08f;
		this.followRange = 0.7f;
		this.attackRange = 2.5f;
		this.leftBehindRange = 25;
		this.retreatFromAttackRange = 20;
		this.collisionDistance = 1;
		this.spawnBackDistance = 5;
		this.followTurnSpeed = 15;
		this.collisionTurnSpeed = 60;
		this.walkSpeed = 2.7f;
		this.runSpeed = 5.3f;
		this.attackMode = false;
		this.isAttack = false;
		this.playerCollisionDetection = false;
		this.hitCount = 0;
	}

	void Update () {
	}

	void FixedUpdate () {
		// The joystick and player lookups repeat every physics step until each is found, then stay
		// cached.
		if (joyStick == null) {
			joyStick = GameObject.FindGameObjectWithTag ("Joystick").GetComponent<EasyMobileJoystick>();
		}
		if (player == null) {
			player = GameObject.FindWithTag ("Player");
		}
		//This block is for not attack mode
		if (attackMode == false) {
			//collision with player
			if (Vector3.Distance (supportTransform.position, player.transform.position) < collisionDistance) {
				// The flag makes followPlayer skip its own turning, so the steering does not fight
				// the spin below.
				if (playerCollisionDetection == false) {
					playerCollisionDetection = true;
				}
				// At 60 degrees per second the animal turns until it is at least collisionDistance
				// (1 unit) from the player.
				supportTransform.Rotate (0.0f, Time.deltaTime * collisionTurnSpeed, 0.0f);
			} else {
				if (playerCollisionDetection == true) {
					playerCollisionDetection = false;
				}
			}
			//spawn points
			if (Vector3.Distance (supportTransform.position, player.transform.position) > leftBehindRange) {
				spawnBehindPlayer ();
			}
			//support movement
			//if support body is far away from target player spawn position then follow it, if it's close to it back to idle animation
			if (Vector3.Distance (supportTransform.position, supportBody.transform.position) > followRange) {
				followPlayer ();
			} else {
				// The idle flags are written only on the change into idle, not on every step spent
				// near the marker.
				if (supportAnimalAnim.GetBool ("IsIdle") == false) {
					idleAnimation ();
				}
			}

		} else { //This block is for attack mode

			if(targetAnimal != null) {
				//Player is near and target is not null, keep attacking while the target is not dead
				if (Vector3.Distance (player.transform.position, supportTransform.position) < retreatFromAttackRange) {
					if (targetAnimal.tag == "Type1Animal") {
						// a meat snatcher is tagged Type1Animal too
						if ((Type1Controller != null ? Type1Controller.isDead : targetAnimal.GetComponent<MeatSnatchAnimalController>().isDead) == false) {
							attackEnemy ();
						} else {
							setAttackMode (0);
						}
					} else if (targetAnimal.tag == "Type2Animal") {
						if (Type2Controller.isDead == false) {
							attackEnemy ();
						} else {
							setAttackMode (0);
						}
					} else if (targetAnimal.tag == "Type3Animal") {
						if (Type3Controller.isDead == false) {
							attackEnemy ();
						} else {
							setAttackMode (0);
						}
					}

				} else {//Player is far enough and stop attack mode and deliver support to player, remove target
					setAttackMode (0);
				}		
			} else {//target gone
				setAttackMode (0);
			}
		}
	}

	//follows the body target with speed and walk or run animation
	private void followPlayer () {
		// moveDirection only feeds lookAtPosition; the animal moves along its current facing, so
		// it curves toward the marker as it turns.
		moveDirection = supportBody.transform.position - supportTransform.position;
		//rotation
		if (playerCollisionDetection == false) {
			lookAtPosition (followTurnSpeed);
		}
		//animation settings
		if (supportAnimalAnim.GetBool ("IsLocomotion") == false) {
			locomotionAnimation ();
		}

		setSpeedRelativeToJoystick ();

		// With walkSpeed 2.7 and speedLimiterY 0.8, the animal covers 2.16 units per second; the
		// animator Speed value 0 means walk and 1 means run.
		if (isRun == false) {//walk 
			if(supportAnimalAnim.GetFloat("Speed") != 0) {
				supportAnimalAnim.SetFloat ("Speed", 0);
			}
			supportTransform.position += supportTransform.forward * walkSpeed * Time.deltaTime * speedLimiterY;
		} else {//run
			if(supportAnimalAnim.GetFloat("Speed") != 1) {
				supportAnimalAnim.SetFloat ("Speed", 1);
			}
			supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime * speedLimiterY;
		}
	}

	private void setSpeedRelativeToJoystick() {
		// Example: with y 0.8 and x 0.3, 1 - 0.3 = 0.7 is above 0.6, so speedLimiterX is 1 and
		// speedLimiterY is 0.8; with x 0.5 it is 0.8 × 0.8 = 0.64.
		if (Mathf.Abs(joyStick.position.y) >= 0.5f) {//joystick controlled speed forwards first condition
			if(1 - Mathf.Abs(joyStick.position.x) > 0.6f) {
				speedLimiterX = 1;
			} else {
				speedLimiterX = 0.8f;
			}
			speedLimiterY = Mathf.Abs(joyStick.position.y) * speedLimiterX;
		} else if (Mathf.Abs(joyStick.position.y) <= 0 ) {//stop
			speedLimiterY = 1;
		} else if (Mathf.Abs(joyStick.position.y) < 0.5f) {// slow forwards other condition
			speedLimiterY = 0.5f;
		}
	}

	//spawning behind player in spawnBackDistance. (Target is player)
	private void spawnBehindPlayer () {
		// The offset is along the world Z axis, not behind the marker's facing.
		Vector3 supportSpawnPosition = new Vector3 (supportBody.transform.position.x, supportBody.transform.position.y, supportBody.transform.position.z - spawnBackDistance);
		supportTransform.position = supportSpawnPosition;
	}
		
	private void attackEnemy () {
		// attackRange depends on the kind of target set in setAttackTarget.
		if (Vector3.Distance (supportTransform.position, targetAnimal.transform.position) > attackRange) {
			chaseEnemy ();
		} else {//attack him
			supportAttackTarget ();
		}
	}

	private void chaseEnemy () {
		moveDirection = targetAnimal.transform.position - supportTransform.position;
		//rotation
		lookAtPosition (followTurnSpeed);
		//animation settings and speed settings
		if (supportAnimalAnim.GetBool ("IsLocomotion") == false) {
			locomotionAnimation ();
			// Speed is set to run only on entering locomotion, and chasing uses the full runSpeed
			// with no joystick scaling.
			supportAnimalAnim.SetFloat ("Speed", 1);
		}
		supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime;
	}

	private void supportAttackTarget () {		
		// isAttack stays true until isAttackFalse runs 1.05 seconds later, so at most one attack
		// starts in that window.
		if (supportAnimalAnim.GetBool ("IsAttack1") == false && supportAnimalAnim.GetBool ("IsAttack2") == false) {
			if (isAttack == false) {
				isAttack = true;
				attackAnimation ();
				Invoke ("isAttackFalse", 1.05f);
			}
		}
	}

	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "Water") {
			// Running spawns a splash at most every 0.01 seconds and walking every 0.2 seconds,
			// sharing one timestamp; each splash appears 0.08 units above the animal's position.
			if (isRun == true && supportAnimalAnim.GetBool ("IsLocomotion") == true && (waterSplashTimeStamp + waterSplashRunInterval < Time.time)) {
				waterSplashTimeStamp = Time.time;
				Vector3 pos = new Vector3(supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate (waterSplashEffect, pos, Quaternion.identity);
			} else if (isRun == false && supportAnimalAnim.GetBool ("IsLocomotion") == true && (waterSplashTimeStamp + waterSplashWalkInterval < Time.time)) {
				waterSplashTimeStamp = Time.time;
				Vector3 pos = new Vector3(supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate (waterSplashEffect, pos, Quaternion.identity);
			}
		}
	}

	//Mood animation setting section
	private void idleAnimation () {
		// Each animation helper clears the other state flags, so only one of idle, locomotion and
		// one attack is set.
		supportAnimalAnim.SetBool ("IsLocomotion", false);
		supportAnimalAnim.SetBool ("IsAttack1", false);
		supportAnimalAnim.SetBool ("IsAttack2", false);
		supportAnimalAnim.SetBool ("IsIdle", true);
	}

	private void locomotionAnimation () {
		supportAnimalAnim.SetBool ("IsIdle", false);
		supportAnimalAnim.SetBool ("IsAttack1", false);
		supportAnimalAnim.SetBool ("IsAttack2", false);
		supportAnimalAnim.SetBool ("IsLocomotion", true);
	}

	private void attackAnimation () {
		supportAnimalAnim.SetBool ("IsLocomotion", false);
		supportAnimalAnim.SetBool ("IsIdle", false);
		if (supportTransform.name.Contains ("Badger1")) {
			// The integer Random.Range excludes its upper bound, so each attack animation has a
			// one-in-two chance.
			if (UnityEngine.Random.Range (0, 2) == 0) {
				supportAnimalAnim.SetBool ("IsAttack2", false);
				supportAnimalAnim.SetBool ("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool ("IsAttack1", false);
				supportAnimalAnim.SetBool ("IsAttack2", true);
			}
		} else if (supportTransform.name.Contains ("Badger2")) {
			if (UnityEngine.Random.Range (0, 2) == 0) {
				supportAnimalAnim.SetBool ("IsAttack2", false);
				supportAnimalAnim.SetBool ("IsAttack1", true);
			} else {
				supportAnimalAnim.SetBool ("IsAttack1", false);
				supportAnimalAnim.SetBool ("IsAttack2", true);
			}
		}
	}
	//For player to set run status //Call From PlayerController.cs
	public void setRun (bool runState) {
		if (runState == false) {
			isRun = false;
		} else {
			isRun = true;
		}
	}
	//For animation event
	public void deliverAttack () {
		// Damage lands only if the target is still within attackRange when the animation event
		// fires.
		if (targetAnimal != null && Vector3.Distance (supportTransform.position, targetAnimal.transform.position) < attackRange) {
			// hitCount climbs from 0 to 3 on the first three hits; the fourth resets it and spawns
			// blood, so blood appears on every fourth hit.
			if (hitCount < 3) {
				hitCount++;
			} else {
				hitCount = 0;
				Instantiate (bloodEffect, targetAnimal.transform.position, Quaternion.identity);
			}

			if (targetAnimal.tag == "Type1Animal" ) {
				if (Type1Controller != null) {
					if (supportTransform.name.Contains ("Badger1")) {
						Type1Controller.getHit (1, 1);
					} else if (supportTransform.name.Contains ("Badger2")) {
						Type1Controller.getHit (1, 2);
					}
				} else if (targetAnimal.GetComponent<MeatSnatchAnimalController>() != null) {
					if (supportTransform.name.Contains ("Badger1")) {
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit (1, 1);
					} else if (supportTransform.name.Contains ("Badger2")) {
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit (1, 2);
					}
				}
			} 

			if (targetAnimal.tag == "Type2Animal") {
				if (supportTransform.name.Contains ("Badger1")) {
					Type2Controller.getHit (1, 1);
				} else if (supportTransform.name.Contains ("Badger2")) {
					Type2Controller.getHit (1, 2);
				}
			}

			if (targetAnimal.tag == "Type3Animal") {
				// Type3 targets get 0 as the second argument whichever animal strikes.
				Type3Controller.getHit (1, 0);
			}
		}
	}
	//Sets attack mode, removes target when attack mode is off
	private void setAttackMode (int attackModeStatus) {
		// Only the target is cleared; the cached controllers keep their last values until the next
		// setAttackTarget.
		if (attackModeStatus == 0) {//not attack mode remove target
			attackMode = false;
			targetAnimal = null;
		} else {//attack mode
			attackMode = true;
		}
	}
	//Sets attack mode and sets target //Call From PlayerController.cs
	public void setAttackTarget (GameObject enemy) {
		//Enemy tag control
		if (enemy != null) {
			targetAnimal = enemy;//set target
			// Example: a target tagged Type1Animal named with Rhino gets attackRange 3, another
			// Type1Animal 2.6, a Type2Animal 2.3 and a Type3Animal 1.5.
			if (targetAnimal.tag == "Type1Animal") {
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController> ();
				if (targetAnimal.name.Contains ("Rhino") || targetAnimal.name.Contains ("Elephant")) {
					attackRange = 3;
				} else {
					attackRange = 2.6f;
				}
			} else if (targetAnimal.tag == "Type2Animal") {
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController> ();
				attackRange = 2.3f;
			} else if (targetAnimal.tag == "Type3Animal") {
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController> ();
				attackRange = 1.5f;
			}
			setAttackMode (1);//set attack mode on
		}
	}
	//Support not attacking
	private void isAttackFalse () {
		// Called by the Invoke in supportAttackTarget; returning to idle lets the next attack
		// start.
		isAttack = false;
		idleAnimation ();
	}
	//Support look at position
	void lookAtPosition (float rotateSpeed) {
		// Only the yaw is kept, so the animal stays upright; at a 0.02 second step and speed 15,
		// each step covers 30% of the remaining turn.
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0f, rot.eulerAngles.y, 0f);
		supportTransform.rotation = Quaternion.Slerp (supportTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}
}
