/*
 * Drives one wild animal from FixedUpdate, choosing each physics step between fleeing, chasing,
 * attacking, wandering or idling by its distance to the object tagged Player, and handles its
 * death, rewards and carcass removal. Start caches scene objects and sets per-species speeds by
 * matching the object's name; FixedUpdate then reads the shared flags and calls the movement
 * helpers, which steer through the CharacterController and set Animator bools. The public getHit,
 * deliverAttackType1 and bodyBeingEaten are the entry points from other objects: getHit leads to
 * death and a respawn record, and layDead later calls dissolveBody to pay eating rewards and
 * remove the body.
 */
using UnityEngine;
using System;

public class Type1NPCAnimalController : MonoBehaviour
{
    private HealthManager healthManager;
    /// <summary>
    /// Respawn record built in getHit at death from the recorded transform and an animal ID, then
    /// handed to SpawnManager in dissolveBody; it stays null until getHit builds it.
    /// </summary>
    private PreyBO toSpawnObject;

    private Animator animalAnim;
    private CharacterController animalController;

    private GameObject player;
    private GameObject animalObject;
    /// <summary>
    /// Position and rotation saved at Start and refreshed at most every 20 seconds while the player
    /// is in view; getHit copies them into the respawn record.
    /// </summary>
    private Vector3 recordedPosition;
    private Quaternion recordedRotation;

    private RaycastHit hit;

    private UISlider healthBar;
    private BoxCollider eatButtonCollider;
    private UIPanel eatButtonPanel;
    private UISlider eatProgressBar;

    private Vector3 moveDirection;
    private Vector3 angleDifference;
    private Quaternion rot;

    /// <summary>
    /// Escapes left before a low-health hit kills: starting at 1, the first two low-health hits
    /// make the animal flee (1 to 0, then 0 to -1), and only the third, with fightRound below zero,
    /// calls death.
    /// </summary>
    private int fightRound;
    /// <summary>
    /// In-range attacks left before the next one also calls PlayerController.getHit; see
    /// deliverAttackType1.
    /// </summary>
    private int attackCount;

    /// <summary>
    /// Distances to the player in world units, set in Start: within 60 the animal is animated and
    /// acts, within 12 it chases or flees, within 2.7 it attacks, and a corpse beyond 23 is
    /// removed.
    /// </summary>
    private float visibleRange;
    private float detectionRange;
    private float attackRange;
    private float destroyRange;

    private float moveSpeed;
    private float casualWalkSpeed;
    private float runTurnSpeed;
    private float attackTurnSpeed;
    private float runAwayTurnSpeed;
    private float runAwayTranslateSpeed;
    private float chaseSpeed;

    /// <summary>
    /// Time.time of the last refresh of recordedPosition and recordedRotation.
    /// </summary>
    private float recordedTransformTime;
    private float lastRecordedSpeed;

    private float animalBaseAttack;
    private float rhinoBaseAttack;
    private float elephantBaseAttack;

    private bool isBoundary;
    private bool isStop;
    private bool noInvoke;
    public bool isDead;
    public bool isEaten;
    /// <summary>
    /// Set once the player starts eating the carcass; layDead requires it before finishing the
    /// meal.
    /// </summary>
    private bool isBeingEaten;
    /// <summary>
    /// Set by getHit on a low-health hit; while true the animal flees inside detectionRange until
    /// healthRegenerate refills the bar and clears it.
    /// </summary>
    private bool isEscape;
    private bool isAttack;
    /// <summary>
    /// While true, health refills every step and getHit ignores all hits.
    /// </summary>
    private bool isRegenerate;
    /// <summary>
    /// Keeps the kill experience from being granted more than once.
    /// </summary>
    private bool expDelivered;

    private string removeString;
    private string killedPrey;

    private int index;

    /// <summary>
    /// Lets the species sound play once per entry into visibleRange.
    /// </summary>
    private bool hasPlayedSound;

