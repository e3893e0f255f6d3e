using UnityEngine;

/// <summary>
/// Keeps the camera a set distance behind the target and a set height above it. The distance and
/// height fields are static, so every instance shares them.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public static float distance;
	// the height we want the camera to be above the target
	public static float height;
	public static float localHeight;
	private float myHeight;
	private float myDistance;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	private int lerpSpeed = 8;
	//Camera specific variables...
	private bool setting;
	private bool stopLookAt;
	/// <summary>
	/// The height is clamped between localHeight/minFactor and localHeight. With localHeight 0.2
	/// and minFactor 10, the floor is 0.02 and the slider target is reset to 0.2/9, about 0.022.
	/// </summary>
	public static int minFactor = 10;
	private Transform escapeTarget;
	//JoyStick
	private bool checkJoyStick;
	private EasyMobileJoystick mobileJoyStick;
	void Awake() {
		
		InitiatePlayer();
		
	}
	void Start(){
		myHeight = 0.2f;
		myDistance = 7.5f;
		height = myHeight;
		localHeight = height;
		stopLookAt = false;
		// Resetting to 0 makes every scene start from the initial view.
		UserPrefs.currentCameraControl = 0;
		SetCameraAngle();
		Constants.cameraDistance = myDistance;
		Constants.cameraHeight = myHeight;
	}
	
	void Update () {
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
			// Putting the slider target just above the floor keeps the lerp aiming inside the
			// clamped range.
			if (CameraRotation.y <= localHeight / minFactor) {
				CameraRotation.y = localHeight / (minFactor - 1);
			}
			height = Mathf.Lerp (height, CameraRotation.y, Time.deltaTime * lerpSpeed);
			if (height < localHeight / minFactor) {
			height = localHeight / minFactor;
			}
			if (height > localHeight) {
					height = localHeight;
			}
			// These are re-read from Constants every frame, so outside changes reach the else
			// branch below.
			myDistance = Constants.cameraDistance;
			myHeight = Constants.cameraHeight;
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TUTORIAL) {
			//since slider starts from 1 instead of 0 localHeight/10 gives a very small value (0.06) which has better flexibility.. not much over turning or straining.
			if(CameraRotation.y <= localHeight / minFactor){
				CameraRotation.y = localHeight/(minFactor-1);
			}
			height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);
			if(height < localHeight/minFactor){
				height = localHeight/minFactor;
			}
			
			if(height > localHeight){
				height = localHeight;
			}
		}

		// Firstly We Are Checking Joystick Enable Or Not.
		// If In Player Pref Joystick Mode  Is Enable Then We Are At The Accelrometer To 2... So Our Code Work On Joystick  If Joysticked Disable We Are Making Accelrometer Factor To 1
		if(UserPrefs.accelerometerFactor == 2 && !checkJoyStick){
			// The flag limits the joystick lookup to once in mode 2. Mode 1 looks it up every
			// frame, and both need an object tagged "Joystick".
			checkJoyStick = true;
			mobileJoyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
			mobileJoyStick.enableJoyStick = true;
		}else if(UserPrefs.accelerometerFactor == 1){
			mobileJoyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
			mobileJoyStick.enableJoyStick = false;
		}

		//We want the camera to zoom out and change height on leveling complete.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION ||SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.RATEUS || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CRASHED || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER) {
			// This block runs after the clamps above and sets height, localHeight and distance in
			// every state. LateUpdate uses these values.
			height = 6.6f;
			localHeight = height;
			distance = 30;
		} else {
			height = myHeight;
			localHeight = height;
			distance = myDistance;
		}
	
	}

	/// <summary>
	/// This runs in LateUpdate so the camera moves after the target has moved this frame.
	/// </summary>
	void LateUpdate () {
		if (!target) {
			return;
		}
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// With angle 0 and distance 7.5, the camera sits 7.5 units along -z from the target.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		//Check if we want the camera to only look at a certain target?
		if(!stopLookAt){
			transform.LookAt(target);
		}else{
			// After SetEscapeCamera, the camera looks at the given object while still following
			// the target.
			transform.LookAt(escapeTarget);
		}
	}

	void SetCameraFOVForIphone(){

	}

	public void OnGUI(){

	}

	/// <summary>
	/// Preset indices run from 0 to 8. Any other value resets the preference to 1 without applying
	/// a view.
	/// </summary>
	public void SetCameraAngle(){
		if(UserPrefs.currentCameraControl == 0){
			SetInitialCameraView();
		}else if(UserPrefs.currentCameraControl == 1){
			SetMainCameraView();
		}else if(UserPrefs.currentCameraControl == 6){
			SetBottomLeftCameraView();
		}else if(UserPrefs.currentCameraControl == 4){
			SetTopLeftCameraView();
		}else if(UserPrefs.currentCameraControl == 3){
			SetTopCameraView();
		}else if(UserPrefs.currentCameraControl == 2){
			SetTopRightCameraView();
		}else if(UserPrefs.currentCameraControl == 8){
			SetBottomRightCameraView();
		}else if(UserPrefs.currentCameraControl == 5){
			SetTopFrontCameraView();
		}else if(UserPrefs.currentCameraControl == 7){
			SetBottomCameraView();
		}else{
			UserPrefs.currentCameraControl = 1;
		}
	}

	private void SetTopCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,270,0));
		CameraRotation.x = 270f +CameraRotation.rotationFactor;
	}
	
	private void SetBottomCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,90,0));
		CameraRotation.x = 90f + CameraRotation.rotationFactor;
	}
	
	private void SetTopLeftCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,226,0));
		CameraRotation.x = 227f+CameraRotation.rotationFactor;
	}
	
	private void SetTopRightCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,317,0));
		CameraRotation.x = 330f+CameraRotation.rotationFactor;
	}
	
	private void SetBottomLeftCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,137,0));
		CameraRotation.x =136f +CameraRotation.rotationFactor;
	}
	
	private void SetBottomRightCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,42,0));
		CameraRotation.x = 47f+CameraRotation.rotationFactor;
	}
	
	private void SetTopFrontCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		CameraRotation.x = 180f+CameraRotation.rotationFactor;
	}
	
	private void SetMainCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		CameraRotation.x = 0f+CameraRotation.rotationFactor;
	}
	
	private void SetInitialCameraView(){
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		CameraRotation.x = 0f+CameraRotation.rotationFactor;
	}

	private void SetDefaultsPosition(){
	}

	//Intsiate player
	private void InitiatePlayer () {
		// This runs in Awake so that target exists before Start sets views. The prefab must
		// contain an object named "EmptyBody".
		Object.Instantiate(Resources.Load("Player/HoneyBadger"));
		target = GameObject.Find("EmptyBody").transform;	
	}

	//set current veh
	private void setCurrentVehicles() {
		if (UserPrefs.currentEpisode == 1) {
			UserPrefs.currentVehicle = 1;
		} else if (UserPrefs.currentEpisode == 2) {
			UserPrefs.currentVehicle = 2;
		} else if (UserPrefs.currentEpisode == 3) {
			UserPrefs.currentVehicle = 3;
		}
	}
	
	// Camera Distance/Height Setter
	private void setCameraDistanceHeight() {
		// Any value set here is overwritten by the next Update.
		if (UserPrefs.currentVehicle == 1) {
			distance = 13; 
			height = -1;
		} else if (UserPrefs.currentVehicle == 2) {
			distance = 13; 
			height = 0;
		}else if (UserPrefs.currentVehicle == 3) {
			distance = 13; 
			height = 0;
		}
	}

	public void SetEscapeCamera(GameObject obj){
		stopLookAt = true;
		escapeTarget = obj.transform;
	}

	/// <summary>
	/// Update sets distance every frame, so 160 lasts only until the next Update.
	/// </summary>
	public void SetLionCamera(){
		distance = 160;
	}
}
