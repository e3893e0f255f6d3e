using UnityEngine;

public class CarrionController : MonoBehaviour
{
	private ExperienceManager experienceManager;
	private EventHandler eventHandler;
	private GameObject player;
	private BoxCollider eatButtonCollider;
	private UIPanel eatButtonPanel;
	private UISlider eatProgressBar;
	private float eatRange;
	private bool isEaten;
	private bool isBeingEaten;

	void Start ()
	{
		experienceManager = GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ();
		eventHandler = GameObject.Find ("Attack1").GetComponent<EventHandler> ();
		player = GameObject.FindWithTag ("Player");
		eatButtonCollider = GameObject.Find ("EatButton").GetComponent<BoxCollider> ();
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<UIPanel> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<UISlider> ();
		eatRange = 2.7f;
		isEaten = false;
	}

	void FixedUpdate ()
	{
		//carrion is dissolved when it is fully eaten and the player is near
		layDead ();
	}

	void layDead ()
	{
		// The eat progress bar is one shared UI object. The carrion being eaten within 2.7 units
		// dissolves once it reads 0.
		if (Vector3.Distance (transform.position, player.transform.position) < eatRange
			&& eatProgressBar.sliderValue <= 0f && !isEaten && isBeingEaten) {
				dissolveBody ();
		}
	}

	/// <summary>
	/// This runs every physics step while the player stays inside, keeping the button shown until
	/// the body is eaten.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag == "Player" && !isEaten) {
			eatButtonCollider.enabled = true;
			eatButtonPanel.alpha = 1;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
		}
	}

	public void bodyBeingEaten ()
	{
		if (!isEaten) {
			isBeingEaten = true;
			// Each call adds 0.3 to hunger until the body is eaten.
			eventHandler.hungerGain (0.3f);//filling hunger progress bar
		}
	}

	private void dissolveBody ()
	{
		//after the entity gets fully eaten, the body is dissolved
		if (!isEaten) {
			// Destroy takes effect at the end of the frame. The flag stops the 6 XP and the quest
			// update from being awarded twice before then.
			isEaten = true;
			experienceManager.saveExp (Constants.carrionExp);//awarding player with xp
			QuestManager questManager = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<QuestManager> ();
				questManager.updateQuest("Carrion");
			// No exit comes from a destroyed trigger, so the eat button goes here.
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
			Destroy (this.gameObject);
		}
	}
}
