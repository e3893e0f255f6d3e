/*
 * Tracks the player's experience and level, saves them through PreviewLabs.PlayerPrefs, and
 * applies the rewards of each level-up. Start builds the threshold table and then either writes
 * first-run defaults or restores saved values, and pushes the progress ratio to the EventHandler
 * on the object named "Attack1". saveExp adds points and loops through as many level-ups as those
 * points cover, then saves and reports progress once no further level is reached. State lives in
 * public static fields, so every instance shares it and other scripts can read it. saveExp depends
 * on Start having filled the table and found the player and the level label.
 */
using UnityEngine;

public class ExperienceManager : MonoBehaviour {

    private GameObject player;
    private GameObject levelUpEffect;
    private UILabel levelNumber;
    /// <summary>
    /// Points needed to leave each level, indexed by the current level; entry i holds 10 × (i +
    /// 1)², so level 0 needs 10 and level 3 needs 160.
    /// </summary>
    private float[] expLookupTable;
    private int totalExpLevels;

    /// <summary>
    /// expNeeded is the threshold for the current level, and remainingExpPoints is the excess
    /// carried over from the last level-up.
    /// </summary>
    public static int currentExpLevel = 0;
    public static float currentExpPoints;
    public static float remainingExpPoints;
    public static float expNeeded;
    public static float totalExpEarned;
    public static bool gameStarted;
    public static int currentQuest;

    /// <summary>
    /// Base stats and per-level increments, set in Start and used by saveExp to rebuild the health
    /// and energy totals.
    /// </summary>
    private float playerBaseHealth;
    private float playerBaseEnergy;

    private float healthUpgradeIncrement;
    private float energyUpgradeIncrement;

