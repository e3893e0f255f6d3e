using UnityEngine;

public class HoneyCombController : MonoBehaviour {

    private EventHandler eventHandler;
    private GameObject player;

    private BoxCollider eatButtonCollider;
    private UIPanel eatButtonPanel;
    private UISlider eatProgressBar;

    private float eatRange;

    private float shrinkRate;
    private float growRate;

    public bool eatInProgress;
    private bool isEaten;

    void Start () {
        eventHandler = GameObject.Find("Attack1").GetComponent<EventHandler>();
        player = GameObject.FindWithTag("Player");

        eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<UISlider>();

        eatRange = 1.5f;

        shrinkRate = 0.38f;
        growRate = 0.001f;

        eatInProgress = false;
        isEaten = false;
    }

    void  Update () {
        eatHoneyCombCheck();
    }

    private void eatHoneyCombCheck () {
        
        // Control if player can eat the honeycomb by pressing the eat button.
        // Show the eat button if player is nearby
        if (transform.localScale.x >= 1f && !eatInProgress) {
            
            isEaten = false;

            if (Vector3.Distance(transform.position, player.transform.position) < eatRange) {
                eatButtonCollider.enabled = true;
                eatButtonPanel.alpha = 1;

                // Passes the instantiated gameobject to the eventHandler class for later use.
                EventHandler.HoneyComb = gameObject;
            }
        // Shrink if player eats it
        // Continue shrinking until eating is completed.
        // When eating is completed give experience.
        } else if (eatInProgress && transform.localScale.x > 0.1f) {

            transform.localScale -= new Vector3 (Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate);
            eventHandler.hungerGain(0.8f);

            if (transform.localScale.x <= 0.1f) {
                giveExperience ();
                isEaten = true;
                eatInProgress = false;
            }
        // Resets to default
        // If not shrinking grow back to normal scale.
        } else {

            if (transform.localScale.x < 1f ) {
                transform.localScale += new Vector3 (Time.deltaTime * growRate, Time.deltaTime * growRate, Time.deltaTime * growRate);
            }
        }


    }

    public void getEaten (int mode) {

        if (!isEaten) {
            if (mode == 0) {
                eatInProgress = true;
            } else {
                eatInProgress = false;
            }
        }
    }

    private void giveExperience () {
        if (gameObject.name == "BeeHive") {
            QuestManager questManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
            questManager.updateQuest(gameObject.name);

            EventHandler eventHandler = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();

            UserPrefs.totalCoins += Constants.honeyCombCoins;

			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.honeyCombExp);

			eventHandler.SetExtraXP("+" + Constants.honeyCombExp.ToString() + "XP");  
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0;

        } else {
            EventHandler eventHandler = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            eventHandler.SetExtraScore("+" + Constants.fruitCoins.ToString() + "$");
            
            UserPrefs.totalCoins += Constants.fruitCoins;

			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(Constants.fruitExp);
			eventHandler.SetExtraXP("+" + Constants.fruitExp.ToString() + "XP");  

			eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0;
    
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter (Collider other) {

        // Control if player can eat the honeycomb by pressing the eat button.
        // Show the eat button if player is nearby
        if (!eatInProgress) {
            if (transform.localScale.x > 0.1f && !isEaten) {
                
                if (Vector3.Distance(transform.position, player.transform.position) < eatRange) {
                    eatButtonCollider.enabled = true;
                    eatButtonPanel.alpha = 1;

                    // Passes the instantiated gameobject to the eventHandler class for later use.
                    EventHandler.HoneyComb = gameObject;
                }
            }
        }
    }

    void OnTriggerExit (Collider other) {

        // Prevent player from eating and disable the eat button when player exits the honeycomb's boundary.
        if (other.gameObject.tag == "Player") {
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0;
        }
    }
}
