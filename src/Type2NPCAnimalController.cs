/*
 * Drives an animal (Fox, Anaconda, WildCat, Wolf or Deer, picked by a substring of the object's
 * name) that wakes when the player comes within visibleRange. It chases and attacks inside
 * detectionRange, flees while Constants.isEscapeSpray is set, and otherwise walks and idles on an
 * Invoke-driven timer. FixedUpdate picks one behaviour per physics step from the distance to the
 * player, and the helpers share moveDirection, rot and the animator bool flags. getHit takes
 * damage and, on low health, calls death and builds the PreyBO respawn record. layDead then waits
 * for the body to be eaten or left far behind before dissolveBody pays rewards and hands the
 * record to SpawnManager.
 */
using UnityEngine;
using System.Collections.Generic;   

public class Type2NPCAnimalController : MonoBehaviour {
	
	HealthManager healthManager;
	PreyBO toSpawnObject;
	
	Animator animalAnim;
	CharacterController animalController;
	
	GameObject player;
	GameObject animalObject;
	/// <summary>
	/// Last transform snapshot, refreshed at most every 20 seconds while the player is in view and
	/// copied into the PreyBO when the animal dies.
	/// </summary>
	Vector3 recordedPosition;
	Quaternion recordedRotation;
	
	RaycastHit hit;
	UISlider healthBar;
	
	BoxCollider eatButtonCollider;
	UIPanel eatButtonPanel;
	UISlider eatProgressBar;
	
	Vector3 moveDirection;
	Vector3 angleDifference;
	Vector3 forward;
	Quaternion rot;

	/// <summary>
	/// Bite countdown used by deliverAttackType2: the player's getHit fires once it has reached
	/// zero, and then it resets to 3.
	/// </summary>
	int attackCount;
	
	float visibleRange;
	float detectionRange;
    float attackRange;
    float destroyRange;
	
	float moveSpeed;
	float casualWalkSpeed;
	
	float runTurnSpeed;
	float attackTurnSpeed;
	float runAwayTranslateSpeed;
	float runAwayTurnSpeed;
	float chaseSpeed;
	
	float recordedTransformTime;
	float snakePivotRotate;
	
	float lastRecordedSpeed;
	float animalBaseAttack;
	
	bool isBoundary;
	/// <summary>
	/// Set by stopToIdle and cleared by idleToWalk; while it is true, FixedUpdate skips casualWalk.
	/// </summary>
	bool isStop;
	/// <summary>
	/// Guards casualWalk so only one stopToIdle Invoke is pending at a time; stopToIdle clears it
	/// so the next walk schedules again.
	/// </summary>
	bool noInvoke;
	public bool isDead;
	public bool isEaten;
	bool isBeingEaten;
	bool isAttack;
	/// <summary>
	/// Makes the per-species XP award in getHit happen at most once.
	/// </summary>
	bool expDelivered;
	
	string removeString;
	string killedPrey;
	
	int index;
	
