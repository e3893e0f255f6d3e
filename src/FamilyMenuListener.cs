/*
 * Runs the family menu's buttons, with one instance per button that branches on its GameObject
 * name. Start sets the shared family base prices in Constants to 200 while a family is locked
 * (counter 0) and to 50 once it is unlocked, and shows or hides its description, bars and unlock
 * label to match. Update rewrites the coin total and both price labels every frame as the base
 * price plus 10 per level. OnClick charges the shown price, and the first purchase unlocks the
 * family and drops its base price to 50. A short balance instead switches the game to the
 * out-of-coins state.
 */
using UnityEngine;

public class FamilyMenuListener : MonoBehaviour {
	
	public UILabel Coins;
	
	// Price labels
	public UILabel family1PriceLabel;
	public UILabel family2PriceLabel;
	
	// Unlock labels
	public UILabel family1UnlockLabel;
	public UILabel family2UnlockLabel;
	
	public UILabel family1LabelDescription;
	public UILabel family2LabelDescription;
	
	public GameObject family1Bars;
	public GameObject family2Bars;
	
	//unlock family button prices
	private int family1UpgradePrice; 
	private int family2UpgradePrice;
	
	void Start(){
		
		Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
		
		// Only the first family button's instance sets up both families' prices and bars; the
		// second button's Start only checks its own cap.
		if(gameObject.name.Equals("btnFamily1Purchase")){
			if (UserPrefs.Family1Counter == 0)
			{
				// Constants.Family1AddPrice is static and is read by Update and OnClick, so the
				// value set here is the base of every price shown for this family.
				Constants.Family1AddPrice=200;
				family1LabelDescription.gameObject.SetActive(false);
				family1Bars.SetActive(false);
			}
			else
			{
				Constants.Family1AddPrice=50;
				family1LabelDescription.gameObject.SetActive(true);
				family1Bars.SetActive(true);
				family1UnlockLabel.gameObject.SetActive(false);
				
				// Show existing filled bars
				for( int i=1; i <= UserPrefs.Family1Counter; i++ )
				{
					string barName = "Family1bar_" + i;
					// Bar indices start at 1; counter 2 fills Family1bar_1 and Family1bar_2.
					GameObject healthBar = GameObject.Find(barName); 
					healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
				

				if( UserPrefs.Family1Counter >= Constants.totalNumOfBars && gameObject.name == "btnFamily1Purchase")
				{
					transform.FindChild("Background").gameObject.SetActive(false);
					this.collider.enabled = false;
					family1PriceLabel.gameObject.SetActive(false);
				}			
			}  
		
			// The second family is set up here as well, by the same rules as the first.
			if (UserPrefs.Family2Counter == 0)
			{
				Constants.Family2AddPrice=200;
				family2LabelDescription.gameObject.SetActive(false);
				family2Bars.SetActive(false);
			}

			else
			{
				Constants.Family2AddPrice=50;
				family2LabelDescription.gameObject.SetActive(true);
				family2Bars.SetActive(true);
				family2UnlockLabel.gameObject.SetActive(false);
				
				// Show existing filled bars
				for( int i=1; i <= UserPrefs.Family2Counter; i++ )
				{
					string barName = "Family2bar_" + i;
					GameObject healthBar = GameObject.Find(barName); 
					healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
				

			}     
		}
		
		if(gameObject.name.Equals("btnFamily2Purchase")){
			// Only this cap check belongs to the second button's own instance.
			if( UserPrefs.Family2Counter >= Constants.totalNumOfBars ){
				transform.FindChild("Background").gameObject.SetActive(false);
				this.collider.enabled = false;
				family2PriceLabel.gameObject.SetActive(false);
			}
		}
		
	}
	
	void Update(){
		Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
		
		// The price grows by 10 per bought level: at counter 0 it is 200, at counter 1 it is 50 +
		// 10 = 60, and at counter 3 it is 80. It is recomputed every frame, so it follows changes
		// made by OnClick.
		family1PriceLabel.GetComponent<UILabel>().text = (Constants.Family1AddPrice + (10 * UserPrefs.Family1Counter)).ToString();
		family2PriceLabel.GetComponent<UILabel>().text = (Constants.Family2AddPrice  + (10 * UserPrefs.Family2Counter)).ToString();    
	} 
	
	void OnClick() {
		if (name.Equals("btnBack")){
			Close();
		}
			else if(name.Equals("btnFamily1Purchase")){
				
				// Buys only with enough coins and a counter below the cap; when the coins fall
				// short, the out-of-coins branch is taken before the cap check.
				if( UserPrefs.totalCoins >=  (Constants.Family1AddPrice + (10 * UserPrefs.Family1Counter)) && UserPrefs.Family1Counter < Constants.totalNumOfBars)
				{
					// Deduct coins and update the counter
					// Deducts the price shown (200 to unlock) using the counter before it is raised;
					// the new counter then names the bar to fill.
					UserPrefs.totalCoins = UserPrefs.totalCoins - (Constants.Family1AddPrice + (10 * UserPrefs.Family1Counter));
					// The first purchase is the unlock: the base price drops to 50, supportAnimal1
					// is set, and the family's description and bars replace the unlock label.
					if (UserPrefs.Family1Counter == 0)
					{
						Constants.Family1AddPrice = 50;
						UserPrefs.supportAnimal1 = true;
						family1LabelDescription.gameObject.SetActive(true);
						family1Bars.SetActive(true);
						family1UnlockLabel.gameObject.SetActive(false);
					}
					SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu::Family::Family1Updated");
					// Raised after the charge, so an unlock from counter 0 fills Family1bar_1.
					UserPrefs.Family1Counter++;
					UserPrefs.Save();
					
					// Show filled bar
					string barName = "Family1bar_" + UserPrefs.Family1Counter;
					GameObject healthBar = GameObject.Find(barName); 
					healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
					else if(UserPrefs.totalCoins <  (Constants.Family1AddPrice + (10 * UserPrefs.Family1Counter)))
					{
						// A short balance moves the game into the out-of-coins state instead of
						// buying.
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
					}
					else if( UserPrefs.Family1Counter >= Constants.totalNumOfBars )
					{
						// At the cap, the button is hidden and made unclickable.
						transform.FindChild("Background").gameObject.SetActive(false);
						this.collider.enabled = false;
						family1PriceLabel.gameObject.SetActive(false);
					}
			}
			else if(name.Equals("btnFamily2Purchase")){
				
				// Same flow as the first family, using the second family's counter and price and
				// supportAnimal2.
				if( UserPrefs.totalCoins >=  (Constants.Family2AddPrice  + (10 * UserPrefs.Family2Counter)) && UserPrefs.Family2Counter < Constants.totalNumOfBars)
				{
					// Deduct coins and update the counter
					UserPrefs.totalCoins = UserPrefs.totalCoins - (Constants.Family2AddPrice  + (10 * UserPrefs.Family2Counter));
					if (UserPrefs.Family2Counter == 0)
					{
						Constants.Family2AddPrice = 50;
						UserPrefs.supportAnimal2 = true;
						family2LabelDescription.gameObject.SetActive(true);
						family2Bars.SetActive(true);
						family2UnlockLabel.gameObject.SetActive(false);
					}
					SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu::Family::Family2Updated");
					UserPrefs.Family2Counter++;
					UserPrefs.Save();
					
					// Show filled bar
					string barName = "Family2bar_" + UserPrefs.Family2Counter;
					GameObject healthBar = GameObject.Find(barName); 
					healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
					else if(UserPrefs.totalCoins <  (Constants.Family2AddPrice + (10 * UserPrefs.Family2Counter)))
					{
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
					}
					else if( UserPrefs.Family2Counter >= Constants.totalNumOfBars )
					{
						transform.FindChild("Background").gameObject.SetActive(false);
						this.collider.enabled = false;
						family2PriceLabel.gameObject.SetActive(false);
					}
			}	
	}
	
	public void Close(){
		
		// Unlike the evolve menu, this Close does not start the main menu through MenuManager; it
		// only destroys the tagged menu, frees unused assets and changes the game state.
		Destroy(GameObject.FindGameObjectWithTag("FamilyMenu"));
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}
}
