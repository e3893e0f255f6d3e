/*
 * Runs kill quests: each quest index holds a list of prey names, and each kill of a listed prey
 * counts one off until the quest is done. Start fills every list and then calls setQuestCount,
 * which copies the current quest's list into selectedQuest and sets Constants.currentQuestCount
 * from its length. updateQuest is called per kill: it matches the name, bumps the panel counter
 * through setQuestUI, and on completion grants experience and coins, advances
 * ExperienceManager.currentQuest and loads the next quest, wrapping to quest 0 through
 * resetGameQuests after the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class QuestManager : MonoBehaviour {

	public UILabel questText;
	/// <summary>
	/// One list of required prey names per quest, indexed by ExperienceManager.currentQuest; a name
	/// listed twice must be killed twice.
	/// </summary>
	public List<string> []questInfo= new List<string>[Constants.totalQuests];	
	/// <summary>
	/// Working copy of the current quest's list; entries are removed as they are killed, so
	/// questInfo itself stays intact.
	/// </summary>
	private List<string> selectedQuest;
	
	
	/// <summary>
	/// spawnCarrion picks index 0, 1 or 2 here, so this array needs at least three entries.
	/// </summary>
	public GameObject[] snatchQuestSpawnLocArr;
	public GameObject meatSnatchLion;
	public GameObject meatSnatchBear;
	
	void Start () {

		for (int i = 0; i < Constants.totalQuests; i++) {
			questInfo[i] = new List<string>();
			loadQuest(i);
		}
		
		setQuestCount();
	}
	
	/// <summary>
	/// Only cases 0 to 19 add names; any other index leaves its list empty, giving that quest a
	/// count of zero.
	/// </summary>
	void loadQuest (int questNumber)
	{
		switch (questNumber) {
		case 0:
			questInfo[0].Add("Rat");
			break;
		case 1:
			questInfo[1].Add("Hare");
			break;
		case 2:
			questInfo[2].Add("BeeHive");
			break;
		case 3:
			questInfo[3].Add("Fox");
			break;
		case 4:
			questInfo[4].Add("Fox");
			questInfo[4].Add("Rat");
			questInfo[4].Add("Rat");
			break;
		case 5:
			questInfo[5].Add("Deer");
			questInfo[5].Add("Fox");
			break;
		case 6:
			questInfo[6].Add("Rat");
			break;
		case 7:
			questInfo[7].Add("WildCat");
			questInfo[7].Add("Hare");
			break;
		case 8:
			questInfo[8].Add("Anaconda");
			questInfo[8].Add("Wolf");
			questInfo[8].Add("Rat");
			break;
		case 9:
			questInfo[9].Add("Carrion");
			break;
		case 10:
			questInfo[10].Add("Lion");
			questInfo[10].Add("Fox");
			break;
		case 11:
			questInfo[11].Add("Hare");
			break;
		case 12:
			questInfo[12].Add("Lioness");
			questInfo[12].Add("Deer");
			questInfo[12].Add("Fox");
			break;
		case 13:
			questInfo[13].Add("Bear");
			questInfo[13].Add("Wolf");
			break;
		case 14:
			questInfo[14].Add("Carrion");
			break;
		case 15:
			questInfo[15].Add("Buffalo");
			questInfo[15].Add("Lioness");
			questInfo[15].Add("WildCat");		
			break;
		case 16:
			questInfo[16].Add("Zebra");
			questInfo[16].Add("Anaconda");
			questInfo[16].Add("Deer");
			questInfo[16].Add("Deer");		
			break;
		case 17:
			questInfo[17].Add("Buffalo");
			questInfo[17].Add("Bear");
			questInfo[17].Add("Fox");			
			break;
		case 18:
			questInfo[18].Add("Lion");
			questInfo[18].Add("Zebra");
			questInfo[18].Add("WildCat");
			questInfo[18].Add("WildCat");			
			break;
		case 19:
			questInfo[19].Add("Bear");
			questInfo[19].Add("Lioness");
			questInfo[19].Add("Buffalo");
			questInfo[19].Add("Lioness");
			questInfo[19].Add("Buffalo");
			questInfo[19].Add("Bear");
			break;
		}
	}
	
	public void updateQuest (string preyName)
	{
		QuestUIListener questPanel = GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ();
		
		// remove Clone from prey name bcz we instantiate prefabs of animals (quest items in inventory have same names)
		string toDelete = "(Clone)";
		// Strips the first "(Clone)" only, e.g. "Rat(Clone)" becomes "Rat"; a name without it
		// passes through unchanged.
		int index = preyName.IndexOf(toDelete);		
		string killedPrey = (index < 0) ? preyName : preyName.Remove(index, toDelete.Length);
		
		if (selectedQuest.Any(s => s.Equals(killedPrey))) {
			// Quests 6 and 11 accept kills only after Constants.isDiggingDone is set; before that
			// the method returns here and also skips the completion check below.
			if (ExperienceManager.currentQuest == 6 || ExperienceManager.currentQuest == 11) {
				if (!Constants.isDiggingDone) {
					return;
				}
			}
			Constants.currentQuestCount -= 1;
			setQuestUI(killedPrey);
			// Removes just one matching entry, so in quest 4 (Fox, Rat, Rat) the first Rat kill
			// leaves one Rat still required; breaking right after Remove ends the loop before it
			// steps on the changed list.
			foreach (string p in selectedQuest ) {
				if (p.Equals(killedPrey)) {
					selectedQuest.Remove (p);
					break;
				}
			}
		}
		
		// Runs on every call, even when the prey did not match, so any quest whose count is
		// already zero or below completes on the next kill.
		if (Constants.currentQuestCount <= 0) {
			if (ExperienceManager.currentQuest == 0) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial::Quest1::KillRabbit");
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);

			// Experience grows with the quest index read before the increment: quest 0 gives 10,
			// quest 4 gives 50.
			int exp = 10 * (ExperienceManager.currentQuest + 1);
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(exp);
			ExperienceManager.currentQuest = ExperienceManager.currentQuest + 1;
			
			questPanel.SendMessage ("BlinkQuestPanel");
			// currentQuest now counts the quests done: the first has its own event above.
			if (ExperienceManager.currentQuest > 1) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial::Quest" + ExperienceManager.currentQuest + "::Complete");
			}
			UserPrefs.totalCoins += 10;
			UserPrefs.Save();
			// After the last quest the index wraps to 0; resetGameQuests saves and reloads, and
			// the lines below then save and reload a second time.
			if (ExperienceManager.currentQuest >= Constants.totalQuests) {
				resetGameQuests();
			}
			
			// The save and load through ExperienceManager must come before setQuestCount, which
			// reads ExperienceManager.currentQuest to pick the new list.
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveQuest();
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest();
			setQuestCount();
			questPanel.setCountsToDefaults();
			questPanel.setUIComponents();
			
		}
		   
	}	
	
	private void spawnCarrion() {
		// Random.Range with integers excludes the upper bound, so the location is 0 to 2 and the
		// animal is 0 (lion) or 1 (bear).
		int spawnLocId = Random.Range(0, 3);		
		int animalId = Random.Range(0, 2);
		
		GameObject objectToSpawn;
		
		if (animalId == 0) {
			objectToSpawn = meatSnatchLion;
		}
		else {
			objectToSpawn = meatSnatchBear;
		}
		
		Instantiate(objectToSpawn, snatchQuestSpawnLocArr[spawnLocId].transform.position, Quaternion.identity);
	}
	
	public void setQuestCount() {
		List<string> currentQuest = questInfo[ExperienceManager.currentQuest];
		Constants.currentQuestCount = currentQuest.Count;
		// A new list, so the removals in updateQuest never change the stored quest in questInfo.
		selectedQuest = new List<string>(currentQuest);
		
		// Quests 9 and 14 ask for Carrion, so entering either of them spawns one meat-snatching
		// lion or bear.
		if (ExperienceManager.currentQuest == 9 || ExperienceManager.currentQuest == 14) {
			spawnCarrion();
		}
	}

	private void resetGameQuests() {
		ExperienceManager.currentQuest = 0;
		// Counts how many times the full quest chain has been completed before starting over.
		UserPrefs.questIterations++;
		
		QuestUIListener questPanel = GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ();
		
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveQuest();
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest();
		setQuestCount();
		questPanel.setCountsToDefaults();
		questPanel.setUIComponents();
		
		UserPrefs.Save();
	}
	
	/// <summary>
	/// Adds one to the panel counter that matches the prey name; "Mouse" and unknown names change
	/// no counter, but the panel is still refreshed.
	/// </summary>
	private void setQuestUI (string killedPrey){
		QuestUIListener questPanel = GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ();
		if (killedPrey.Equals ("Rat")) {
			questPanel.ratCount += 1;
		} else if (killedPrey.Equals ("Hare")) {
			questPanel.hareCount += 1;
		} else if (killedPrey.Equals ("Mouse")) {
		} else if (killedPrey.Equals("WildCat")) {
			questPanel.wildCatCount +=1;
		} else if (killedPrey.Equals("Fox")) {
			questPanel.foxCount +=1;
		} else if (killedPrey.Equals("Wolf")) {
			questPanel.wolfCount +=1;
		} else if (killedPrey.Equals("Deer")) {
			questPanel.deerCount +=1;
		} else if (killedPrey.Equals("Anaconda")) {
			questPanel.anacondaCount +=1;
		} else if (killedPrey.Equals("Lion")) {
			questPanel.lionCount +=1;
		} else if (killedPrey.Equals("Lioness")) {
			questPanel.lionessCount +=1;
		} else if (killedPrey.Equals("Bear")) {
			questPanel.bearCount +=1;
		} else if (killedPrey.Equals("Zebra")) {
			questPanel.zebraCount +=1;
		} else if (killedPrey.Equals("Buffalo")) {
			questPanel.buffaloCount +=1;
		} else if (killedPrey.Equals("Carrion")) {
			questPanel.carrionCount +=1;
		} else if (killedPrey.Equals("BeeHive")) {
			questPanel.beehiveCount +=1;
		}
		
		questPanel.setUIComponents();
	}
}