	/// <summary>
	/// Cleared whenever the player leaves visibleRange, so the species sound plays once each time
	/// the player comes into view.
	/// </summary>
	bool hasPlayedSound;
	
	
	// Use this for initialization
	void Start () {
		healthManager=GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
		animalObject=gameObject;
		
		removeString="(Clone)";
		animalAnim=GetComponent<Animator>();
		animalController=GetComponent<CharacterController>();
		
		player=GameObject.FindGameObjectWithTag("Player");
        healthBar=GetComponentInChildren<UISlider>();
        eatButtonCollider=GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel=GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar=GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
		
        recordedPosition=transform.position;
        recordedRotation=transform.rotation;
		
        animalAnim.SetBool("IsIdle",true);
		
		// Shared defaults; the species branches below override the speeds, and Wolf also shrinks
		// attackRange to 2.
		chaseSpeed=3.5f;
		visibleRange=60;
		detectionRange=8;
		attackRange=2.7f;
		destroyRange=23;
		
		// Contains is used instead of equality so instanced names such as "Fox(Clone)" still
		// match; a name matching none of the branches keeps zero speeds.
		if(animalObject.name.Contains("Fox")) {
			runAwayTranslateSpeed=2;
			moveSpeed=9/10f;
			casualWalkSpeed=8/10f;
		}
		
		else if(animalObject.name.Contains("Anaconda")) {
			runAwayTranslateSpeed=1.8f;
			moveSpeed=5/10f;
			casualWalkSpeed=3/10f;
			// Added to the look yaw in lookAtPlayer because the snake travels along its local left
			// axis instead of forward.
			snakePivotRotate=90;
		}
		
		else if(animalObject.name.Contains("WildCat")) {
			runAwayTranslateSpeed=2.2f;
			moveSpeed=7/10f;
			casualWalkSpeed=55/100f;
		}
		
		else if(animalObject.name.Contains("Wolf")) {
			runAwayTranslateSpeed=2;
			moveSpeed=85/100f;
			casualWalkSpeed=8/10f;
			attackRange=2f;
		}
		
		else if(animalObject.name.Contains("Deer")) {
			runAwayTranslateSpeed=1.8f;
			moveSpeed=65/100f;
			casualWalkSpeed=50/100f;
		}
		
		animalBaseAttack=10;
		runTurnSpeed=3;
		attackTurnSpeed=1;
		runAwayTurnSpeed=2.5f;
		
		recordedTransformTime=Time.time;
		
		isBoundary=false;
        noInvoke=false;
		isStop=false;
		isDead=false;
		isAttack=false;
		expDelivered=false;
		isEaten=false;
		attackCount=3;
		
		// The animator stays off until FixedUpdate sees the player inside visibleRange.
		animalAnim.enabled=false;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if(!isDead) {
			
			// Regenerates health on every physics step of a live animal while the health slider is
			// below full.
			if(healthBar.sliderValue<1) {
				healthManager.regenerateHealth(animalObject,1);
			}
			// Escape takes priority over chase and attack, but only inside detectionRange; farther
			// away the normal visibility logic runs even with the spray active.
			if(Constants.isEscapeSpray && (Vector3.Distance(player.transform.position,transform.position)<detectionRange)) {
				animalAnim.enabled=true;
				escapePlayer();
			}
            else if(Vector3.Distance(player.transform.position,transform.position)<visibleRange) {
                animalAnim.enabled=true;

                if(Time.time>recordedTransformTime+20f) {
					recordedPosition=transform.position;
					recordedRotation=transform.rotation;
					recordedTransformTime=Time.time;
				}

                // Points from the animal to the player; lookAtPlayer turns toward it.
                moveDirection=player.transform.position-transform.position; 
				
				if(!hasPlayedSound) {            
    				playSound (animalObject.name);
					hasPlayedSound=true;
				}
				
				// Nested ranges: below attackRange (2.7, or 2 for Wolf) the animal attacks, up to
				// detectionRange 8 it chases, and up to visibleRange 60 it walks casually.
				if(Vector3.Distance(player.transform.position,transform.position)<detectionRange) {
					if(Vector3.Distance(player.transform.position,transform.position)<attackRange) {
						attackPlayer();
					}
					else {
						chasePlayer();
					}
				}
				else {
					if(!isStop) {
						casualWalk();	
					}
				}
            }
			
            else {
				// Switches to idle only once, then turns the animator off so the pose holds until
				// the player returns.
				if(!animalAnim.GetBool("IsIdle")) {
					idleAnimation();
					animalAnim.enabled=false;
				}
				
				hasPlayedSound=false;
            }
        }
		
		else {
			layDead();
		}
    }
	
	void layDead() {
		// An uneaten body is dissolved as soon as the player is more than destroyRange (23) away,
		// which still grants the eat rewards and queues the respawn.
		if(Vector3.Distance(transform.position,player.transform.position)>destroyRange && !isEaten) {
			dissolveBody();
		}
		
		// All four conditions must hold: the player is close, eat progress has drained to zero,
		// the body is not yet eaten, and bodyBeingEaten has been called at least once. death sets
		// the progress bar back to 1 so each new body starts full.
		if(Vector3.Distance(transform.position,player.transform.position)<attackRange && eatProgressBar.sliderValue<=0 && !isEaten && isBeingEaten) {
			dissolveBody();
			// No exit comes from a destroyed trigger, so the eat button goes here.
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha=0f;
		}
	}

    void OnTriggerStay(Collider other) {
        // Shows the eat button on every step the player stays in this trigger while the body is
        // dead and uneaten.
        if (other.gameObject.tag == "Player" && isDead && !isEaten) {
            eatButtonCollider.enabled = true;
            eatButtonPanel.alpha=1f;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Player" && isDead) {
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha=0f;
        }        
    }
	
