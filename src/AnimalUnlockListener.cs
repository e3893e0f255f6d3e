/*
 * Runs the animal unlock screen, with one copy of this component on each of its buttons, and
 * OnClick picks its branch from the GameObject's name. Animal buttons store the chosen id (1 lion,
 * 2 elephant, 3 rhino, 4 snake) in the shared Constants.currentUnlockAnimalId and redraw the
 * detail panel through ShowDetail. The purchase button reads that id back and passes it to
 * UnlockAnimal. UnlockAnimal either pays with coins from UserPrefs, saves, refreshes the
 * remaining-unlock label and calls the manager's Activate method, or falls back to a GameManager
 * package purchase. Start selects the snake and hides the lock overlays of animals already
 * unlocked.
 */
using UnityEngine;

public class AnimalUnlockListener : MonoBehaviour {

	/// <summary>
	/// Found by tag in Start; UnlockAnimal calls its matching Activate method after a coin purchase
	/// succeeds.
	/// </summary>
	AnimalUnlockManger animalUnlockManager;
	/// <summary>
	/// Label found by tag "LevelNumber"; UnlockAnimal writes UserPrefs.remainingUnlockAnimal into
	/// it after each coin unlock.
	/// </summary>
	UILabel levelNumber;

	/// <summary>
	/// Its child UISprite shows the selected animal's picture, and ShowDetail switches its sprite
	/// name.
	/// </summary>
	public GameObject showSprites;
	public GameObject unlockButton;

	public UILabel priceLabel;
	public UILabel unlockDescriptionLabel;

	/// <summary>
	/// Shown together with unlockButton and the price text while the selected animal is locked, and
	/// hidden once it is unlocked; ShowDetail switches all of them as one group.
	/// </summary>
	public GameObject lockedSprite;
	public GameObject coinsSprite;

	/// <summary>
	/// Per-animal lock overlays; once showUnlockSprites or ShowDetail hides one, nothing in this
	/// class shows it again.
	/// </summary>
	public GameObject lionLockedSprite;
	public GameObject elephantLockedSprite;
	public GameObject rhinoLockedSprite;
	public GameObject snakeLockedSprite;

