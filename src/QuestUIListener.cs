/*
 * Shows the progress of the current quest in up to three icon and counter rows, plus an optional
 * special-quest line. Start has ExperienceManager load the quest, writes the quest number and
 * reward, then calls setUIComponents, which turns ExperienceManager.currentQuest into sprite names
 * and "count / target" text from the public counters. Other code raises those counters;
 * setCountsToDefaults zeros them and shows a next-quest banner that ResetText hides 5 seconds
 * later. BlinkQuestPanel only raises a flag, and Update plus a chain of Invoke calls do the
 * blinking.
 */
using UnityEngine;

public class QuestUIListener : MonoBehaviour {

	public UIFilledSprite image_1, image_2, image_3;
	public UILabel lbl_1, lbl_2, lbl_3;
	public UILabel lbl_reward;
	public GameObject panel_nextQuest;
	public UILabel lbl_nextQuest;
	public UILabel lbl_questNumber;
	public UILabel lbl_specialQuest;
	public UIPanel panel_specialQuest;
	public UIPanel panel_1,panel_2,panel_3;
	/// <summary>
	/// Counters that setUIComponents displays; they are public so other code can raise them, and
	/// setCountsToDefaults sets each one to 0.
	/// </summary>
	public int ratCount, hareCount, anacondaCount,wildCatCount,foxCount,deerCount,wolfCount,lionCount,lionessCount,bearCount,zebraCount,buffaloCount,carrionCount,beehiveCount;
	/// <summary>
	/// Blink state: isBlink means a run is active, fadePanel means a dim-and-restore step is
	/// pending, and stopBlink means the 5 s stop is already scheduled.
	/// </summary>
	private bool isBlink;
	private bool fadePanel;
	private bool stopBlink;
	// Use this for initialization
	void Start () {
		isBlink = false;
		fadePanel = false;
		stopBlink = false;
		// loadQuest runs first because the labels below and setUIComponents read
		// ExperienceManager.currentQuest. The index is zero-based: at index 2 the labels read
		// "Quest: 3 / " plus the total, and "Reward:  30 XP".
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest();
		lbl_questNumber.GetComponent<UILabel>().text = "Quest: " + (ExperienceManager.currentQuest+1) + " / " + Constants.totalQuests;
		lbl_reward.GetComponent<UILabel>().text =  "Reward:  " + 10*(ExperienceManager.currentQuest+1) +" XP";
		setUIComponents();
	}
	