    // Use this for initialization
	void Start ()
	{
        playerBaseHealth = 100;
        playerBaseEnergy = 100;
        healthUpgradeIncrement = 20;
        energyUpgradeIncrement = 5;

        levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");
        levelNumber = GameObject.FindWithTag("LevelNumber").GetComponent<UILabel>();

	    player = GameObject.FindWithTag("Player");

	    totalExpLevels = 20;
	    expLookupTable = new float[totalExpLevels];
	    expLookupTable[0] = 10;
	    expLookupTable[1] = 40; 
	    expLookupTable[2] = 90;
	    expLookupTable[3] = 160;
	    expLookupTable[4] = 250;
	    expLookupTable[5] = 360;
	    expLookupTable[6] = 490;
	    expLookupTable[7] = 640;
	    expLookupTable[8] = 810;
	    expLookupTable[9] = 1000;
	    expLookupTable[10] = 1210;
	    expLookupTable[11] = 1440;
	    expLookupTable[12] = 1690;
	    expLookupTable[13] = 1960;
	    expLookupTable[14] = 2250;
	    expLookupTable[15] = 2560;
	    expLookupTable[16] = 2890;
	    expLookupTable[17] = 3240;
	    expLookupTable[18] = 3610;
	    expLookupTable[19] = 4000;

        // The "gameStarted" flag records whether defaults were ever saved; on first run every
        // value is reset, written and flushed, so later runs take the load branch.
        if(!PreviewLabs.PlayerPrefs.GetBool("gameStarted"))
        {
            gameStarted = true;
            currentExpLevel = 0;
            currentExpPoints = 0;
            remainingExpPoints = 0;
            expNeeded = expLookupTable[0];
            totalExpEarned = 0f;
            GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints/expNeeded, currentExpLevel);
            PreviewLabs.PlayerPrefs.SetBool("gameStarted", gameStarted);
            PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
            PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
            PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
            // currentQuest is saved with whatever value the static field holds at this point.
            PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);
            PreviewLabs.PlayerPrefs.Flush();

        }
        else
        {
            currentExpLevel = PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
            currentExpPoints = PreviewLabs.PlayerPrefs.GetFloat("currentExpPoints");
            remainingExpPoints = PreviewLabs.PlayerPrefs.GetFloat("remainingExpPoints");
            expNeeded = PreviewLabs.PlayerPrefs.GetFloat("expNeeded");
            totalExpEarned = PreviewLabs.PlayerPrefs.GetFloat("totalExpEarned");
            // The current static value is passed as the fallback, used when no quest has been
            // saved.
            currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest", currentQuest);
            GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints/expNeeded, currentExpLevel);
            // Speeds grow by level / 20, so level 10 adds 0.5; the 20f keeps the division in
            // floats.
            Constants.updatedHareSpeed = Constants.baseHareSpeed + ( currentExpLevel / 20f);
            Constants.updatedRatSpeed = Constants.baseRatSpeed + ( currentExpLevel / 20f);
        }

        
	}

    /// <summary>
    /// Compares for exact equality, which works because saveExp raises the level one step at a time
    /// and calls this after each step. No unlock level is skipped even when one gain covers several
    /// levels.
    /// </summary>
    private void checkAnimalUnlock()
    {
        if (currentExpLevel == Constants.lionUnlockLevel)
        {
            UserPrefs.isLionUnlock = true;
            AnimalUnlockManger lionManagerComponent = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            lionManagerComponent.ActivateLion();
            UserPrefs.Save();
        }

        if (currentExpLevel == Constants.snakeUnlockLevel)
        {
            UserPrefs.isSnakeUnlock = true;
            AnimalUnlockManger snakeManagerComponent = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            snakeManagerComponent.ActivateSnake();
            UserPrefs.Save();
        }

        if (currentExpLevel == Constants.elephantUnlockLevel)
        {
            UserPrefs.isElephantUnlock = true;
            AnimalUnlockManger elephantManagerComponent = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            elephantManagerComponent.ActivateElephant();
            UserPrefs.Save();
        }

        if (currentExpLevel == Constants.rhinoUnlockLevel)
        {
            UserPrefs.isRhinoUnlock= true;
            AnimalUnlockManger rhinoManagerComponent = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            rhinoManagerComponent.ActivateRhino();
            UserPrefs.Save();
        }
    }
    public void saveExp(int expPoints)
    {
        // Once the level reaches totalExpLevels (20), further gains are ignored entirely,
        // including in totalExpEarned.
        if(currentExpLevel < totalExpLevels)
        {
        
            // Gained points are multiplied by questIterations + 1, so 5 points with 2 iterations
            // add 15.
            currentExpPoints += (expPoints * (UserPrefs.questIterations + 1));
            totalExpEarned += (expPoints * (UserPrefs.questIterations + 1));

            // Each pass either takes one level-up and loops again, or saves progress and exits. At
            // level 0 with 0 points, a gain of 25 passes 25 − 10 ≥ 0 and reaches level 1 with 15
            // carried over against 40 needed; the next pass then reports 15/40 = 0.375 and stops.
            while(true)
            {
                // level up
                if(currentExpLevel < totalExpLevels && (currentExpPoints - expNeeded ) >= 0)
                {
                    currentExpLevel++;
                    checkAnimalUnlock();
                    // Skips the ad on the first level-up, the one to level 1.
                    if (currentExpLevel > 1)
                    {
                        SingeltonBase<AdsManager>.Instance.DisplayAd();
                    }
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelNumber:: " + currentExpLevel);

                    Constants.updatedRatSpeed = Constants.baseRatSpeed + (currentExpLevel / 20f);
                    Constants.updatedHareSpeed = Constants.baseHareSpeed + (currentExpLevel / 20f);
                    Instantiate(Resources.Load("SubMenus/LevelComplete"));
                    Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
                    // Health is base + 10 per bought health bar + 20 per level, so level 3 with 2
                    // bars gives 100 + 20 + 60 = 180.
                    GameObject.Find("Attack1").GetComponent<EventHandler>().playerUpdatedHealth = playerBaseHealth
                                                                                                  + (UserPrefs.HealthBarCounter * 10) 
                                                                                                  + (healthUpgradeIncrement * (currentExpLevel));
                    GameObject.Find("Attack1").GetComponent<EventHandler>().totalHealth = playerBaseHealth
                                                                                                  + (UserPrefs.HealthBarCounter * 10)
                                                                                                  + (healthUpgradeIncrement * (currentExpLevel));

                    // Energy adds 2 per bought energy bar plus 5 plus the level itself, so level 3
                    // with 1 bar gives 100 + 2 + 8 = 110.
                    GameObject.Find("Attack1").GetComponent<EventHandler>().playerUpdatedEnergy = playerBaseEnergy
                                                                                                  + (UserPrefs.EnergyBarCounter * 2)
                                                                                                  + (energyUpgradeIncrement + (1 * currentExpLevel));
                    GameObject.Find("Attack1").GetComponent<EventHandler>().totalEnergy = playerBaseEnergy
                                                                                                  + (UserPrefs.EnergyBarCounter * 2)
                                                                                                  + (energyUpgradeIncrement + (1 * currentExpLevel));

                    
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
                    // Carries the excess above the threshold into the new level's points.
                    remainingExpPoints = currentExpPoints - expNeeded;
                    currentExpPoints = 0;
                    currentExpPoints += remainingExpPoints;
                    if (currentExpLevel < totalExpLevels)
                    {
                        expNeeded = expLookupTable[currentExpLevel];
                    }
                    else
                    {
                        // After the last table entry the level is capped; points and threshold are
                        // both 1, so the progress ratio shows full, and the totalExpLevels guards
                        // stop any further gains.
                        currentExpPoints = 1;
                        expNeeded = 1;   
                    }
                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PreviewLabs.PlayerPrefs.Flush();
					// The label text is read back from the saved prefs rather than taken from
					// currentExpLevel.
					levelNumber.text =  PreviewLabs.PlayerPrefs.GetInt("currentExpLevel").ToString();
                    
                }
                else
                {
                    // Progress is reported as a 0–1 fraction of the current threshold before
                    // saving.
                    GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints/expNeeded, currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
                    PreviewLabs.PlayerPrefs.Flush();
                    break;
                }

            }
        }
    }

    /// <summary>
    /// saveQuest and loadQuest only move currentQuest between the static field and the prefs store;
    /// loadQuest keeps the in-memory value when none is saved.
    /// </summary>
    public void saveQuest()
    {
        PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void loadQuest()
    {
        currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest", currentQuest);
    }

}