	// Use this for initialization
	void Start () 
	{
		// Every instance runs this, so each button's Start resets the selection to the snake (id
		// 4) and redraws its details. Both lookups need an active object carrying the tag.
		levelNumber = GameObject.FindWithTag("LevelNumber").GetComponent<UILabel>();
		animalUnlockManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
		Constants.currentUnlockAnimalId = 4;
		ShowDetail(4);

		showUnlockSprites();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Hides the overlay of each animal whose UserPrefs flag is set; it never re-activates one, so
	/// locked animals keep the state the scene gave them.
	/// </summary>
	void showUnlockSprites()
	{
		if(UserPrefs.isLionUnlock)
		{
			lionLockedSprite.SetActive(false);
		}

		if(UserPrefs.isElephantUnlock)
		{
			elephantLockedSprite.SetActive(false);
		}
		
		if(UserPrefs.isSnakeUnlock)
		{
			snakeLockedSprite.SetActive(false);
		}
		
		if(UserPrefs.isRhinoUnlock)
		{
			rhinoLockedSprite.SetActive(false);
		}

	}


	/// <summary>
	/// Fallback when coins are short: ids 1 to 4 all request the same package identifier from
	/// GameManager, and any other id makes no call. It reads the shared selection rather than
	/// UnlockAnimal's argument, though the purchase button passes that same value.
	/// </summary>
	void CheckForPackageReq()
	{
		switch (Constants.currentUnlockAnimalId)
		{
		case 1:
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
		case 2:
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
		case 3:
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
		case 4:
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
		}
	}

	/// <summary>
	/// Coin unlock for ids 1 to 4. Each case compares the balance with that animal's price in
	/// Constants, then deducts it, sets the unlocked flag and decrements the remaining count before
	/// calling UserPrefs.Save, so all three changes are saved together. With 1200 coins and a price
	/// of 500 the balance becomes 700. ShowDetail runs last to hide the price and button. Other ids
	/// do nothing.
	/// </summary>
	void UnlockAnimal(int id)
	{
		Debug.LogError("Unlocking the animal "+id);
		switch (id) 
		{
		case 1:
			if(UserPrefs.totalCoins>=Constants.lionUnlockPrice)
			{
				UserPrefs.totalCoins -= Constants.lionUnlockPrice;
				UserPrefs.isLionUnlock = true;
				UserPrefs.remainingUnlockAnimal--;
				UserPrefs.Save();
				levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
				animalUnlockManager.ActivateLion();
				ShowDetail(1);
			}
			else
			{
				// Short of coins: nothing is deducted or saved, and the package path is tried
				// instead.
				CheckForPackageReq();
			}
			break;
		case 2:
			if(UserPrefs.totalCoins>=Constants.elephantUnlockPrice)
			{
				UserPrefs.totalCoins -= Constants.elephantUnlockPrice;
				UserPrefs.isElephantUnlock = true;
				UserPrefs.remainingUnlockAnimal--;
				UserPrefs.Save();
				levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
				animalUnlockManager.ActivateElephant();
				ShowDetail(2);
			}else
			{
				CheckForPackageReq();
			}
			break;
		case 3:
			if(UserPrefs.totalCoins>=Constants.rhinoUnlockPrice)
			{
				UserPrefs.totalCoins -= Constants.rhinoUnlockPrice;
				UserPrefs.isRhinoUnlock = true;
				UserPrefs.remainingUnlockAnimal--;
				UserPrefs.Save();
				levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
				animalUnlockManager.ActivateRhino();
				ShowDetail(3);
			}else
			{
				CheckForPackageReq();
			}
			break;
		case 4:
			if(UserPrefs.totalCoins>=Constants.snakeUnlockPrice)
			{
				UserPrefs.totalCoins -= Constants.snakeUnlockPrice;
				UserPrefs.isSnakeUnlock = true;
				UserPrefs.remainingUnlockAnimal--;
				UserPrefs.Save();
				levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
				animalUnlockManager.ActivateSnake();
				ShowDetail(4);
			}else
			{
				CheckForPackageReq();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Called by NGUI when this object is clicked. Behaviour is tied to the object names in the
	/// scene, so a renamed button matches no branch. The purchase check is a separate if, but since
	/// the names differ, at most one branch runs.
	/// </summary>
	void OnClick()
	{
		if(this.name.Equals("btnSnake"))
		{
			Constants.currentUnlockAnimalId = 4;
			ShowDetail(4);
		}
		else if(this.name.Equals("btnLion"))
		{
			Constants.currentUnlockAnimalId = 1;
			ShowDetail(1);
		}
		else if(this.name.Equals("btnRhino"))
		{
			Constants.currentUnlockAnimalId = 3;
			ShowDetail(3);
		}
		else if (this.name.Equals("btnElephant"))
		{
			Constants.currentUnlockAnimalId = 2;
			ShowDetail(2);
		}

		if(this.name.Equals("btnPurchase"))
		{
			Debug.LogError("unlock animals");
			// Uses the selection left by the last animal button click, or 4 from Start.
			UnlockAnimal(Constants.currentUnlockAnimalId);
		}
	}

	/// <summary>
	/// Redraws the detail panel for one animal. Each case sets the preview sprite, colours eight
	/// health and eight attack bars, then switches the price group on the unlock flag. Ids outside
	/// 1 to 4 change nothing.
	/// </summary>
	void ShowDetail(int id)
	{
		switch (id) 
		{
		case 1:
			showSprites.GetComponentInChildren<UISprite>().spriteName = "lion";
			// Bars are found by name, health_bar1..8 and attack_bar1..8, and both rows share one
			// threshold. If lionUnlockHealth were 5, bars 1 to 5 of each row get the enabled
			// sprite and 6 to 8 get disable-bar.
			for (int i = 1; i <= 8; i++) 
			{
				if(i<=Constants.lionUnlockHealth)
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "red-enable";

					sprite = "attack_bar"+i.ToString();
					 temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "green-enable";
				}
				else
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
				}
			}

			// Unlocked: hides the lion overlay and the whole price group and clears both labels.
			// Locked: shows the group with fixed text. This price is written here as text,
			// separate from Constants.lionUnlockPrice, which UnlockAnimal charges.
			if(UserPrefs.isLionUnlock)
			{
				lionLockedSprite.SetActive(false);

				unlockButton.SetActive(false);
				priceLabel.text = string.Empty;
				unlockDescriptionLabel.text = string.Empty;
				lockedSprite.SetActive(false);
				coinsSprite.SetActive(false);
			}
			else
			{
				unlockButton.SetActive(true);
				priceLabel.text = "1000";
				unlockDescriptionLabel.text = "Require level 4 to unlock";
				lockedSprite.SetActive(true);
				coinsSprite.SetActive(true);
			}

			break;
		case 2:
			showSprites.GetComponentInChildren<UISprite>().spriteName = "Elephant";
			for (int i = 1; i <= 8; i++) 
			{
				if(i<=Constants.elephantUnlockHealth)
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "red-enable";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "green-enable";
				}
				else
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
				}
			}
			
			if(UserPrefs.isElephantUnlock)
			{
				elephantLockedSprite.SetActive(false);

				unlockButton.SetActive(false);
				priceLabel.text = string.Empty;
				unlockDescriptionLabel.text = string.Empty;
				lockedSprite.SetActive(false);
				coinsSprite.SetActive(false);
			}
			else
			{
				unlockButton.SetActive(true);
				priceLabel.text = "2000";
				unlockDescriptionLabel.text = "Require level 6 to unlock";
				lockedSprite.SetActive(true);
				coinsSprite.SetActive(true);
			}
			break;
		case 3:
			showSprites.GetComponentInChildren<UISprite>().spriteName = "Rhino";
			for (int i = 1; i <= 8; i++) 
			{
				if(i<=Constants.rhinoUnlockHealth)
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "red-enable";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "green-enable";
				}
				else
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
				}
			}
			if(UserPrefs.isRhinoUnlock)
			{
				rhinoLockedSprite.SetActive(false);

				unlockButton.SetActive(false);
				priceLabel.text = string.Empty;
				unlockDescriptionLabel.text = string.Empty;
				lockedSprite.SetActive(false);
				coinsSprite.SetActive(false);

			}
			else
			{
				unlockButton.SetActive(true);
				priceLabel.text = "1500";
				unlockDescriptionLabel.text = "Require level 8 to unlock";
				lockedSprite.SetActive(true);
				coinsSprite.SetActive(true);
			}

			break;
		case 4:
			showSprites.GetComponentInChildren<UISprite>().spriteName = "snake";
			for (int i = 1; i <= 8; i++) 
			{
				if(i<=Constants.snakeUnlockHealth)
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "red-enable";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "green-enable";
				}
				else
				{
					string sprite = "health_bar" + i.ToString();
					GameObject temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
					
					sprite = "attack_bar"+i.ToString();
					temp = GameObject.Find(sprite);
					temp.GetComponentInChildren<UISprite>().spriteName = "disable-bar";
				}
			}
			if(UserPrefs.isSnakeUnlock)
			{
				snakeLockedSprite.SetActive(false);

				unlockButton.SetActive(false);
				priceLabel.text = string.Empty;
				unlockDescriptionLabel.text = string.Empty;
				lockedSprite.SetActive(false);
				coinsSprite.SetActive(false);
			}
			else
			{
				unlockButton.SetActive(true);
				priceLabel.text = "500";
				unlockDescriptionLabel.text = "Require level 2 to unlock";
				lockedSprite.SetActive(true);
				coinsSprite.SetActive(true);
			}
			break;
		default:
			break;
		}
	}
}