    void attackPlayer() {
        lookAtPlayer(attackTurnSpeed);
		
		// Starts the attack animation only when the IsAttack parameter is not already set and
		// isAttack is false, so it is not reissued every step.
		if(!animalAnim.GetBool("IsAttack") && !isAttack) {
        	attackAnimation();
		}		
	}
	
    void chasePlayer() {
        lookAtPlayer(runTurnSpeed);
		
        if(!animalAnim.GetBool("IsLocomotion")) {
            locomotionAnimation();
        }

		// CharacterController.Move applies no gravity, so a small downward move keeps an airborne
		// animal falling back to the ground.
		if(!animalController.isGrounded) {
			animalController.Move(Vector3.down*Time.deltaTime);
		}

        // Example: at 4.65 units speedCalculation gives 0.9 - 0.5 = 0.4, which drives the blend
        // and moves the animal 0.4 * 3.5 = 1.4 units per second.
        animalAnim.SetFloat("Speed",speedCalculation());
		
		// The snake moves along its local left axis to match the 90 degree pivot offset used in
		// lookAtPlayer.
		if(animalObject.name.Contains("Anaconda")) {
        	animalController.Move(transform.TransformDirection(Vector3.left)*speedCalculation()*chaseSpeed*Time.deltaTime);
		}
		
		else {
			animalController.Move(transform.TransformDirection(Vector3.forward)*speedCalculation()*chaseSpeed*Time.deltaTime);
		}
		
		lastRecordedSpeed=chaseSpeed;
	}
	
	void escapePlayer() {
		// Reverses the vector so it points away from the player, then flattens it so the animal
		// turns only in yaw.
		moveDirection=transform.position-player.transform.position;
		moveDirection=new Vector3(moveDirection.x,0,moveDirection.z);
		
		// runAway's LookRotation needs a nonzero vector, so turning is skipped when the animal
		// stands exactly at the player's position.
		if(moveDirection!=Vector3.zero) {
			runAway();
		}
		
		if(!animalController.isGrounded) {
			animalController.Move(Vector3.down*Time.deltaTime);
		}
		
		if(!animalAnim.GetBool("IsLocomotion")) {
            locomotionAnimation();
        }
		
		// Maps the flee speed from 0..0.7 onto 0..1 without clamping; a speed of 2 gives about
		// 2.86.
		animalAnim.SetFloat("Speed",scale(0,0.7f,0,1,runAwayTranslateSpeed));
		animalController.Move(moveDirection.normalized*runAwayTranslateSpeed*Time.deltaTime);
		
		lastRecordedSpeed=runAwayTranslateSpeed;
	}
	
	void casualWalk() {
		if(!animalAnim.GetBool("IsLocomotion")) {
            locomotionAnimation();
        }

        // Speed 0 selects the slow end of the locomotion blend while walking casually.
        animalAnim.SetFloat("Speed",0);
		
		if(animalObject.name.Contains("Anaconda")) {
			forward=transform.TransformDirection (Vector3.left);
		}
		
		else {
        	forward=transform.TransformDirection (Vector3.forward);
		}
		
        // Casts 20 units ahead; a Tree, Rock or TreeTrunk in the way turns the animal 40 degrees
        // per second until the ray clears.
        if(Physics.Raycast(transform.position,forward,out hit,20f)) {
			if(hit.transform!=transform && (hit.collider.gameObject.tag=="Tree" || hit.collider.gameObject.tag=="Rock" || hit.collider.gameObject.tag=="TreeTrunk")) {  
            	transform.Rotate(0,Time.deltaTime*40,0);  
				isBoundary=true;
			}
			
            else {
				isBoundary=false;
            }
		}
		
		moveDirection=new Vector3(moveDirection.x,0,moveDirection.z);

        if(!animalController.isGrounded) {
			animalController.Move(Vector3.down*Time.deltaTime);
		}
		
		// Near an obstacle, Move takes a time-scaled step. Otherwise SimpleMove takes a per-second
		// speed and adds gravity, and the 1 degree per second turn makes walking on open ground
		// curve gently.
		if(isBoundary) {
			animalController.Move(forward.normalized*casualWalkSpeed*Time.deltaTime);
		}
		
		else {
			animalController.SimpleMove(forward*casualWalkSpeed);	
			transform.Rotate(0,1*Time.deltaTime,0);	
		}
		
		// Starts the walk and idle cycle: 4 seconds of walking, then stopToIdle.
		if(!noInvoke) {
			Invoke ("stopToIdle",4);
			noInvoke=true;
		}
	}