	// Update is called once per frame
	void Update () {
		// Each blink cycle takes one second. The panel drops to 0.5 alpha here, ResetFadePanel
		// restores 1 after 0.5 s, and SetFadePanel re-arms after another 0.5 s. StopBlinking ends
		// the run after 5 s.
		if(isBlink)
		{
			if(!stopBlink)
			{
				Invoke("StopBlinking",5f);
				stopBlink = true;
			}
			// The fadePanel flag stops a new fade Invoke from being scheduled on every frame
			// while one is pending.
			if(!fadePanel)
			{
				// Dims this object's own UIPanel, not the panels of the quest rows.
				gameObject.GetComponent<UIPanel>().alpha = 0.5f;
				fadePanel = true;
				Invoke("ResetFadePanel", 0.5f);
			}
		}
	}
	void ResetFadePanel()
	{
		gameObject.GetComponent<UIPanel>().alpha = 1f;
		Invoke("SetFadePanel",0.5f);
	}
	void SetFadePanel()
	{
		fadePanel = false;
	}
	void StopBlinking()
	{
		// A ResetFadePanel that is already queued still runs after this, so the panel always ends
		// back at alpha 1.
		isBlink = false;
		stopBlink = false;
	}
	/// <summary>
	/// Rows are shown or hidden through panel alpha, and no case sets every panel, so a case keeps
	/// whatever the previous call left. For example, case 4 touches neither panel_3 nor
	/// panel_specialQuest. The target number exists only in the label text, as in "1 / 2". An index
	/// outside 0 to 19 matches no case and leaves the display as it was.
	/// </summary>
	public void setUIComponents()
	{
		switch (ExperienceManager.currentQuest)
		{
			case 0:
				image_1.spriteName = "mouse";
				lbl_1.GetComponent<UILabel>().text = ratCount+" / 1";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 1:
				image_1.spriteName = "rabbit";
				lbl_1.GetComponent<UILabel>().text = hareCount+" / 1";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 2:
				image_1.spriteName = "honeycomb";
				lbl_1.GetComponent<UILabel>().text = beehiveCount+" / 1";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				panel_specialQuest.alpha = 1 ;
				lbl_specialQuest.GetComponent<UILabel>().text = "Search and\\neat honeycomb";
				break;
			case 3:
				image_1.spriteName = "fox";
				lbl_1.GetComponent<UILabel>().text = foxCount + " / 1";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				panel_specialQuest.alpha = 0 ;
				break;
			case 4:
				image_1.spriteName = "fox";
				lbl_1.GetComponent<UILabel>().text = foxCount+" / 1";
				panel_2.alpha = 1 ;
				lbl_2.GetComponent<UILabel>().text  = ratCount + " / 2";
				image_2.spriteName = "mouse";
				break;
			case 5:
				image_1.spriteName = "deer";
				lbl_1.GetComponent<UILabel>().text = deerCount+" / 1";
				panel_2.alpha = 1 ;
				lbl_2.GetComponent<UILabel>().text  = foxCount + " / 1";
				image_2.spriteName = "fox";
				break;
			case 6:
				// Cases 6 and 11 start their burrow quest with Constants.isDiggingDone cleared.
				Constants.isDiggingDone = false;
				image_1.spriteName = "burrow";
				lbl_1.GetComponent<UILabel>().text = ratCount+" / 1";
				panel_specialQuest.alpha = 1 ;
				lbl_specialQuest.GetComponent<UILabel>().text = "Dig burrows and eat a rat";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 7:
				panel_specialQuest.alpha = 0 ;
				image_1.spriteName = "cat";
				lbl_1.GetComponent<UILabel>().text = wildCatCount+" / 1";
				panel_2.alpha = 1 ;
				lbl_2.GetComponent<UILabel>().text  = hareCount + " / 1";
				image_2.spriteName = "rabbit";
				break;
			case 8:
				image_1.spriteName = "snake";
				lbl_1.GetComponent<UILabel>().text = anacondaCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "wolf";
				lbl_2.GetComponent<UILabel>().text  = wolfCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "mouse";
				lbl_3.GetComponent<UILabel>().text  = ratCount + " / 1";
				break;
			// Carrion quests reuse the deer icon but count carrionCount, not deerCount.
			case 9:
				image_1.spriteName = "deer";
				lbl_1.GetComponent<UILabel>().text = carrionCount+" / 1";
				panel_specialQuest.alpha = 1 ;
				lbl_specialQuest.GetComponent<UILabel>().text = "Snatch and eat\\ncarrion from Lion";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 10:
				panel_specialQuest.alpha = 0 ;
				panel_1.alpha = 1 ;
				image_1.spriteName = "lion";
				lbl_1.GetComponent<UILabel>().text = lionCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "fox";
				lbl_2.GetComponent<UILabel>().text  = foxCount + " / 1";
				break;
			case 11:
				Constants.isDiggingDone = false;
				image_1.spriteName = "burrow";
				lbl_1.GetComponent<UILabel>().text = hareCount+" / 1";
				panel_specialQuest.alpha = 1 ;
				lbl_specialQuest.GetComponent<UILabel>().text = "Dig burrows and eat\\nhare ";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 12:
				panel_specialQuest.alpha = 0 ;
				panel_1.alpha = 1 ;
				image_1.spriteName = "lioness";
				lbl_1.GetComponent<UILabel>().text = lionessCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "deer";
				lbl_2.GetComponent<UILabel>().text  = deerCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "fox";
				lbl_3.GetComponent<UILabel>().text  = foxCount + " / 1";
				break;
			case 13:
				panel_1.alpha = 1 ;
				image_1.spriteName = "bear";
				lbl_1.GetComponent<UILabel>().text = bearCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "wolf";
				lbl_2.GetComponent<UILabel>().text  = wolfCount +  " / 1";
				panel_3.alpha = 0 ;
				break;
			case 14:
				image_1.spriteName = "deer";
				lbl_1.GetComponent<UILabel>().text = carrionCount+" / 1";
				panel_specialQuest.alpha = 1 ;
				lbl_specialQuest.GetComponent<UILabel>().text = "Snatch and eat\\ncarrion from Lion";
				panel_2.alpha = 0 ;
				panel_3.alpha = 0 ;
				break;
			case 15:
				panel_specialQuest.alpha = 0 ;
				panel_1.alpha = 1 ;
				image_1.spriteName = "buffalo";
				lbl_1.GetComponent<UILabel>().text = buffaloCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "lioness";
				lbl_2.GetComponent<UILabel>().text  = lionessCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "cat";
				lbl_3.GetComponent<UILabel>().text  = wildCatCount + " / 1";
				break;
			case 16:
				panel_1.alpha = 1 ;
				image_1.spriteName = "zebra";
				lbl_1.GetComponent<UILabel>().text = zebraCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "snake";
				lbl_2.GetComponent<UILabel>().text  = anacondaCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "deer";
				lbl_3.GetComponent<UILabel>().text  = deerCount + " / 2";
				break;
			case 17:
				panel_1.alpha = 1 ;
				image_1.spriteName = "buffalo";
				lbl_1.GetComponent<UILabel>().text = buffaloCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "bear";
				lbl_2.GetComponent<UILabel>().text  = bearCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "fox";
				lbl_3.GetComponent<UILabel>().text  = foxCount + " / 1";
				break;
			case 18:
				panel_1.alpha = 1 ;
				image_1.spriteName = "lion";
				lbl_1.GetComponent<UILabel>().text = lionCount+" / 1";
				panel_2.alpha = 1 ;
				image_2.spriteName = "zebra";
				lbl_2.GetComponent<UILabel>().text  = zebraCount + " / 1";
				panel_3.alpha = 1 ;
				image_3.spriteName = "cat";
				lbl_3.GetComponent<UILabel>().text  = wildCatCount + " / 2";
				break;
			case 19:
				panel_1.alpha = 1 ;
				image_1.spriteName = "bear";
				lbl_1.GetComponent<UILabel>().text = bearCount+" / 2";
				panel_2.alpha = 1 ;
				image_2.spriteName = "lioness";
				lbl_2.GetComponent<UILabel>().text  = lionessCount + " / 2";
				panel_3.alpha = 1 ;
				image_3.spriteName = "buffalo";
				lbl_3.GetComponent<UILabel>().text  = buffaloCount + " / 2";
				break;
		}
	}

