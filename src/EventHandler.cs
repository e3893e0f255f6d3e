/*
 * Drives the player's on-screen status each frame: it keeps the health, energy, hunger,
 * eat-progress and stink-bomb cooldown sliders in step with the player's state, and reacts to
 * clicks and presses on the button object it sits on. Start finds the UI by tag or name and
 * computes the health and energy maximums from saved upgrade counters and the current level.
 * Health and energy are kept as point pools (playerUpdatedHealth, playerUpdatedEnergy), and
 * updateHealth and updateEnergy turn them into bar fractions of totalHealth and totalEnergy. Other
 * components feed in hunger gain, damage, experience and reward text through the public methods,
 * and HoneyCombController hands over the honeycomb to eat through the static HoneyComb field.
 */
using UnityEngine;
using PreviewLabs;

public class EventHandler : MonoBehaviour {

    // UI Elements
    private UILabel levelNumber;
    private UILabel expPercentage;

    private UICheckbox runToggle;

    private GameObject stinkBombEnable;

    private UISlider energyBar;
    private UISlider hungerBar;
    private UISlider healthBar;
    private UISlider expBar;
    private UISlider eatProgressBar;
    private UISlider stinkBombCooldownBar;
    private UIPanel eatPanel;

    private GameObject player;
    private BoxCollider eatButtonCollider;

    // Values
    private float onHungryHealthDecrement;
    private float speedTransitionRate;

    private float walkSpeed;
    private float runSpeed;

    /// <summary>
    /// Bar fraction that energy should drop to after an attack; energyCheck lowers the slider
    /// toward it while attacking. Being static, the value OnClick sets on one instance is read by
    /// every instance.
    /// </summary>
    private static float newEnergyValue;
    /// <summary>
    /// Per-second fill rate for the hunger bar while eating, set through hungerGain.
    /// </summary>
    public float newHungerValue;
    /// <summary>
    /// Bar fraction that health should drop to after a hit; healthCheck lowers the slider toward it
    /// while isPlayerHit is true.
    /// </summary>
    public float newHealthValue;

    private float playerBaseHealth;
    public float playerUpdatedHealth;
    private float healthUpgradeIncrement;
    /// <summary>
    /// Health maximum fixed in Start; it is the divisor that turns the health pool into a slider
    /// fraction.
    /// </summary>
    public float totalHealth;

    private float playerBaseEnergy;
    public float playerUpdatedEnergy;
    private float energyUpgradeIncrement;
    public float totalEnergy;

    private float healthBarReduceSpeed;
    private float hungerBarReduceSpeed;

    private float eatProgressSpeed;
    private float energyBarReduceSpeed;

    private float attackEnergy;
    private float runEnergy;

    private float healthRegenerateRate;
    private float energyRegenerateRate;

    // Booleans
    public bool isPlayerRun;
    /// <summary>
    /// Static, so an eat-button press on one instance is seen by eatProgress on every instance.
    /// </summary>
    private static bool isPlayerEat;
    public bool eatHoneyComb;
    private bool isPlayerHit;
    private bool isHungry;
    private bool isThirsty;
    /// <summary>
    /// Set when the eat progress bar runs out, which stops hungerCheck from refilling hunger until
    /// eatProgress clears it again.
    /// </summary>
    private bool colliderControl;
    private bool healthSound;
    /// <summary>
    /// Blocks a new dim of the health panel until the current blink cycle has ended.
    /// </summary>
    private bool fadeHealth;

    private GameObject HealthPanel;

    public UILabel CoinsWon;
    public GameObject CoinsWonPanel;

    public UILabel XPWon;
    public GameObject XPWonPanel;

    /// <summary>
    /// Honeycomb the player can eat now, set by HoneyCombController when the player is near it;
    /// OnPress acts on it.
    /// </summary>
    public static GameObject HoneyComb;

    private GameObject[] beeHives;
    private float closestHoneyComb;