    void idleAnimation() {
        animalAnim.SetBool("IsLocomotion",false);
        animalAnim.SetBool("IsAttack",false);
        
		animalAnim.SetBool("IsIdle",true);
    }

    void locomotionAnimation() {
        animalAnim.SetBool("IsIdle",false);
        animalAnim.SetBool("IsAttack",false);

        animalAnim.SetBool("IsLocomotion",true);
    }

    void attackAnimation() {
        animalAnim.SetBool("IsLocomotion",false);
        animalAnim.SetBool("IsIdle",false);

        animalAnim.SetBool("IsAttack",true);
    }
	
	void deathAnimation() {
        animalAnim.SetBool("IsLocomotion",false);
        animalAnim.SetBool("IsIdle",false);
		animalAnim.SetBool("IsAttack",false);
		
        animalAnim.SetBool("IsDeath",true);
    }
	
	void death() {
		if(!isDead) {
			// Rewards and quest progress sit behind isDead, so repeated lethal hits pay only once.
			EventHandler eventHandlerScript=GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
			eventHandlerScript.SetExtraScore("+"+Constants.type2KillCoins.ToString()+"$");
			UserPrefs.totalCoins+=Constants.type2KillCoins;
										
			isDead=true;
			deathAnimation();
	        GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(transform);
			// Refills the shared eat progress bar so eating this body starts from full.
			GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>().sliderValue=1f;
	        QuestManager questManager=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
	        questManager.updateQuest(animalObject.name);
		}
	}
	
