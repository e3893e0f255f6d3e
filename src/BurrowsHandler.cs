using UnityEngine;

public class BurrowsHandler : MonoBehaviour
{
	/// <summary>
	/// These statics are shared by every burrow, so the 10-second cooldown and the dug burrow are
	/// global.
	/// </summary>
	private static GameObject diggedBurrow;
	public GameObject digBtn;
	private UISlider digProgressBar;
	private UIPanel digPanel;
	private BoxCollider digButtonCollider;
	private static bool isPlayerDig;
	private static float timeStamp;
	private static float digInterval;
	private float digProgressRate;

	// Use this for initialization
	void Start ()
	{
		digProgressBar = GameObject.FindWithTag ("DigProgressBar").GetComponent<UISlider> ();
		digPanel = GameObject.FindWithTag ("DigButtonPanel").GetComponent<UIPanel> ();
		digButtonCollider = GameObject.Find ("DigBtn").GetComponent<BoxCollider> ();
		timeStamp = Time.time;
		isPlayerDig = false;
		digPanel.alpha = 0;
		digInterval = 10f;
		digProgressRate = 0.0135f;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		//digging progress slider updation, by the dig button's instance alone, as the bar is shared
		if (!this.name.Equals ("DigBtn"))
			return;
		if (isPlayerDig) {
			if (digProgressBar.sliderValue > 0f) {
				// At 0.0135 per second, a full bar drains from 1 to 0 in about 74 seconds.
				digProgressBar.sliderValue -= Time.deltaTime * digProgressRate;
			} else if (digProgressBar.sliderValue <= 0f) {
				// When the bar is empty, the panel hides and the cooldown restarts. This repeats
				// each frame while the button stays held.
				digPanel.alpha = 0;
				digButtonCollider.enabled = false;
				timeStamp = Time.time;//intervral timer between two digs
			}
		} else {
			//if dig is completed or when player goes far away from burrow
			if (digProgressBar.sliderValue < 1f && digProgressBar.sliderValue > 0f) {
				// Releasing partway refills the bar. An emptied bar, at exactly 0, is left alone.
				digProgressBar.sliderValue = 1f;
			}
		}
	}

	public void spawnOnDig ()
	{
		// This spawns at the burrow entered most recently. diggedBurrow is null until some burrow
		// admits the player.
		GameObject.FindGameObjectWithTag ("Manager").GetComponent<SpawnManager> ().spawnHareOrRatonClosestBurrow (diggedBurrow.transform);
	}

	private void OnTriggerEnter (Collider collisionInfo)
	{
		//enable digging when player comes near burrow
		if (collisionInfo.gameObject.tag == "Player" && Time.time > (timeStamp + digInterval)) {
			// Entry counts only after the cooldown since the last completed dig.
			diggedBurrow = this.gameObject;
			digButtonCollider.enabled = true;
			digPanel.alpha = 1;
			digProgressBar.sliderValue = 1f;
			Constants.isDiggingDone = true;
		}
	}

	private void OnTriggerExit (Collider collisionInfo)
	{
		//disable digging when player goes away from burrow
		if (collisionInfo.gameObject.tag != "Player")
			return;
		digButtonCollider.enabled = false;
		digPanel.alpha = 0;
	}

	void OnPress (bool down)
	{
		//dig button operations
		if (this.name.Equals ("DigBtn")) {
			// This acts only on the instance attached to the object named "DigBtn".
			if (down) {
				isPlayerDig = true;
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDig ();
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.DIGSOUND);
			} else {
				if (isPlayerDig) {
					GameObject.FindWithTag ("Player").GetComponent<PlayerController>().isDig = false;
					isPlayerDig = false;//player disables controller when he stops digging
				}
			}
		}
	}
}