    void Start () {

        healthSound = false;

        CoinsWon = GameObject.Find ("CoinsWon").GetComponent<UILabel> ();
        CoinsWonPanel = GameObject.Find ("CoinsWonPanel");

        XPWon = GameObject.Find ("XPWon").GetComponent<UILabel> ();
        XPWonPanel = GameObject.Find ("XPWonPanel");

        fadeHealth = false;
        HealthPanel = GameObject.FindGameObjectWithTag ("HealthPanel");

        // Creates objects
        player = GameObject.FindWithTag("Player");
        levelNumber = GameObject.FindWithTag ("LevelNumber").GetComponent<UILabel>();
        expPercentage = GameObject.FindWithTag ("ExperiencePercentage").GetComponent<UILabel>();
        runToggle = GameObject.FindWithTag ("RunToggle").GetComponent<UICheckbox>();
        stinkBombEnable = GameObject.FindWithTag ("StinkBombEnable");

        energyBar = GameObject.FindWithTag ("EnergyBar").GetComponent<UISlider>();
        hungerBar = GameObject.FindWithTag ("HungerBar").GetComponent<UISlider>();
        healthBar = GameObject.FindWithTag ("HealthBar").GetComponent<UISlider>();
        expBar = GameObject.FindWithTag ("ExperienceBar").GetComponent<UISlider>();
        eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<UISlider>();
        stinkBombCooldownBar = GameObject.FindWithTag ("StinkBombCooldown").GetComponent<UISlider>();
		eatPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<UIPanel>();

		eatButtonCollider = GameObject.Find ("EatButton").GetComponent<BoxCollider>();

        // Initialize values

        playerBaseHealth = 100f;
        healthUpgradeIncrement = 20f;

        playerBaseEnergy = 100f;
        energyUpgradeIncrement = 5f;

        // Increase health bonus
        playerUpdatedHealth = playerBaseHealth + (UserPrefs.HealthBarCounter * 10) + healthUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
        totalHealth = playerUpdatedHealth;

        // Increase energy bonus
        playerUpdatedEnergy = playerBaseEnergy + (UserPrefs.EnergyBarCounter * 2) + energyUpgradeIncrement * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
        totalEnergy = playerUpdatedEnergy;

		eatPanel.alpha = 0;
		eatButtonCollider.enabled = false;

        // Starting values for UI elements
        energyBar.sliderValue = 1;
		stinkBombCooldownBar.sliderValue = 0.95f;

		speedTransitionRate = 0.1f;
		walkSpeed = 0.02f;
		runSpeed = 0.98f;

        // Values that decrease/increase something
        onHungryHealthDecrement = 0.025f;
        attackEnergy = 5;
        runEnergy = 0.14f;

        healthRegenerateRate = 4;
        energyRegenerateRate = 5;

        //Values that affect bar reduce speeds
        healthBarReduceSpeed = 0.4f;
        hungerBarReduceSpeed = 0.0035f;
		eatProgressSpeed = .5f;
        energyBarReduceSpeed = 0.3f;

        // Initial Booleans
        runToggle.isChecked = false;
        isPlayerRun = false;

        isPlayerEat = false;
        isPlayerHit = false;
        isHungry = false;
        isThirsty = false;
        colliderControl = false;

        levelNumber.text = PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel").ToString();

    }