    // Use this for initialization
    void Start()
    {

        // All scene lookups happen once here, so the Manager, Player, EatButton, EatButtonPanel
        // and EatProgressBar objects must exist when Start runs, or the chained GetComponent calls
        // throw.
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();

        animalObject = gameObject;

        removeString = "(Clone)";

        animalAnim = GetComponent<Animator>();
        animalController = GetComponent<CharacterController>();

        player = GameObject.FindGameObjectWithTag("Player");
        // The first UISlider under the animal is its own health bar, whose sliderValue is read as
        // remaining health from 0 to 1.
        healthBar = GetComponentInChildren<UISlider>();

        eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();

        recordedPosition = transform.position;
        recordedRotation = transform.rotation;
        animalAnim.SetBool("IsIdle", true);

        chaseSpeed = 4f;

        visibleRange = 60f;
        detectionRange = 12f;
        attackRange = 2.7f;
        destroyRange = 23f;

        // Species come from substrings of the object name; the Lion test excludes Lioness because
        // "Lioness" also contains "Lion". A name matching none of the seven leaves the three
        // speeds at 0.
        if (animalObject.name.Contains("Lion") && !animalObject.name.Contains("Lioness"))
        {
            runAwayTranslateSpeed = 2.8f;
            moveSpeed = 0.75f;
            casualWalkSpeed = 0.65f;
        }
        else if (animalObject.name.Contains("Lioness"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 0.7f;
            casualWalkSpeed = 0.6f;
        }
        else if (animalObject.name.Contains("Bear"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Zebra"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 0.75f;
            casualWalkSpeed = 0.6f;
        }
        else if (animalObject.name.Contains("Buffalo"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Rhino"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }
        else if (animalObject.name.Contains("Elephant"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.5f;
        }


        recordedTransformTime = Time.time;

        animalBaseAttack = 20f;

        rhinoBaseAttack = 29f;

        elephantBaseAttack = 27f;

        runTurnSpeed = 1.75f;
        attackTurnSpeed = 1.25f;
        runAwayTurnSpeed = 2.5f;

        isBoundary = false;
        isStop = false;
        noInvoke = false;

        isDead = false;
        isAttack = false;
        isRegenerate = false;
        isEaten = false;

        fightRound = 1;
        attackCount = 2;

        // The Animator stays off until the player first comes within visibleRange, so distant
        // animals are not animated.
        animalAnim.enabled = false;

    }

    /// <summary>
    /// Per-step decision; a dead animal only runs layDead.
    /// </summary>
    void FixedUpdate()
    {
        if (!isDead)
        {

            // The escape spray overrides everything inside detectionRange: the animal flees and
            // neither regenerates, chases nor attacks.
            if (Constants.isEscapeSpray && Vector3.Distance(player.transform.position, transform.position) < detectionRange)
            {
                animalAnim.enabled = true;
                escapePlayer();
            }
            else
            {
                // Runs on every live step outside the spray case, so a healing animal keeps
                // healing even after the player leaves view.
                healthRegenerate();   

                if (Vector3.Distance(player.transform.position, transform.position) < visibleRange)
                {
                    animalAnim.enabled = true;

                    // Refreshes the respawn point every 20 seconds, so the respawn record holds a
                    // place the animal reached while the player was in view.
                    if (Time.time > recordedTransformTime + 20f)
                    {
                        recordedPosition = transform.position;
                        recordedRotation = transform.rotation;
                        recordedTransformTime = Time.time;
                    }

                    // Vector toward the player, used by lookAtPlayer in the chase and attack
                    // branches; escapePlayer replaces it with the opposite direction.
                    moveDirection = (player.transform.position - transform.position);

                    if (!hasPlayedSound)
                    {
                        playSound(animalObject.name);
                        hasPlayedSound = true;
                    }

                    // Inside detectionRange a fleeing animal keeps fleeing; otherwise it attacks
                    // within attackRange and chases between 2.7 and 12 units. Example: at 8 units
                    // with isEscape false, chasePlayer runs.
                    if (Vector3.Distance(player.transform.position, transform.position) < detectionRange)
                    {
                        if (!isEscape)
                        {
                            if (Vector3.Distance(player.transform.position, transform.position) < attackRange)
                            {
                                attackPlayer();
                            }
                            else
                            {
                                chasePlayer();
                            }                  
                        }
                        else
                        {
                            // Starting regeneration here means getHit ignores hits while the
                            // animal flees near the player.
                            isRegenerate = true;
                            escapePlayer();
                        }
                    }
                    else
                    {
                        // Between 12 and 60 units the animal wanders unless stopToIdle has paused
                        // it.
                        if (!isStop)
                        {        
                            casualWalk();               
                        }
                    }
                }
                else
                {
                    // Leaving view rearms the sound and, once, switches to idle and turns the
                    // Animator off.
                    hasPlayedSound = false;
                    if (!animalAnim.GetBool("IsIdle"))
                    {
                        idleAnimation();
                        animalAnim.enabled = false;
                    }
                }
            }
        }
        else
        {           
            layDead();
        }
    }

    /// <summary>
    /// Removes the corpse in one of two ways: the player moves more than destroyRange away, or the
    /// player stands within attackRange after starting to eat and the eat progress bar has reached
    /// zero. Both go through dissolveBody, which pays the eating reward in either case.
    /// </summary>
    private void layDead()
    {
        if (Vector3.Distance(transform.position, player.transform.position) > destroyRange && !isEaten)
        {
            dissolveBody();
        }
        if (Vector3.Distance(transform.position, player.transform.position) < attackRange && (eatProgressBar.sliderValue <= 0) && !isEaten && isBeingEaten)
        {
            dissolveBody();
            // No exit comes from a destroyed trigger, so the eat button goes here.
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0f;
        }

    }

    /// <summary>
    /// Shows and enables the eat button on every physics step the player stays inside this animal's
    /// trigger, only while it is a carcass not yet eaten.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player" && isDead && !isEaten)
        {
            eatButtonCollider.enabled = true;
            eatButtonPanel.alpha = 1f;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // The isDead check keeps a live animal's trigger from hiding the button.
        if (other.gameObject.tag == "Player" && isDead)
        {
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0f;
        }
    }

    /// <summary>
    /// Calls HealthManager.regenerateHealth every step until the health bar reads full, then ends
    /// both regeneration and the escape, returning the animal to chasing and attacking.
    /// </summary>
    private void healthRegenerate()
    {
        if (isRegenerate)
        {
            if (healthBar.sliderValue < 1)
            {
                healthManager.regenerateHealth(animalObject, 0);
            }
            else
            {
                isRegenerate = false;
                isEscape = false;
            }
        }
    }

    /// <summary>
    /// Turns toward the player more slowly than when chasing and switches to the attack animation
    /// only when not already in it, so the state is not reset every step.
    /// </summary>
    private void attackPlayer()
    {
        lookAtPlayer(attackTurnSpeed);

        if (!animalAnim.GetBool("IsAttack"))
        {
            attackAnimation();
        }
    }

    /// <summary>
    /// Moves forward along the animal's own facing rather than straight at the player, so it curves
    /// in as lookAtPlayer turns it. Speed is speedCalculation times chaseSpeed 4: at 4.65 units
    /// away that is 0.4 × 4 = 1.6 units per second.
    /// </summary>
    private void chasePlayer()
    {
        lookAtPlayer(runTurnSpeed);
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        // Adds a small downward move while airborne, since CharacterController.Move applies no
        // gravity itself.
        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        animalAnim.SetFloat("Speed", speedCalculation());
        animalController.Move(transform.TransformDirection(Vector3.forward) * speedCalculation() * chaseSpeed * Time.deltaTime);

        lastRecordedSpeed = chaseSpeed;
    }

    /// <summary>
    /// Flees straight away from the player on the horizontal plane at runAwayTranslateSpeed, while
    /// runAway eases the facing toward that direction.
    /// </summary>
    private void escapePlayer()
    {
        moveDirection = (transform.position - player.transform.position);
        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);

        // A zero vector, with the player directly above or on the animal, gives LookRotation no
        // usable direction, so turning is skipped.
        if (moveDirection != Vector3.zero)
        {
            runAway();
        }

        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        // The animator Speed is runAwayTranslateSpeed remapped from 0..0.7 to 0..1, so 2.5 becomes
        // about 3.57.
        animalAnim.SetFloat("Speed", scale(0, 0.7f, 0, 1, runAwayTranslateSpeed));
        animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);

        lastRecordedSpeed = runAwayTranslateSpeed;
    }

	/// <summary>
	/// Wanders at casualWalkSpeed along the current facing with a slow 1 degree per second turn. A
	/// 20-unit forward ray that hits a Tree, Rock or TreeTrunk turns it at 40 degrees per second
	/// until the ray clears; when the ray hits nothing, isBoundary keeps its last value.
	/// </summary>
	private void casualWalk()
	{
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}

		animalAnim.SetFloat("Speed", 0f);

		Vector3 direction = transform.TransformDirection(Vector3.forward);

		if (Physics.Raycast(this.transform.position, direction, out hit, 20f))
		{
			if (hit.transform != transform && (hit.collider.gameObject.tag == "Tree" || hit.collider.gameObject.tag == "Rock" || hit.collider.gameObject.tag == "TreeTrunk"))
			{
				transform.Rotate(0f, Time.deltaTime * 40f, 0f);
				isBoundary = true;
			}
			else
			{
				isBoundary = false;
			}
		}

		moveDirection = new Vector3(moveDirection.x, 0f, moveDirection.z);
		
		if (!animalController.isGrounded)
		{
			animalController.Move(Vector3.down * Time.deltaTime);
		}

		if (isBoundary)
		{
			animalController.Move(direction.normalized * casualWalkSpeed * Time.deltaTime);
		}
		else
		{
			animalController.Move(transform.TransformDirection(Vector3.forward) * casualWalkSpeed * Time.deltaTime);

			transform.Rotate(0, 1f * Time.deltaTime, 0);
		}

        // Schedules one pause per walking stretch: stopToIdle fires after 6 seconds and clears
        // noInvoke, so the next stretch schedules the next pause.
        if (!noInvoke)
        {
            Invoke("stopToIdle", 6f);
            noInvoke = true;
        }
		
	}

    /// <summary>
    /// Each state helper sets its own Animator bool and clears the other two, so only one of idle,
    /// locomotion and attack is true at a time.
    /// </summary>
    private void idleAnimation()
    {
        animalAnim.SetBool("IsIdle", true);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsLocomotion", false);
    }

    private void locomotionAnimation()
    {
        animalAnim.SetBool("IsLocomotion", true);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
    }

    private void attackAnimation()
    {
        animalAnim.SetBool("IsAttack", true);
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
    }

    /// <summary>
    /// Also sets IsDeath, which no other helper clears.
    /// </summary>
    private void deathAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsDeath", true);
    }

    /// <summary>
    /// Acts only on the first call: awards Constants.type1KillCoins, hides the health bar, marks
    /// the animal dead so FixedUpdate switches to layDead, and reports the object's name, which may
    /// still carry "(Clone)", to QuestManager.
    /// </summary>
    private void death()
    {
        if (!isDead)
        {
            EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            eventHd.SetExtraScore("+" + Constants.type1KillCoins.ToString() + "$");
            UserPrefs.totalCoins += Constants.type1KillCoins;
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(transform);
            isDead = true;
            deathAnimation();

            QuestManager questManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
            questManager.updateQuest(animalObject.name);
        }
    }

    /// <summary>
    /// Public hook for each feeding tick: grants 0.6 hunger through the Attack1 EventHandler and
    /// marks eating as begun, which layDead needs to finish the meal. Ignored once the body is
    /// eaten.
    /// </summary>
    public void bodyBeingEaten()
    {
        if (!isEaten)
        {
            isBeingEaten = true;
            GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.6f);
        }
    }

