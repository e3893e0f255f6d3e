/*
 * Drives a prey animal (Hare or Rat, told apart by its name) that only flees: inside
 * detectionRange it runs from the player and steers around obstacles, and between detectionRange
 * and visibleRange it idles. FixedUpdate picks the behaviour from the distance each physics step,
 * and escapePlayer shares moveDirection and isBoundary with runAway. getHit reduces health through
 * HealthManager and, on death, builds the PreyBO respawn record. layDead passes that record to
 * SpawnManager through dissolveBody once the body is eaten or the player moves far away.
 */
using UnityEngine;
using System.Collections.Generic;   

public class Type3NPCAnimalController : MonoBehaviour {
	HealthManager healthManager;
	PreyBO toSpawnObject;
	
	Animator animalAnim;
	CharacterController animalController;
	
	/// <summary>
	/// Snapshot used for the respawn record, refreshed at most every 20 seconds while the player is
	/// inside detectionRange.
	/// </summary>
	Vector3 recordedPosition;
	Quaternion recordedRotation;
	
	GameObject player;
	GameObject animalObject;
	
	RaycastHit hit;
	
	Vector3 moveDirection;
	Vector3 angleDifference;
	Quaternion rot;
	
	BoxCollider eatButtonCollider;
	UIPanel eatButtonPanel;
    UISlider eatProgressBar;
	
	float detectionRange;
	float visibleRange;
	float hitRange;

    float destroyRange;
	
	float moveSpeed;
	float turnSpeed;
	
	float lastRecordedSpeed;
	
	float recordedTransformTime;
	
	/// <summary>
	/// True while the forward ray last hit an obstacle; escapePlayer then moves straight ahead
	/// instead of away from the player.
	/// </summary>
	bool isBoundary;

    public bool isDead;
    public bool isEaten;
    bool isBeingEaten;
	bool expDelivered;
	
	string removeString;
	string killedPrey;
	
	int index;
	
	/// <summary>
	/// Set by playSound and cleared by setSoundState; it keeps the flee sound from repeating every
	/// step.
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
        eatButtonCollider=GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel=GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar=GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();

        recordedPosition=transform.position;
        recordedRotation=transform.rotation;
		
        animalAnim.SetBool("IsIdle",true);
		
		// Flee threshold 10 and wake-up range 40; hitRange 2.7 is the eating distance checked in
		// layDead.
		detectionRange=10f;
		visibleRange=40;
		hitRange=2.7f;
		destroyRange=23;
		
		turnSpeed=1.5f;
		
		recordedTransformTime=Time.time;

        isBoundary=false;
        isDead=false;
		expDelivered=false;
		isEaten=false;
		
		// The animator stays off until the player is inside visibleRange.
		animalAnim.enabled=false;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if(!isDead) {			
            if(Vector3.Distance(player.transform.position,transform.position)<visibleRange) {
        		animalAnim.enabled=true;
				
				if(Vector3.Distance(player.transform.position,transform.position)<detectionRange) {

					// If the recorded animal transform to spawn Object is older than 20 seconds update the recorded transform
                	if(Time.time>recordedTransformTime+20f) {
						recordedPosition=transform.position;
						recordedRotation=transform.rotation;
						recordedTransformTime=Time.time;
					}

                	// Points away from the player, giving the flee direction.
                	moveDirection=transform.position-player.transform.position;

					if(!hasPlayedSound) {
        				playSound (animalObject.name);
					}
					
					escapePlayer();
				}
				
				else {
					if(!animalAnim.GetBool("IsIdle")) {
						idleAnimation();
					}	
				}
			}
			
            else {
				if(!animalAnim.GetBool("IsIdle")) {
					animalAnim.enabled=false;
				}	
            }	
		}
		