    void Update () {

        // hungerCheck runs before healthCheck, so isHungry is already up to date when health reads
        // it.
        onCheck();
        hungerCheck();
        energyCheck();
        healthCheck();
        eatProgress();
        stinkBombCooling();

        // At or below 30% health, the warning sound plays at most once per 1.5 s and the panel
        // blinks.
        if (healthBar.sliderValue <= 0.3f) {
            if (HealthPanel != null) {
                
                if (!healthSound) {
                    GameManager.Instance.ChangeState (GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
                    healthSound = true;
                    Invoke ("ResetHealthSound", 1.5f);
                }

                // The blink takes 1 s: the panel drops to alpha 0.5, ResetFadeHealth brings it
                // back to 1 after 0.5 s, and SetFadeHealth allows the next dim 0.5 s after that.
                if (!fadeHealth) {
                    HealthPanel.gameObject.GetComponent<UIPanel> ().alpha = 0.5f;
                    fadeHealth = true;
                    Invoke ("ResetFadeHealth", 0.5f);
                }
            }

        } else {
            healthSound = false;
            HealthPanel.gameObject.GetComponent<UIPanel> ().alpha = 1;
        }
    }

    void ResetHealthSound () {
        healthSound = false;
    }

    /// <summary>
    /// Shows the coin reward text, fades it out over 1 s while it rises 0.25 local units over 3 s,
    /// then resetExtraScore puts it back.
    /// </summary>
    public void SetExtraScore(string str) {
        CoinsWonPanel.gameObject.GetComponent<UIPanel> ().alpha = 1;
        CoinsWon.GetComponent<UILabel>().text = str;
        TweenAlpha.Begin (CoinsWon.GetComponent<UILabel> ().gameObject, 1f, 0f);
        iTween.MoveTo (CoinsWon.gameObject, iTween.Hash ("position", new Vector3 (CoinsWon.gameObject.transform.localPosition.x, CoinsWon.gameObject.transform.localPosition.y + .25f, CoinsWon.gameObject.transform.localPosition.z), "time", 3, "islocal", true));

        // Disable after 3 seconds
        Invoke ("resetExtraScore", 3f);
    }

    void resetExtraScore() {
        // Sets alpha back to 1 at once and moves the label down the same 0.25 units, then hides
        // the panel, so the next call starts from the same place.
        TweenAlpha.Begin (CoinsWon.GetComponent<UILabel> ().gameObject, 0f, 1f);
        iTween.MoveTo (CoinsWon.gameObject, iTween.Hash ("position", new Vector3 (CoinsWon.gameObject.transform.localPosition.x, CoinsWon.gameObject.transform.localPosition.y - .25f, CoinsWon.gameObject.transform.localPosition.z), "time", .1f, "islocal", true));
        CoinsWonPanel.gameObject.GetComponent<UIPanel> ().alpha = 0;
    }

    /// <summary>
    /// Works the same way as SetExtraScore, for the XP label and panel.
    /// </summary>
    public void SetExtraXP(string str) {
        XPWonPanel.gameObject.GetComponent<UIPanel> ().alpha = 1;
        XPWon.GetComponent<UILabel>().text = str;
        TweenAlpha.Begin (XPWon.GetComponent<UILabel> ().gameObject, 1f, 0f);
        iTween.MoveTo (XPWon.gameObject, iTween.Hash ("position", new Vector3 (XPWon.gameObject.transform.localPosition.x, XPWon.gameObject.transform.localPosition.y + .25f, XPWon.gameObject.transform.localPosition.z), "time", 3, "islocal", true));

        Invoke ("resetExtraXP", 3f);
    }

    void resetExtraXP() {
        TweenAlpha.Begin (XPWon.GetComponent<UILabel> ().gameObject, 0f, 1f);
        iTween.MoveTo (XPWon.gameObject, iTween.Hash ("position", new Vector3 (XPWon.gameObject.transform.localPosition.x, XPWon.gameObject.transform.localPosition.y - .25f, XPWon.gameObject.transform.localPosition.z), "time", .1f, "islocal", true));
        XPWonPanel.gameObject.GetComponent<UIPanel> ().alpha = 0;
    }

    void ResetFadeHealth() {
        HealthPanel.gameObject.GetComponent<UIPanel> ().alpha = 1;
        Invoke ("SetFadeHealth", 0.5f);
    }

    void SetFadeHealth() {
        fadeHealth = false;
    }

    private void healthCheck() {

        // Regenerates health if health is not full, player isn't being attacked, player isn't hungry and player isn't hit for 8 seconds.
        if (healthBar.sliderValue < 1 && !isPlayerHit && !isHungry && Time.time > player.GetComponent<PlayerController> ().hitTime + 8) {
            healthBar.sliderValue = updateHealth (0f, 1);

        // Apply slider changes when health take a hit
        } else if (healthBar.sliderValue > 0 && healthBar.sliderValue > newHealthValue && isPlayerHit) {
            healthBar.sliderValue -= Time.deltaTime * healthBarReduceSpeed;

        // Sets the player bool to dead to run the death animation if health is 0
        } else if (healthBar.sliderValue <= 0) {
            player.GetComponent<PlayerController> ().deathAnimation ();
        }

        // Decreases player's health when hungry
        if (isHungry) {
            healthBar.sliderValue = updateHealth (onHungryHealthDecrement, 0);
        }
    }

    private void energyCheck() {

        // Regenerates energy when energy is not full and player isn't attacking or running
        if (energyBar.sliderValue < 1 && !player.GetComponent<PlayerController>().isAttack && !isPlayerRun) {
            energyBar.sliderValue = updateEnergy (0, 1);

        // Apply slider changes when player attacks
        } else if (energyBar.sliderValue > 0 && energyBar.sliderValue > newEnergyValue && player.GetComponent<PlayerController>().isAttack) {
            energyBar.sliderValue -= Time.deltaTime * energyBarReduceSpeed;

        // Apply slider changes when player runs
        } else if (energyBar.sliderValue > 0 && isPlayerRun) {
            // Running takes 0.14 points each frame, not scaled by frame time.
            energyBar.sliderValue = updateEnergy (runEnergy, 0);


        // Sets the player bool to run to move instead of run if player energy is empty
        } else if (energyBar.sliderValue <= 0) {
            // Unchecking the toggle makes onCheck send walking speeds from the next frame.
            runToggle.isChecked = false;
        }
    }

    private void hungerCheck() {
        
        // Regenerates hunger when not hungry and player has to eat
        if (hungerBar.sliderValue < 1 && player.GetComponent<PlayerController>().isEat && !colliderControl) {
            isHungry = false;
            hungerBar.sliderValue += Time.deltaTime * newHungerValue;

        //Reduces hunger when player isn't eating
        } else if (hungerBar.sliderValue > 0 && !player.GetComponent<PlayerController>().isEat) {
            isHungry = false;
            hungerBar.sliderValue -= Time.deltaTime * hungerBarReduceSpeed;

        // Sets the player to hungry if hunger bar reaches 0.
        } else if (hungerBar.sliderValue <= 0) {
            isHungry = true;
        }
    }

    private void eatProgress() {

        // Cannot decrease progress bar if player is not eating
        if (isPlayerEat) {

            // Continue eating and decrease the progress bar
            if (eatProgressBar.sliderValue > 0) {
                eatProgressBar.sliderValue -= Time.deltaTime * eatProgressSpeed;
                colliderControl = false;

            // When the bar is empty, reset values
            } else if (eatProgressBar.sliderValue <= 0) {

                // Remove UI buttons
                eatPanel.alpha = 0;
                eatButtonCollider.enabled = false;

                colliderControl = true;

				eatProgressBar.sliderValue = 1;
            }
        } else if (eatProgressBar.sliderValue > 0) {
            eatProgressBar.sliderValue = 1;
        }
    }

    private void stinkBombCooling () {

		// Fills at 0.01 a second: from 0.01 after a bomb to 0.98 takes 97 s, and from the starting
		// 0.95 it takes 3 s.
		if (stinkBombCooldownBar.sliderValue < .98f) {
			stinkBombCooldownBar.sliderValue += Time.deltaTime * .01f;
		} else if (stinkBombCooldownBar.sliderValue >= .98f) {
			stinkBombEnable.GetComponent<BoxCollider> ().enabled = true;
			stinkBombCooldownBar.sliderValue = 1;
		}
    }

    private void onCheck () {

        // Check if sprinting.
        if (runToggle != null) {
            // Runs every frame, passing the two speeds in an order that depends on the toggle,
            // together with the 0.1 transition rate.
            if (runToggle.isChecked) {
                player.GetComponent<PlayerController>().playerSpeed(walkSpeed, runSpeed, speedTransitionRate);
            } else {
                player.GetComponent<PlayerController>().playerSpeed(runSpeed, walkSpeed, speedTransitionRate);
            }
        }
    }

    /// <summary>
    /// NGUI sends OnClick to the button object, and the method branches on this GameObject's name,
    /// so the same script does different jobs on different buttons.
    /// </summary>
    void OnClick () {

        // If attack button is clicked, attack if player has energy.
        if (name.Equals("Attack1") && !player.GetComponent<PlayerController>().isAttack) {
            // The check uses the energy pool in points: with an attack cost of 5, at least 5
            // points must be left. The pool drops at once, and energyCheck lowers the slider
            // later.
            if ((playerUpdatedEnergy - attackEnergy) >= 0 ) {
                newEnergyValue = updateEnergy(attackEnergy, 0);
                player.GetComponent<PlayerController>().playerAttack();
                GameManager.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);
            }
        // Pause and exit the level if quit button is pressed
        } else if (name.Equals("ResetButton")) {
            gameObject.GetComponent<PauseResume> ().pauseGame ();
            GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELEXIT);
        // Scatter bees if sting bomb button is pressed
        } else if (name.Equals("StinkBombButton")) {
			// Looks up again any reference that is still null, so the button works on an instance
			// whose fields were not set.
			if (player == null) {
				player = GameObject.FindWithTag("Player");
			}

			if (stinkBombCooldownBar == null) {
				stinkBombCooldownBar = GameObject.FindWithTag ("StinkBombCooldown").GetComponent<UISlider>();
			}

			if (stinkBombEnable == null) {
				stinkBombEnable = GameObject.FindWithTag ("StinkBombEnable");
			}

			if (stinkBombCooldownBar.sliderValue > .98f && !player.GetComponent<PlayerController>().isAttack) {
				GameManager.Instance.ChangeState (GameManager.SoundState.STINGBOMBSOUND);
				// Drops the bar to 0.01 and disables the button collider; stinkBombCooling turns
				// the collider back on once the bar is at 0.98 again.
				stinkBombCooldownBar.sliderValue = .01f;
				stinkBombEnable.GetComponent<BoxCollider> ().enabled = false;
				player.GetComponent<PlayerController>().releaseStinkBomb();
            }
        }
    }

	void OnPress (bool down) {
        
        // Pressing starts eating and tells a honeycomb within 2.7 units to start shrinking
        // (getEaten(0)). Releasing stops it (getEaten(1)) and clears PlayerController.isEat. The
        // 2.7 range is wider than the 1.5 range at which HoneyCombController shows the button.
        if (name.Equals("EatButton")) {

            // If eat button is pressed
            if (down) {

                isPlayerEat = true;

                if (HoneyComb != null && Vector3.Distance (GameObject.FindWithTag ("Player").transform.position, HoneyComb.transform.position) < 2.7) {
                    HoneyComb.GetComponent<HoneyCombController> ().getEaten (0);
                }

                GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
                GameManager.Instance.ChangeState (GameManager.SoundState.PREYEATSOUND);

            // If eat button is released
            } else if (isPlayerEat) {

                if (HoneyComb != null && Vector3.Distance (GameObject.FindWithTag ("Player").transform.position, HoneyComb.transform.position) < 2.7) {
                    HoneyComb.GetComponent<HoneyCombController> ().getEaten (1);
                }

                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isEat = false;
                isPlayerEat = false;
            }
        }
    }

    /// <summary>
    /// HoneyCombController calls this with 0.8 on each frame that it shrinks.
    /// </summary>
    public void hungerGain(float gain) {
        newHungerValue = gain;
    }

    /// <summary>
    /// The pool drops right away through updateHealth; isPlayerHit lets healthCheck lower the
    /// slider and blocks regeneration until isPlayerHitFalse runs 0.5 s later.
    /// </summary>
    public void healthDecrease(float decrease) {
        isPlayerHit = true;

        newHealthValue = updateHealth (decrease, 0);

        Invoke ("isPlayerHitFalse", 0.5f);
    }

    /// <summary>
    /// Mode 0 subtracts change from the pool and returns the new fraction, for example 90 of 180
    /// points with change 18 returns 72/180 = 0.4. Any other mode returns the current fraction and
    /// then adds that frame's regeneration.
    /// </summary>
    private float updateHealth(float change, int mode) {
        float calculatedValue;

        if (mode == 0) {

            calculatedValue = (playerUpdatedHealth - change) / totalHealth;
            playerUpdatedHealth = playerUpdatedHealth - change;

        } else {
            
            calculatedValue = playerUpdatedHealth / totalHealth;
            playerUpdatedHealth += Time.deltaTime * healthRegenerateRate;
        }

        return calculatedValue;
    }

    /// <summary>
    /// Same scheme for energy: with a 119-point pool, an attack costing 5 returns 114/119 ≈ 0.958.
    /// </summary>
    private float updateEnergy(float change, int mode) {
        float calculatedValue;

        if (mode == 0) {

            calculatedValue = (playerUpdatedEnergy - change) / totalEnergy;
            playerUpdatedEnergy = playerUpdatedEnergy - change;

        } else {
            
            calculatedValue = playerUpdatedEnergy / totalEnergy;
            playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate;
        }

        return calculatedValue;
    }

    /// <summary>
    /// exp is a fraction of the bar; 0.456 shows as "46 %" because F0 rounds to a whole number.
    /// Missing references are looked up again first.
    /// </summary>
    public void expGain(float exp, int level) {

        if (expBar == null) {
            expBar =  GameObject.FindWithTag ("ExperienceBar").GetComponent<UISlider>();
            levelNumber = GameObject.FindWithTag ("LevelNumber").GetComponent<UILabel>();
            expPercentage = GameObject.FindWithTag ("ExperiencePercentage").GetComponent<UILabel>();
        }

        expBar.sliderValue = exp;
        expPercentage.text = (exp * 100).ToString ("F0") + " %";
    }

    private void isPlayerHitFalse() { 
        isPlayerHit = false;
    }
}