	/// <summary>
	/// A call while a run is active changes nothing; the first call after StopBlinking starts a
	/// fresh 5 s run.
	/// </summary>
	public void BlinkQuestPanel()
	{
		if(!isBlink)
		{
			isBlink=true;
		}
	}
	/// <summary>
	/// Meant to run after currentQuest has moved on: it rebuilds the quest and reward labels from
	/// the new index and zeros every counter. It does not call setUIComponents, so the rows keep
	/// their old text until that is called.
	/// </summary>
	public void setCountsToDefaults()
	{


		NGUITools.SetActive(panel_nextQuest,true);
		// Fades the banner label in over 1 s; the Invoke below runs ResetText 5 s later.
		TweenAlpha.Begin(lbl_nextQuest.GetComponent<UILabel>().gameObject,1,2);
		lbl_reward.GetComponent<UILabel>().text =  "Reward:  " + 10*(ExperienceManager.currentQuest+1) +" XP";
		lbl_questNumber.GetComponent<UILabel>().text = "Quest: " + (ExperienceManager.currentQuest+1) + " / " + Constants.totalQuests;
		ratCount=0;
		hareCount=0;
		anacondaCount=0;
		wildCatCount=0;
		foxCount=0;
		deerCount=0;
		wolfCount=0;
		lionCount=0;
		bearCount=0;
		zebraCount=0;
		buffaloCount=0;
		carrionCount=0;
		beehiveCount=0;
		lionessCount = 0;
		Constants.isDiggingDone = false;
		Invoke("ResetText",5);
	}
	void ResetText()
	{
		// A zero-length tween applies alpha 1 at once, before the banner panel is deactivated.
		TweenAlpha.Begin(lbl_nextQuest.GetComponent<UILabel>().gameObject, 0f, 1f);


		NGUITools.SetActive(panel_nextQuest,false);
	}
}