    /// <summary>
    /// Guarded by isEaten so rewards are paid once: adds eat coins and experience, passes the
    /// respawn record to SpawnManager, and asks HealthManager.killenemy to remove the animal.
    /// getHit fills toSpawnObject right after calling death.
    /// </summary>
    private void dissolveBody()
    {
        if (!isEaten)
        {
            EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            eventHd.SetExtraScore("+" + Constants.type1EatCoins.ToString() + "$");
            UserPrefs.totalCoins += Constants.type1EatCoins;
            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.type1EatXP);
            eventHd.SetExtraXP("+" + Constants.type1EatXP.ToString() + "XP");
            isEaten = true;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(animalObject);
        }
    }

    /// <summary>
    /// Pauses wandering: isStop makes FixedUpdate skip casualWalk, and walking resumes after 6 or 7
    /// seconds, since the int overload of Random.Range(1, 3) returns 1 or 2.
    /// </summary>
    private void stopToIdle()
    {
        isStop = true;
        noInvoke = false;
        idleAnimation();
        Invoke("idleToWalk", 5f + UnityEngine.Random.Range(1, 3));
    }

    /// <summary>
    /// Clears the pause so casualWalk runs again on the next step in the wander band.
    /// </summary>
    private void idleToWalk()
    {
        locomotionAnimation();
        animalAnim.SetFloat("Speed", 0f); 
        isStop = false;
    }

    /// <summary>
    /// Keeps only the yaw of the look rotation so the animal never tilts, and slerps by deltaTime ×
    /// rotateSpeed, covering a fraction of the remaining angle each step rather than turning at a
    /// fixed rate.
    /// </summary>
    private void lookAtPlayer(float rotateSpeed)
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotateSpeed);
    }

    /// <summary>
    /// Same yaw-only turn as lookAtPlayer, but toward the away-from-player moveDirection set by
    /// escapePlayer, at runAwayTurnSpeed 2.5.
    /// </summary>
    private void runAway()
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
    }

    /// <summary>
    /// attackFrom 0 and 1 both pass to HealthManager.reduceHealth with the support ID; any other
    /// value deals no damage but still runs the low-health check. Every hit is ignored while
    /// regenerating.
    /// </summary>
    public void getHit(int attackFrom, int supportChildID)
    {
        if (!isRegenerate)
        {
            if (attackFrom == 0)
            {
                GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
            }
            else if (attackFrom == 1)
            {
                GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
            }

            // Below 0.02 of the bar counts as defeated; fightRound decides whether that means
            // fleeing to heal or death.
            if (GetComponentInChildren<UISlider>().sliderValue < 0.02f)
            {

                if (fightRound < 0)
                {
                    death();

                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalPosition = recordedPosition;
                    toSpawnObject.animalRotation = recordedRotation;

                    // Strips the first "(Clone)" from the name so "Zebra(Clone)" matches "Zebra";
                    // a name matching none of the seven species gets no experience and no ID here.
                    index = animalObject.name.IndexOf(removeString);
                    string cleanPath = (index < 0) ?
                        animalObject.name :
                        animalObject.name.Remove(index, removeString.Length);


                    // Each species grants its experience constant once and stores its respawn ID:
                    // Lion 0, Lioness 1, Bear 2, Zebra 3, Buffalo 4, Rhino 12, Elephant 13.
                    // Lioness uses the lion experience value.
                    if (cleanPath.Equals("Lion") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 0;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.lionExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.lionExp + "XP");

                    }
                    else if (cleanPath.Equals("Lioness") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 1;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.lionExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.lionExp + "XP");
                    }
                    else if (cleanPath.Equals("Bear") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 2;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.bearExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.bearExp + "XP");
                    }
                    else if (cleanPath.Equals("Zebra") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 3;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.zebraExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.zebraExp + "XP");
                    }
                    else if (cleanPath.Equals("Buffalo") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 4;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.buffaloExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.buffaloExp + "XP");
                    }
                    else if (cleanPath.Equals("Rhino") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 12;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.rhinoExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.rhinoExp + "XP");
                    }
                    else if (cleanPath.Equals("Elephant") && !expDelivered)
                    {
                        expDelivered = true;
                        toSpawnObject.animalID = 13;
                        GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.elephantExp);
                        EventHandler eventHd = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                        eventHd.SetExtraXP("+" + Constants.elephantExp + "XP");
                    }


                }
                else
                {
                    
                    Debug.LogError("EscapeRegenerate");
                    // Sends the animal fleeing and spends one escape; healing begins once it is
                    // within detectionRange of the player.
                    isEscape = true;
                    fightRound--;
                }
            }
        }
    }

    /// <summary>
    /// Public damage step that hurts the player only within 3 units. Damage is the species base
    /// (Rhino 29, Elephant 27, else 20) plus animalAttackUpgradeFactor × the saved currentExpLevel
    /// plus questIterations × questIterationDamageFactor.
    /// </summary>
    public void deliverAttackType1()
    {
        if (Vector3.Distance(player.transform.position, transform.position) < 3f)
        {

            if (animalObject.name.Contains("Rhino"))
            {
                GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(rhinoBaseAttack + Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * Constants.questIterationDamageFactor);
            }
            else if (animalObject.name.Contains("Elephant"))
            {
                GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(elephantBaseAttack + Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * Constants.questIterationDamageFactor);
            }
            else
            {
                GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + Constants.animalAttackUpgradeFactor * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * Constants.questIterationDamageFactor);
            }
            
            player.GetComponent<PlayerController>().hitTime = Time.time;

            // attackCount goes 2, 1, 0, so every third in-range hit resets it to 2 and also calls
            // PlayerController.getHit.
            if (attackCount > 0)
            {
                attackCount--;
            }
            else
            {
                attackCount = 2;
                player.GetComponent<PlayerController>().getHit();
            }         
        }
    }

    private void isAttackFalse()
    {
        isAttack = false;
    }

    /// <summary>
    /// Linear remap of OldValue from OldMin..OldMax into NewMin..NewMax without clamping; 0.35 in
    /// 0..0.7 maps to 0.5 in 0..1. Equal OldMin and OldMax give infinity or NaN.
    /// </summary>
    private float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
    {

        float OldRange = (OldMax - OldMin);
        float NewRange = (NewMax - NewMin);
        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

        return (NewValue);
    }


    /// <summary>
    /// Chase factor that rises as the player gets closer: 0.9 − d/9.3 for d under 9.3, floored at
    /// 0.1. At d = 2.7 it is about 0.61; beyond about 7.44 units it is 0.1.
    /// </summary>
    private float speedCalculation()
    {
        float movementSpeed;

        if ((Vector3.Distance(player.transform.position, transform.position) / 9.3f < 1))
        {
            movementSpeed = 0.9f - Vector3.Distance(player.transform.position, transform.position) / 9.3f;
            if (movementSpeed < 0.1f)
            {
                movementSpeed = 0.1f;
                return movementSpeed;
            }
            else
            {
                return movementSpeed;
            }
        }

        movementSpeed = 0.1f;
        return movementSpeed;
    }

    /// <summary>
    /// Strips "(Clone)" as getHit does and plays the species sound by index; Lion and Lioness share
    /// 0, and any other name plays nothing.
    /// </summary>
    void playSound(string gameObjectName)
    {
        string cloneString = "(Clone)";
        var index = gameObjectName.IndexOf(cloneString);
        string cleanPath = (index < 0) ?
            gameObjectName :
            gameObjectName.Remove(index, cloneString.Length);

        switch (cleanPath)
        {
            case "Lion":
                SoundManager.Instance.PlayPreySound(0);
                break;
            case "Lioness":
                SoundManager.Instance.PlayPreySound(0);
                break;
            case "Bear":
                SoundManager.Instance.PlayPreySound(1);
                break;
            case "Zebra":
                SoundManager.Instance.PlayPreySound(2);
                break;
            case "Buffalo":
                SoundManager.Instance.PlayPreySound(3);
                break;
            case "Rhino":
                SoundManager.Instance.PlayPreySound(11);
                break;
            case "Elephant":
                SoundManager.Instance.PlayPreySound(12);
                break;
        }
    }


}
