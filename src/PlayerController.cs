/*
 * Moves the player character each physics step from a mobile joystick and drives its Animator
 * flags. The vertical axis chooses idle, forward walk or run, or backward walk, and translates the
 * transform; the horizontal axis turns it. Public actions (attack, eat, dig, spray, hit, death)
 * set busy flags that freeze movement and block other actions until callbacks scheduled with
 * Invoke clear them. Attack and eat search an overlap sphere for animals and store one target,
 * which eatAnimal and deliverAttack later act on. Support animals are found once and told to walk,
 * run or attack along with the player.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

	//movement related variables
	private float joystickXRotation;
	private float joystickYRotation;
	private float joystickForwardSpeed;
	private float joystickBackwardSpeed;
	private float joystickRightSpeed;
	private float joystickLeftSpeed;
	/// <summary>
	/// Result of the last playerSpeed call; it is also sent to the Animator "Speed" parameter, and
	/// any value above 0.5 counts as running.
	/// </summary>
	private float speedAdjust;
	/// <summary>
	/// Animator state recorded by getHit: 0 idle (also the fallback), 1 locomotion, 2 Attack1, 3
	/// Attack2. movePreviousState reads it to decide whether to clear isAttack.
	/// </summary>
	private int previousState;
	private Transform playerTransform;
	private Rigidbody playerRigidBody;
	private Animator playerAnim;
	private EasyMobileJoystick joyStick;
	private EventHandler HUDMenu;
	/// <summary>
	/// Filled on the first FixedUpdate in which a support option is on. setSupportAttackTarget
	/// indexes the controllers by option: 0 for supportAnimal1 and 1 for supportAnimal2.
	/// </summary>
	private GameObject[] supportAnimal;
	private SupportController[] supportController;
	private GameObject emptyBody;
	/// <summary>
	/// A new splash is spawned only once more than the run or walk interval has passed since
	/// waterSplashTimeStamp.
	/// </summary>
	private float waterSplashRunInterval, waterSplashWalkInterval, waterSplashTimeStamp;
	private float waterSplashHeight;

	private float detectRadius, stinkRadius;
	private float runSpeed;
	private float walkSpeed;
	private float backWalkSpeed;

	/// <summary>
	/// Last target picked by playerEat or playerAttack. It stays set after the action ends, so
	/// eatAnimal and deliverAttack act on it until another target replaces it.
	/// </summary>
	private GameObject attackedAnimal;
	private GameObject bloodEffect;
	private GameObject sprayPos;
	private GameObject stinkEffect;
	private GameObject levelUpEffect;
	private GameObject digEffect;
	private GameObject beeEffect;
	private GameObject waterSplashEffect;
	private Vector3 attackFOV;
	public float hitTime;

	//internal variables
	private bool isLevelFinished;
	private bool isRun;
	public bool isAttack;
	public bool isEat;
	private bool isHit;
	public bool isDig;
	private bool isdead;
	private bool isSpray;
	private bool isSupportRun;
	private float waterSplashSoundPlayTime,waterSplashSoundTimeStamp;

	// Use this for initialization
	void Start ()
	{
		// The design event is logged only while the flag is unset; setting it first means later
		// Start calls skip the event.
		if(!Constants.PlayFirstTime)
		{
			Constants.PlayFirstTime = true;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::LevelStartFirstTime");
		}

		playerTransform = transform;
		playerRigidBody = GetComponent<Rigidbody> ();

		bloodEffect = (GameObject)Resources.Load ("BloodSplat");
		stinkEffect = (GameObject)Resources.Load ("Effects/StinkSpray");
		digEffect = (GameObject)Resources.Load ("Effects/DigEffect");
		waterSplashEffect = (GameObject)Resources.Load ("Effects/WaterSplashEffect");
		levelUpEffect = (GameObject)Resources.Load ("Effects/LevelUpEffect");

		// Each of these scene lookups must find its object, or the dereference that follows fails.
		sprayPos = GameObject.FindWithTag ("SprayPosition");
		emptyBody = GameObject.Find ("EmptyBody");
		// The EventHandler on the object named Attack1 receives isPlayerRun on every movement
		// step.
		HUDMenu = GameObject.Find ("Attack1").GetComponent<EventHandler> ();
		emptyBody.transform.Rotate(0, 180f, 0);

		playerAnim = GetComponent<Animator> ();
		playerAnim.SetBool ("IsIdle", true);

		detectRadius = 2.7f;
		stinkRadius = 8f;
		// These are multipliers of Constants.walkSpeed. backWalkSpeed is negative because it is
		// multiplied by the absolute stick value, so the sign alone makes Translate move backward.
		runSpeed = 1.0f;
		walkSpeed = 0.5f;
		backWalkSpeed = -0.45f;
		hitTime = 0;
		waterSplashRunInterval = 0.05f;
		waterSplashWalkInterval = 0.2f;
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;
		waterSplashSoundTimeStamp = Time.time;

		isLevelFinished = false;
		isRun = false;
		isAttack = false;
		isEat = false;
		isHit = false;
		isdead = false;
		isSpray = false;
		isDig = false;
		isSupportRun = false;
		waterSplashSoundPlayTime = 1.2f;
	}

	void FixedUpdate(){

		// Keeps searching for the joystick on every step until it is found.
		if(joyStick == null && !isLevelFinished){
			joyStick = GameObject.FindGameObjectWithTag ("Joystick").GetComponent<EasyMobileJoystick> ();
		}
		if(UserPrefs.supportAnimal1 || UserPrefs.supportAnimal2){
			// FindGameObjectsWithTag returns an empty array, not null, when nothing matches, so
			// the search is never repeated even if support animals appear later.
			if(supportAnimal == null){
				supportAnimal = GameObject.FindGameObjectsWithTag("SupportPlayer");
				supportController = new SupportController[supportAnimal.Length];
				for(int i = 0; i < supportAnimal.Length; i++){
					supportController[i] = supportAnimal[i].GetComponent<SupportController>();
				}
			}
		}
		// Movement pauses while the player is dead or an ad is showing.
		if (!isdead && !Constants.isAdShowing) {
			playerMovement ();
		}
	}

	/// <summary>
	/// Runs two passes on the same stick reading: vertical input for speed and direction, then
	/// horizontal input for turning. Both passes are skipped while any busy flag is set. The dead
	/// zone is uneven, y between -0.1 and 0.05. A reading of exactly 0.05 or -0.1 matches no
	/// branch, so the previous animation state is kept.
	/// </summary>
	void playerMovement(){
		


		if((joyStick.position.y > -0.1f && joyStick.position.y < 0.05f) && !isAttack && !isEat && !isSpray && !isDig){
			// The GetBool check switches to idle only once. Making the rigidbody kinematic stops
			// physics from moving the idle body.
			if(!playerAnim.GetBool ("IsIdle")){
				idleAnimation();
				setSupportWalk();
				playerRigidBody.isKinematic = true;
			}
			HUDMenu.isPlayerRun = false;
		}

		else if (joyStick.position.y > 0.05f && !isAttack && !isEat && !isSpray && !isDig){
			if(!Constants.MoveFirstTime){
				Constants.MoveFirstTime = true;
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::MoveBadgerFirstTime");
			}
			if(!playerAnim.GetBool ("IsLocomotion")){
				locomotionAnimation();
				playerRigidBody.isKinematic = false;
			}
				// Maps the forward stick range 0.1..1 onto 0.6..1, for example y=0.55 gives
				// (0.45*0.4/0.9)+0.6 = 0.8.
				joystickForwardSpeed = scale(0.1f, 1f, 0.6f, 1f, joyStick.position.y);
				playerAnim.SetFloat ("DirectionY", joystickForwardSpeed);
			if(isRun){
				setSupportRun();
				HUDMenu.isPlayerRun = true;
				// Distance per step is Constants.walkSpeed * deltaTime * runSpeed(1.0) * |y|.
				// Walking uses 0.5 instead, so the same stick moves half as far.
				playerTransform.Translate (0, 0, Constants.walkSpeed * Time.deltaTime * runSpeed * Mathf.Abs (joyStick.position.y));  //sprint forward using joystick
			}
			else{
				setSupportWalk();
				HUDMenu.isPlayerRun = false;
				playerTransform.Translate (0, 0, Constants.walkSpeed * Time.deltaTime * walkSpeed * Mathf.Abs (joyStick.position.y)); //walk forward using joystick
			}
		}
		else if (joyStick.position.y < -0.1f && !isAttack && !isEat && !isSpray && !isDig){
			if(!playerAnim.GetBool ("IsLocomotion")){
				locomotionAnimation();
				playerRigidBody.isKinematic = false;
			}
			setSupportWalk();
			// Maps -1..-0.1 onto 0..0.4, so a full backward stick gives DirectionY 0, while
			// y=-0.55 gives 0.45*0.4/0.9 = 0.2.
			joystickBackwardSpeed = scale (-1f, -0.1f, 0f, 0.4f, joyStick.position.y);
			playerAnim.SetFloat ("DirectionY", joystickBackwardSpeed);
			HUDMenu.isPlayerRun = false;
			playerTransform.Translate (0, 0, Constants.walkSpeed * Time.deltaTime * backWalkSpeed * Mathf.Abs (joyStick.position.y)); // walk backward using joystick
		}

		if((!isAttack && !isEat && !isSpray && !isDig)){						
			// Repeats the idle check with x also inside its dead zone of -0.1..0.1.
			if(joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > -0.1f && joyStick.position.y < 0.05f){
				if(!playerAnim.GetBool ("IsIdle")){
					idleAnimation();
					setSupportWalk();
					playerRigidBody.isKinematic = true;
				}
				HUDMenu.isPlayerRun = false;
			}
			else if (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > 0.05f){
				if(!playerAnim.GetBool ("IsLocomotion")){
					locomotionAnimation();
					playerRigidBody.isKinematic = false;
				}
				// Straight ahead uses 0.5, the midpoint between left (0..0.5) and right (0.5..1).
				playerAnim.SetFloat ("DirectionX", 0.5f);
			}
			else if (joyStick.position.x > 0.1f){
				if(!playerAnim.GetBool ("IsLocomotion")){
					locomotionAnimation();
					playerRigidBody.isKinematic = false;
				}
				// For example x=0.55 gives (0.45*0.5/0.9)+0.5 = 0.75.
				joystickRightSpeed = scale(0.1f, 1f, 0.5f, 1f, joyStick.position.x);
				playerAnim.SetFloat ("DirectionX", joystickRightSpeed);
				if(isRun){
					setSupportRun();
					HUDMenu.isPlayerRun = true;
					// Turns at up to 70 degrees per second at full stick while running and 30
					// while walking. The sign of x sets the direction.
					playerTransform.Rotate(0 , 70f * Time.deltaTime * joyStick.position.x, 0);
				}
				else{
					setSupportWalk();
					HUDMenu.isPlayerRun = false;
					playerTransform.Rotate(0 , 30f * Time.deltaTime * joyStick.position.x, 0);
				}
			}
			else if (joyStick.position.x < -0.1f){
				if(!playerAnim.GetBool ("IsLocomotion")){
					locomotionAnimation();
					playerRigidBody.isKinematic = false;
				}				
				// Maps -1..-0.1 onto 0..0.5, so a harder left push gives a smaller DirectionX.
				joystickLeftSpeed = scale(-1f, -0.1f, 0f, 0.5f, joyStick.position.x);
				playerAnim.SetFloat ("DirectionX", joystickLeftSpeed);	
				if(isRun){
					setSupportRun();
					HUDMenu.isPlayerRun = true;
					playerTransform.Rotate(0 , 70f * Time.deltaTime * joyStick.position.x, 0);
				}
				else{
					setSupportWalk();
					HUDMenu.isPlayerRun = false;
					playerTransform.Rotate(0 , 30 * Time.deltaTime * joyStick.position.x, 0);
				}				
			}
		}				
	}

	/// <summary>
	/// While inside a Water trigger and in locomotion, spawns a splash slightly above the player's
	/// position, every 0.05 s when running or 0.2 s when walking. Both cases share one timestamp.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Water")
		{
			if (isRun == true && playerAnim.GetBool ("IsLocomotion") == true && waterSplashTimeStamp + waterSplashRunInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 pos = new Vector3(playerTransform.position.x, playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
				Instantiate(waterSplashEffect, pos, Quaternion.identity);
			}
			else if (isRun == false && playerAnim.GetBool ("IsLocomotion") == true && waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 pos = new Vector3(playerTransform.position.x, playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
				Instantiate(waterSplashEffect, pos, Quaternion.identity);
			}

			// Running through water sets the splash sound state at most once every 1.2 s.
			if(isRun == true && waterSplashSoundTimeStamp + waterSplashSoundPlayTime < Time.time)
			{
				waterSplashSoundTimeStamp = Time.time;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
			}
		}
	}

	/// <summary>
	/// isSupportRun caches the last command, so setRun is sent only when the mode changes. This
	/// relies on FixedUpdate having filled the support arrays first.
	/// </summary>
	void setSupportWalk(){
		if(UserPrefs.supportAnimal1 || UserPrefs.supportAnimal2){
			if(isSupportRun){
				isSupportRun = false;
				for(int i = 0; i < supportAnimal.Length; i++){
					supportController[i].setRun(false);
				}
			}
		}
	}

	void setSupportRun(){
		if(UserPrefs.supportAnimal1 || UserPrefs.supportAnimal2){
			if(!isSupportRun){
				isSupportRun = true;
				for(int i = 0; i < supportAnimal.Length; i++){
					supportController[i].setRun(true);
				}
			}
		}
	}

	/// <summary>
	/// Each animation helper turns its own Animator flag on and the other action flags off. IsDeath
	/// is not among the flags these helpers clear.
	/// </summary>
	void locomotionAnimation(){
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsLocomotion", true);
	}

	void idleAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsIdle", true);
	}

	void attackAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		// Random.Range with integer bounds excludes the upper bound, so each attack animation has
		// a 50% chance.
		if(Random.Range(0, 2) == 0){
			playerAnim.SetBool ("IsAttack2", false);
			playerAnim.SetBool ("IsAttack1", true);
		}
		else{
			playerAnim.SetBool ("IsAttack1", false);
			playerAnim.SetBool ("IsAttack2", true);}
	}

	void hitAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsHit2", true);
	}

	void eatAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsEat", true);
	}

	void sprayAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSpray", true);
	}

	void digAnimation(){
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", true);
	}

	public void deathAnimation(){
		// Changes the sound state only if the death sound is not already current, so repeated
		// calls don't restart it.
		if(SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
		}
		
		// isdead stops movement and refuses every action. The scene reloads two seconds later
		// through ResetGame.
		isdead = true;
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsDeath", true);
		SingeltonBase<AdsManager>.Instance.DisplayAd();
		Invoke ("ResetGame", 2f);
	}

	void ResetGame(){
		Application.LoadLevel("Test1 HB");
	}

	/// <summary>
	/// Linear remap without clamping, so inputs outside the old range extrapolate past the new one.
	/// </summary>
	float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue){
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin); 
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		return NewValue;
	}

	public void playerSpeed(float initialSpeed, float finalSpeed, float speedTransitionSpeed){
		// The result is not built up over calls; it is computed fresh from the arguments. Lerp
		// clamps t to 0..1, so a small t returns a value near finalSpeed. For example final=1,
		// initial=0, t=0.2 gives 1+(0-1)*0.2 = 0.8, which sets isRun.
		speedAdjust = Mathf.Lerp (finalSpeed , initialSpeed, Time.deltaTime * speedTransitionSpeed);
		playerAnim.SetFloat ("Speed", speedAdjust);
		if(speedAdjust > 0.5f){
			isRun = true;
		}
		else{
			isRun = false;
		}	
	}

	/// <summary>
	/// Plays the hit animation and sets isAttack and isHit to block input, then restores the flags
	/// 0.8 s later according to the recorded state.
	/// </summary>
	public void getHit(){
		if(!isdead){
			previousState = 0;
			if(playerAnim.GetBool("IsIdle"))
			{
				previousState = 0;
			}
			else if(playerAnim.GetBool("IsLocomotion"))
			{
				previousState = 1;
			}
			else if(playerAnim.GetBool("IsAttack1"))
			{
				previousState = 2;
			}
			else if(playerAnim.GetBool("IsAttack2"))
			{
				previousState = 3;
			}
			hitAnimation();
			isAttack = true;
			isHit = true;
			Invoke("movePreviousState", 0.8f);
		}
	}

	void movePreviousState(){
		if(previousState == 0)
		{
			isAttack = false;
			isHit = false;
		}
		else if(previousState == 1)
		{
			isAttack = false;
			isHit = false;
		}
		else if(previousState == 2 || previousState == 3)
		{
			isHit = false;
		}
	}
	
	public void playerEat(){
		if(!playerAnim.GetBool("IsEat") && !isEat && !isAttack && !isdead && !isSpray && !isDig){
			// The loop condition stops at the first collider that starts eating. The sphere tests
			// collider bounds, while the extra distance check uses transform positions, so a
			// collider in the sphere can still be rejected.
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, detectRadius);
			for(int i = 0; i < hitColliders.Length && !isEat;i++){
				if(hitColliders[i].tag == "Type1Animal"){
					// a meat snatcher is tagged Type1Animal too
					if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f && (hitColliders[i].GetComponent<Type1NPCAnimalController>() != null ? hitColliders[i].GetComponent<Type1NPCAnimalController>().isDead : hitColliders[i].GetComponent<MeatSnatchAnimalController>().isDead)){
						isEat = true;
						eatAnimation();					
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if(hitColliders[i].tag == "Type2Animal"){
					if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f && hitColliders[i].GetComponent<Type2NPCAnimalController>().isDead){
						isEat = true;
						eatAnimation();					
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if(hitColliders[i].tag == "Type3Animal"){
					if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f && hitColliders[i].GetComponent<Type3NPCAnimalController>().isDead){
						isEat = true;
						eatAnimation();					
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if(hitColliders[i].tag == "HoneyComb"){
					// A honeycomb starts the eat animation but sets no target and does not call
					// eatAnimal.
					if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f){
						isEat = true;
						eatAnimation();
					}
				}
				else if(hitColliders[i].tag == "DeadAnimal"){
					if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f){
						isEat = true;
						eatAnimation();
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
			}			
		}
	}

	public void playerDig(){
		// Only starts the dig state; the dust and the spawn come from dustEffectOnDig and
		// digAnimal.
		if(!playerAnim.GetBool("IsDig") && !isAttack && !isEat && !isdead && !isSpray && !isDig){
			isDig = true;
			digAnimation();
		}
	}

	public void dustEffectOnDig(){
		Vector3 pos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.3f, playerTransform.position.z);
		Instantiate(digEffect, pos, playerTransform.localRotation);
	}
	
	public void playerAttack(){
		// Picks a random attack animation, then checks every collider in the sphere, so
		// attackedAnimal ends up as the last match found. For types 1 and 2, a yaw difference
		// above 145 degrees means the two face roughly toward each other. For example player yaw
		// 10 and animal yaw 200 give -190, which wraps to 170 and qualifies.
		if(!playerAnim.GetBool("IsAttack1")  && !playerAnim.GetBool("IsAttack2") && !isAttack && !isEat && !isdead && !isSpray && !isDig){
			isAttack = true;
			attackAnimation();
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, detectRadius);
			for(int i = 0; i < hitColliders.Length;i++){
				if(hitColliders[i].tag == "Type1Animal"){
					attackFOV = EulerAnglesBetween (hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
					if(Mathf.Abs(attackFOV.y) > 145f)
					{
						attackCollide(hitColliders[i].gameObject);
						setSupportAttackTarget(hitColliders[i].gameObject);
					}
					
				}
				else if(hitColliders[i].tag == "Type2Animal"){
					attackFOV = EulerAnglesBetween (hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
					if(Mathf.Abs(attackFOV.y) > 145f)
					{
						attackCollide(hitColliders[i].gameObject);
						setSupportAttackTarget(hitColliders[i].gameObject);
					}
					if(hitColliders[i].name.Contains("Anaconda"))
					{
						// Anaconda targets get a second test with the yaw difference shifted by 90
						// degrees.
						if(Mathf.Abs(attackFOV.y + 90f) > 145f) 
						{
							attackCollide(hitColliders[i].gameObject);
							setSupportAttackTarget(hitColliders[i].gameObject);
						}
					}
				}
				else if(hitColliders[i].tag == "Type3Animal"){
					attackFOV = EulerAnglesBetween (hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
					// Type 3 targets qualify only when facing roughly the same way as the player
					// (under 50 degrees apart) and closer than 2.6.
					if(Mathf.Abs(attackFOV.y) < 50f && Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.6f)
					{
						attackCollide(hitColliders[i].gameObject);
						setSupportAttackTarget(hitColliders[i].gameObject);
					}
				}
			}
			// isAttack clears 1.05 s later, whether or not a target was hit.
			Invoke("isAttackFalse", 1.05f);
		}
	}

	/// <summary>
	/// Every active support animal gets the same enemy.
	/// </summary>
	void setSupportAttackTarget(GameObject enemy){
		if(UserPrefs.supportAnimal1){
			supportController[0].setAttackTarget(enemy);
		}
		if(UserPrefs.supportAnimal2){
			supportController[1].setAttackTarget(enemy);
		}
	}

	public void releaseStinkBomb(){
		// isSpray clears 1.7 s after the spray starts, and Constants.isEscapeSpray stays set 5 s
		// longer, 6.7 s in total.
		if(!playerAnim.GetBool("IsSpray") && !isAttack && !isEat && !isdead && !isSpray && !isDig){
			isSpray = true;
			Constants.isEscapeSpray = true;
			sprayAnimation();
			Instantiate(stinkEffect, sprayPos.transform.position, sprayPos.transform.localRotation);
			Invoke ("isSprayFalse", 1.7f);
		}
	}

	void isSprayFalse(){
		isSpray = false;
		Invoke ("isEscapeSprayFalse", 5f);
	}

	void isEscapeSprayFalse(){
		Constants.isEscapeSpray = false;
	}

	void isAttackFalse(){
		isAttack = false;
	}

	void isEatFalse(){
		isEat = false;
	}

	void isDigFalse(){
		isDig = false;
	}

	void attackCollide(GameObject animal){
		attackedAnimal = animal;
	}

	/// <summary>
	/// Type1 and meat-snatch targets are matched by component, the others by tag; each matching
	/// check calls bodyBeingEaten.
	/// </summary>
	public void eatAnimal(){
		if(attackedAnimal != null && !isdead){
			if(attackedAnimal.GetComponent<Type1NPCAnimalController>() != null){
				attackedAnimal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.GetComponent<MeatSnatchAnimalController>() != null){
				attackedAnimal.GetComponent<MeatSnatchAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.tag == "Type2Animal"){
				attackedAnimal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.tag == "Type3Animal"){
				attackedAnimal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
			}
			if(attackedAnimal.tag == "DeadAnimal"){
				attackedAnimal.GetComponent<CarrionController>().bodyBeingEaten();
			}
		}
	}

	public void digAnimal(){
		// Spawns through the first object tagged Burrow.
		GameObject.FindGameObjectWithTag("Burrow").GetComponent<BurrowsHandler>().spawnOnDig();
	}

	public void deliverAttack(){
		// Needs the target within 4 units, a wider limit than the 2.7 used to pick it, so a target
		// that has moved a little is still struck.
		if(attackedAnimal != null && !isdead && Vector3.Distance(playerTransform.position, attackedAnimal.transform.position) < 4f){
			if(attackedAnimal.GetComponent<Type1NPCAnimalController>() != null){
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type1NPCAnimalController>().getHit(0, 0);
			}
			if(attackedAnimal.GetComponent<Type2NPCAnimalController>() != null){
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type2NPCAnimalController>().getHit(0, 0);
			}
			if(attackedAnimal.GetComponent<Type3NPCAnimalController>() != null){
				// The tutorial event is logged on the first type 3 hit only.
				if(!Constants.AttackFirstTime){
					SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::AttackRabbitFirstTime");
					Constants.AttackFirstTime = true;
				}
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type3NPCAnimalController>().getHit(0, 0);
			}			
			if(attackedAnimal.GetComponent<MeatSnatchAnimalController>() != null){
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<MeatSnatchAnimalController>().getHit(0, 0);
			}
		}
	}

	public void bloodSplatter(){
		if(attackedAnimal != null){
			Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// eulerAngles components lie in 0..360, so each difference lies in -360..360. One wrap brings
	/// it into -180..180, for example 350-10 = 340 becomes -20.
	/// </summary>
	private Vector3 EulerAnglesBetween(Quaternion from, Quaternion to)
	{
		Vector3 angles = to.eulerAngles - from.eulerAngles;
		
		if (angles.x > 180f)
		{
			angles.x -= 360f;
		}
		else if (angles.x < -180f)
		{
			angles.x += 360f;
		}
		
		
		if (angles.y > 180f)
		{
			angles.y -= 360f;
		}
		else if (angles.y < -180f)
		{
			angles.y += 360f;
		}
		
		
		if (angles.z > 180f)
		{
			angles.z -= 360f;
		}
		else if (angles.z < -180f)
		{
			angles.z += 360f;
		}
		
		return angles;
	}

	public void PlayHitSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}
}