		else {
			layDead();
		}
	}
	
	void layDead() {
		if(Vector3.Distance(transform.position,player.transform.position)>destroyRange && !isEaten) {
			dissolveBody();
		}
		
		// Eating completes only when the player is close, the progress has drained, the body is
		// not yet eaten, and bodyBeingEaten has been called.
		if(Vector3.Distance(transform.position,player.transform.position)<hitRange && eatProgressBar.sliderValue<=0 && !isEaten && isBeingEaten) {
			dissolveBody();
			// No exit comes from a destroyed trigger, so the eat button goes here.
			eatButtonCollider.enabled=false;
			eatButtonPanel.alpha=0f;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(other.gameObject.tag=="Player" && isDead && !isEaten) {
			eatButtonCollider.enabled=true;
			eatButtonPanel.alpha=1f;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag=="Player" && isDead) {
			eatButtonCollider.enabled=false;
			eatButtonPanel.alpha=0f;
		}				
	}
	
	void setSoundState() {
		hasPlayedSound=false;
	}
	
	
	void escapePlayer() {
		if(!animalAnim.GetBool("IsRun")) {
			runAnimation();
		}
		
		Vector3 forward=transform.TransformDirection (Vector3.forward);
		
		if(Physics.Raycast(transform.position,forward,out hit,20)) {
			// The yaw difference between this animal's facing and the player's, wrapped to
			// -180..180, picks which way to turn around an obstacle.
			angleDifference=EulerAnglesBetween(player.transform.rotation,transform.rotation);
			// Boundary counts as an obstacle here, alongside Tree, Rock and TreeTrunk. A hit on
			// anything else leaves isBoundary as it was, and only a ray with no hit clears it.
			if(hit.transform!=transform && (hit.collider.gameObject.tag=="Tree" || hit.collider.gameObject.tag=="Rock" || hit.collider.gameObject.tag=="TreeTrunk"|| hit.collider.gameObject.tag=="Boundary")) {
				
				// A positive difference turns at +40 degrees per second and a negative one at -40;
				// a difference of exactly zero does not turn.
				if(angleDifference.y>0)
				{
					transform.Rotate(0,Time.deltaTime*40,0);	
					
				}
				else if (angleDifference.y<0) {
					transform.Rotate(0,Time.deltaTime*-40,0);
				}
            	
				isBoundary=true;
			}
		}
		
		else {
			isBoundary=false;
        }
        
		// Steering away from the player is suspended while the path is blocked, so the obstacle
		// turn is not undone in the same step.
		if(!isBoundary && moveDirection!=Vector3.zero) {			
			runAway();
		}
        
        moveDirection=new Vector3(moveDirection.x,0,moveDirection.z);
		
		// Move applies no gravity, so this keeps an airborne animal falling.
		if(!animalController.isGrounded) {
			animalController.Move(Vector3.down*Time.deltaTime);
		}
		
		// While blocked, the animal moves along its own forward, which the turn above is rotating;
		// otherwise it moves along the flattened flee vector.
		if(isBoundary) {
			// Any name containing "Rat" uses the rat speed; every other name uses the hare speed.
			if(animalObject.name.Contains("Rat")){
				animalController.Move(forward.normalized*Constants.updatedRatSpeed*Time.deltaTime);
			}
			else {
				animalController.Move(forward.normalized*Constants.updatedHareSpeed*Time.deltaTime);
			}
		}
		
		else {
			if(animalObject.name.Contains("Rat")){
				animalController.Move(moveDirection.normalized*Constants.updatedRatSpeed*Time.deltaTime);
			}
			else {
				animalController.Move(moveDirection.normalized*Constants.updatedHareSpeed*Time.deltaTime);
			}
		}

	}
	
	void idleAnimation() {
        animalAnim.SetBool("IsWalk",false);
        animalAnim.SetBool("IsRun",false);
        animalAnim.SetBool("IsIdle",true);
	}
	
	void runAnimation() {
        animalAnim.SetBool("IsIdle",false);
        animalAnim.SetBool("IsWalk",false);
        animalAnim.SetBool("IsRun",true);
	}
	
	void deathAnimation() {
        animalAnim.SetBool("IsIdle",false);
        animalAnim.SetBool("IsWalk",false);
		animalAnim.SetBool("IsRun",false);
		
        animalAnim.SetBool("IsDeath",true);
	}
	
	void death() {
		if(!isDead) {
		// Rewards and the quest update sit inside the isDead check so they are granted once; the
		// lines after the check run on each call.
		EventHandler eventHandlerScript=GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
		eventHandlerScript.SetExtraScore("+"+Constants.type3KillCoins.ToString()+"$");

		UserPrefs.totalCoins+=Constants.type3KillCoins;

		
			QuestManager questManager=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
			questManager.updateQuest(gameObject.name);
		}
		
		isDead=true;
        GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(transform);
        deathAnimation();
	}
	
	public void bodyBeingEaten() {
		if(!isEaten) {
			isBeingEaten=true;
			// Each call feeds 0.2 hunger and marks the body for layDead.
			GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.2f);
		}
	}
	
	void dissolveBody() {
		// isEaten guards the payout, so only one of layDead's two paths pays.
		if(!isEaten) {
			EventHandler eventHandlerScript=GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
			eventHandlerScript.SetExtraScore("+"+Constants.type3EatCoins.ToString()+"$");

			UserPrefs.totalCoins+=Constants.type3EatCoins;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.type3EatXP);
			eventHandlerScript.SetExtraXP("+"+Constants.type3EatXP.ToString()+"XP");
						
			isEaten=true;

			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(gameObject);
		}
	}
	
    public void getHit(int attackFrom,int supportChildID) {
		if(attackFrom==0) {
        	GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(gameObject,attackFrom,supportChildID);
		}
		else if(attackFrom==1) {
        	GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(gameObject,attackFrom,supportChildID);
		}
		
        // Below 2 percent health the animal dies, and the respawn record is built from the
        // recorded transform.
        if(GetComponentInChildren<UISlider>().sliderValue<1f/50f) {
			death();
			
			toSpawnObject=new PreyBO();
			toSpawnObject.animalPosition=recordedPosition;
			toSpawnObject.animalRotation=recordedRotation;
			
			index =animalObject.name.IndexOf (removeString);
			// Strips "(Clone)" before the species match.
			killedPrey = (index < 0)? animalObject.name : animalObject.name.Remove(index, removeString.Length);
			
			// Each branch sets the spawn ID and awards XP once through expDelivered.
			if(killedPrey.Equals("Hare") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=10;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.hareExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.hareExp+"XP");
				
			}
			else if(killedPrey.Equals("Rat") && !expDelivered) {
				expDelivered=true;
				toSpawnObject.animalID=11;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.ratExp);
				
				GameObject eventHandlerObj=GameObject.FindGameObjectWithTag("Attack");
				EventHandler eventHandlerScript=eventHandlerObj.GetComponent<EventHandler>();
				eventHandlerScript.SetExtraXP("+"+Constants.ratExp+"XP");
				
			}
		}
	}
	

	void runAway() {
        rot=Quaternion.LookRotation(moveDirection);
        rot=Quaternion.Euler(0,rot.eulerAngles.y,0);	
		
		transform.rotation=Quaternion.Slerp(transform.rotation, rot, Time.deltaTime*turnSpeed);
	}
	
	/// <summary>
	/// Per-axis difference of Euler angles, wrapped into -180..180. Example: to.y 10 and from.y 350
	/// give -340, which becomes 20. One correction per axis is enough because each Euler angle lies
	/// in 0..360.
	/// </summary>
	Vector3  EulerAnglesBetween(Quaternion from, Quaternion to)
     {
         Vector3 result = to.eulerAngles - from.eulerAngles;
         if(result.x > 180)
             result.x -= 360;
         else if (result.x < -180)
             result.x += 360;
         if(result.y > 180)
             result.y -= 360;
         else if (result.y < -180)
             result.y += 360;
         if(result.z > 180)
             result.z -= 360;
         else if (result.z < -180)
             result.z += 360;
         return result;
     }
	

	
	
	void playSound(string gameObjectName) {
		// Set before the name lookup, so an unmatched name also counts as played.
		hasPlayedSound=true;
		var removeString = "(Clone)";
		int index =gameObjectName.IndexOf(removeString);
        string s = (index < 0)? gameObjectName : gameObjectName.Remove(index, removeString.Length);
		// Names other than Rat and Hare play no sound.
		switch (s) {
			case "Rat":
				SingeltonBase<SoundManager>.Instance.PlayPreySound(9);
				break;
			case "Hare":
				SingeltonBase<SoundManager>.Instance.PlayPreySound(10);
				break;
		}

	}
	
	
}