	public void bodyBeingEaten() {
		if(!isEaten) {
			isBeingEaten=true;
			// Each call feeds 0.5 hunger and marks the body so layDead can finish it once the
			// progress bar empties.
			GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.5f);
		}
	}
	
	void dissolveBody() {
		// isEaten guards the payout, so the distance path and the eat path in layDead cannot both
		// pay.
		if(!isEaten) {
			GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
			EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
			eventHandlerScript.SetExtraScore("+"+Constants.type2EatCoins.ToString()+"$");

			UserPrefs.totalCoins+=Constants.type2EatCoins;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.type2EatXP);
			eventHandlerScript.SetExtraXP("+"+Constants.type2EatXP.ToString()+"XP");
						
			isEaten=true;

			// toSpawnObject is filled in getHit when health drops low, carrying the recorded
			// transform and species ID to SpawnManager.
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(animalObject);
		}
	}
	
	void stopToIdle() {
		isStop=true;
		noInvoke=false;
		idleAnimation();
		// Random.Range with int arguments excludes the upper bound, so the idle pause lasts 5 to 8
		// seconds before walking resumes.
		Invoke ("idleToWalk",5+UnityEngine.Random.Range(0,4));
	}
	
	void idleToWalk() {
		locomotionAnimation();
		animalAnim.SetFloat("Speed",0);
		isStop=false;
	}

    void lookAtPlayer(float rotateSpeed) {
        rot=Quaternion.LookRotation(moveDirection);
        
		if(animalObject.name.Contains("Anaconda")) {
			// Only yaw is kept; the snake gets +90 degrees so that its left side, its direction of
			// travel, faces the player.
			rot=Quaternion.Euler(0,rot.eulerAngles.y+snakePivotRotate,0);
		}
		
		else {
			rot=Quaternion.Euler(0,rot.eulerAngles.y,0);	
		}
		
		// Slerp by deltaTime times speed turns part of the way each step, so a higher speed (3
		// when chasing, 1 when attacking) faces the player faster.
		transform.rotation=Quaternion.Slerp(transform.rotation, rot, Time.deltaTime*rotateSpeed);
    }
	
	void runAway() {
        rot=Quaternion.LookRotation(moveDirection);
        rot=Quaternion.Euler(0,rot.eulerAngles.y,0);	
		
		transform.rotation=Quaternion.Slerp(transform.rotation, rot, Time.deltaTime*runAwayTurnSpeed);
	}
	
	public void deliverAttackType2() {
		// Damage is dealt only within 3 units. It is the base attack of 10, plus an upgrade per
		// saved experience level, plus a bonus per quest iteration.
		if(Vector3.Distance(player.transform.position,transform.position)<3f) {
			GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease((animalBaseAttack+Constants.animalAttackUpgradeFactor*PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"))+UserPrefs.questIterations*Constants.questIterationDamageFactor);
			player.GetComponent<PlayerController>().hitTime=Time.time;
			
			// With attackCount starting at 3, hits one to three only count down, and the fourth
			// calls the player's getHit and restarts the count.
			if(attackCount>0) {
				attackCount--;
			}
			else {
				attackCount=3;
				player.GetComponent<PlayerController>().getHit();
			}
		}
	}

	public void getHit(int attackFrom,int supportChildID) {
		// Both branches make the same call; any other attackFrom skips the damage but still runs
		// the health check below.
		if(attackFrom==0) {
        	GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject,attackFrom,supportChildID);
		}
		else if(attackFrom==1) {
        	GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject,attackFrom,supportChildID);
		}
		
        // Health below 2 percent counts as dead.
        if(GetComponentInChildren<UISlider>().sliderValue<1f/50f) {
			death();
			
			toSpawnObject=new PreyBO();
			toSpawnObject.animalPosition=recordedPosition;
			toSpawnObject.animalRotation=recordedRotation;
			
			index =animalObject.name.IndexOf (removeString);
			// Strips "(Clone)" so that "Wolf(Clone)" compares equal to "Wolf"; a name without the
			// suffix is used unchanged.
			killedPrey = (index < 0)? animalObject.name : animalObject.name.Remove(index, removeString.Length);

			// Each species branch stores its spawn ID and awards its XP once, guarded by
			// expDelivered; an unmatched name leaves animalID at its default.
			if(killedPrey.Equals("Fox") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=5;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.foxExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.foxExp+"XP");
				
			}
			else if(killedPrey.Equals("Anaconda") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=6;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.snakeExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.snakeExp+"XP");
				
			}
			else if(killedPrey.Equals("Deer") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=7;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.deerExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.deerExp+"XP");
				
			}
			else if(killedPrey.Equals("WildCat") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=8;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.wildCatExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.wildCatExp+"XP");
				
			}
			else if(killedPrey.Equals("Wolf") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=9;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.wolfExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.wolfExp+"XP");
				
			}
		}		
	}
	
	/// <summary>
	/// Linear remap: the position of OldValue within [OldMin, OldMax] is carried over to [NewMin,
	/// NewMax], and values outside the old range are extrapolated, not clamped.
	/// </summary>
	float scale (float OldMin ,float OldMax ,float NewMin, float NewMax ,float OldValue) {

		float oldRange=OldMax-OldMin;
		float NewRange=NewMax-NewMin;
		float NewValue=((OldValue-OldMin)*NewRange/oldRange)+NewMin;

		return (NewValue);
	}
	
	/// <summary>
	/// Example: at 8 units, 0.9 - 0.86 = 0.04 falls below 0.1 and becomes 0.2; at 4.65 units the
	/// result is 0.4; at 9.3 units or more it is 0.1.
	/// </summary>
	float speedCalculation() {
		float speed;
		
		if(Vector3.Distance(player.transform.position,transform.position)/9.3f<1f) {
			speed=(0.9f-(Vector3.Distance(player.transform.position,transform.position)/9.3f));
			if(speed<0.1f) {
				speed=0.2f;
			}
		}
		else {
			speed=0.1f;
		}
		
		return speed;
	}
	
	void playSound(string gameObjectName) {
		var removeString = "(Clone)";
		int index =gameObjectName.IndexOf(removeString);
        string s = (index < 0)? gameObjectName : gameObjectName.Remove(index, removeString.Length);
		
		
		// Names not listed here play no sound.
		switch (s) {
			case "Wolf":
				SingeltonBase<SoundManager>.Instance.PlayPreySound(4);
				break;
			case "Fox":
            	SingeltonBase<SoundManager>.Instance.PlayPreySound(5);
				break;
			case "Deer":
            	SingeltonBase<SoundManager>.Instance.PlayPreySound(6);
				break;
			case "Anaconda":
            	SingeltonBase<SoundManager>.Instance.PlayPreySound(7);
				break;
			case "WildCat":
            	SingeltonBase<SoundManager>.Instance.PlayPreySound(8);
				break;
			
		}
	}
	
	void instantiateVenomEffect() {
		// Only the Anaconda spawns the venom effect, placed at its SpitPos child; the instance is
		// destroyed after 0.6 seconds.
		if(gameObject.name.Contains("Anaconda")) {
			Transform spitPos=gameObject.transform.FindChild("SpitPos");
			GameObject venomEffect=(GameObject)Instantiate(Resources.Load("VenomEffect"),spitPos.position,spitPos.rotation);
			Destroy(venomEffect,0.6f);
		}
	}	
}
