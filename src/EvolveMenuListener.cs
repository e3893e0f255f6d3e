/*
 * Runs the evolve menu's purchase buttons: one instance of this script sits on each button and
 * branches on its GameObject name. Start shows the coin total and the next price for health,
 * attack and energy. It also fills bar sprites up to each saved counter and hides a button once
 * its counter reaches the bar limit. OnClick charges the coins for one level, raises that counter,
 * saves, then refreshes the labels and fills the bar whose index is the new counter. Close removes
 * the menu and goes back to the main menu.
 */
using UnityEngine;

public class EvolveMenuListener : MonoBehaviour {
	
	public UILabel Coins;
	
	/// <summary>
	/// Each price label shows the cost of the next level of its stat.
	/// </summary>
	public UILabel healthLabel;
	public UILabel AttackLabel;
	public UILabel EnergyLabel;
	
	void Start(){
		Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
		// The price is the base price times the current counter, since P + P*(n-1) = n*P; with
		// counter 3 the label shows three times the base price, and with counter 1 it shows the
		// base price itself.
		healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + (Constants.HealthAddPrice * (UserPrefs.HealthBarCounter - 1))).ToString();
		AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + (Constants.AttackAddPrice * (UserPrefs.AttackBarCounter - 1))).ToString();
		EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + (Constants.EnergyAddPrice * (UserPrefs.EnergyBarCounter - 1))).ToString();
		
		//attach bar
		if(gameObject.name.Equals("btnAttacKPurchase")){
			// Only the attack button's instance runs the bar-filling loops below, so all three
			// stat rows are painted by one instance.
			if( UserPrefs.AttackBarCounter >= Constants.totalNumOfBars )
			{
				// At the cap, the button's background, collider and price label are switched off,
				// so it can no longer be clicked.
				transform.FindChild("Background").gameObject.SetActive(false);
				this.collider.enabled = false;
				AttackLabel.gameObject.SetActive(false);
			}
			
			// Show existing filled bars
			for( int i=1; i <= UserPrefs.HealthBarCounter; i++ )
			{
				// Bars are named with a 1-based index, so filling 1 through the counter marks
				// every bought level; counter 2 fills Healthbar_1 and Healthbar_2.
				string barName = "Healthbar_" + i;
				GameObject healthBar = GameObject.Find(barName); 
				healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
			}
			
			for( int i=1; i <= UserPrefs.AttackBarCounter; i++ )
			{
				string barName = "Attackbar_" + i;
				GameObject AttackBar = GameObject.Find(barName); 
				AttackBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
			}
			
			for( int i=1; i <= UserPrefs.EnergyBarCounter; i++ )
			{
				string barName = "Energybar_" + i;
				GameObject EnergyBar = GameObject.Find(barName); 
				EnergyBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
			}
			
		}
		
		//energy bar count
		if(gameObject.name.Equals("btnEnergyPurchase")){
			// The energy and health buttons only check their cap here, because their bars are
			// filled in the attack branch above.
			if( UserPrefs.EnergyBarCounter >= Constants.totalNumOfBars )
			{
				transform.FindChild("Background").gameObject.SetActive(false);
				this.collider.enabled = false;
				EnergyLabel.gameObject.SetActive(false);
			}
		}
		
		//heath    
		if(gameObject.name.Equals("btnHealthPurchase")){
			if( UserPrefs.HealthBarCounter >= Constants.totalNumOfBars ){
				transform.FindChild("Background").gameObject.SetActive(false);
				this.collider.enabled = false;
				healthLabel.gameObject.SetActive(false);
			}
		}
	}
	
	void Update(){
		
	}
	
	void OnClick() {
		// name is this component's GameObject name, so a click takes exactly one branch.
		if (name.Equals("btnBack")){
			Close();
		}
			else if(name.Equals("btnAttacKPurchase")){

				// Buys only when the coins cover the current price and the counter is below the
				// cap; otherwise nothing is bought, and a counter at the cap leads to the else
				// branch below.
				if( UserPrefs.totalCoins >=  (Constants.AttackAddPrice + (Constants.AttackAddPrice * (UserPrefs.AttackBarCounter - 1))) && UserPrefs.AttackBarCounter < Constants.totalNumOfBars)
				{
					// Deduct coins and update the counter
					SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu::Evolve::AttachUpdated");
					// The charge uses the counter before it is raised, matching the label the
					// player saw; at counter 2 it deducts twice the base price, and the label is
					// then recomputed at counter 3.
					UserPrefs.totalCoins = UserPrefs.totalCoins - (Constants.AttackAddPrice + (Constants.AttackAddPrice * (UserPrefs.AttackBarCounter - 1)));
					UserPrefs.AttackBarCounter++;
					// Saved only after both the coin total and the counter have changed.
					UserPrefs.Save();
					
					AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + (Constants.AttackAddPrice * (UserPrefs.AttackBarCounter - 1))).ToString();
					Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
					
					// Show filled bar
					string barName = "Attackbar_" + UserPrefs.AttackBarCounter;
					// The newly bought level's bar is the one whose index equals the incremented
					// counter.
					GameObject attackBar = GameObject.Find(barName); 
					attackBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
					else if( UserPrefs.AttackBarCounter >= Constants.totalNumOfBars )
				{
					// A click at the cap hides and disables the button, the same way Start does.
					transform.FindChild("Background").gameObject.SetActive(false);
					this.collider.enabled = false;
					AttackLabel.gameObject.SetActive(false);
				}
			}
			
			else if(name.Equals("btnEnergyPurchase")){
				
				// Same purchase flow as attack, using the energy counter and price.
				if( UserPrefs.totalCoins >=  (Constants.EnergyAddPrice + (Constants.EnergyAddPrice * (UserPrefs.EnergyBarCounter - 1))) && UserPrefs.EnergyBarCounter < Constants.totalNumOfBars)
				{
					// Deduct coins and update the counter
					SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu::Evolve::EnergyUpdated");
					UserPrefs.totalCoins = UserPrefs.totalCoins - (Constants.EnergyAddPrice + (Constants.EnergyAddPrice * (UserPrefs.EnergyBarCounter - 1)));
					UserPrefs.EnergyBarCounter++;
					UserPrefs.Save();
					
					EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + (Constants.EnergyAddPrice * (UserPrefs.EnergyBarCounter - 1))).ToString();
					Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
					
					// Show filled bar
					string barName = "Energybar_" + UserPrefs.EnergyBarCounter;
					GameObject EnergyBar = GameObject.Find(barName); 
					EnergyBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
					else if( UserPrefs.EnergyBarCounter >= Constants.totalNumOfBars )
				{
					transform.FindChild("Background").gameObject.SetActive(false);
					this.collider.enabled = false;
					EnergyLabel.gameObject.SetActive(false);
				}
			}
			else if(name.Equals("btnHealthPurchase")){
				
				// Same purchase flow as attack, using the health counter and price.
				if( UserPrefs.totalCoins >=  (Constants.HealthAddPrice + (Constants.HealthAddPrice * (UserPrefs.HealthBarCounter - 1))) && UserPrefs.HealthBarCounter < Constants.totalNumOfBars)
				{
					// Deduct coins and update the counter
					SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu::Evolve::HealthUpdated");
					UserPrefs.totalCoins = UserPrefs.totalCoins - (Constants.HealthAddPrice + (Constants.HealthAddPrice * (UserPrefs.HealthBarCounter - 1)));
					UserPrefs.HealthBarCounter++;
					UserPrefs.Save();
					
					healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + (Constants.HealthAddPrice * (UserPrefs.HealthBarCounter - 1))).ToString();
					Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
					
					// Show filled bar
					string barName = "Healthbar_" + UserPrefs.HealthBarCounter;
					GameObject healthBar = GameObject.Find(barName); 
					healthBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
				}
					else if( UserPrefs.HealthBarCounter >= Constants.totalNumOfBars )
				{
					transform.FindChild("Background").gameObject.SetActive(false);
					this.collider.enabled = false;
					healthLabel.gameObject.SetActive(false);
				}
			}
	}
	
	private void CheckForPackageReq()
	{
		
		switch(Constants.currentUnlockAnimalId)
		{
		case 1 :
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
			
		case 2 :
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
			
		case 3 :
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
			
		case 4 :
			SingeltonBase<GameManager>.Instance.PurchasePackage("android.test.purchased");
			break;
			
		}
	}
	
	public void Close()
	{
		// Destroys the menu root found by its tag, which also removes this button. It then frees
		// assets that are no longer referenced, switches the game state to the main menu with a
		// click sound, and starts the main menu.
		Destroy(GameObject.FindGameObjectWithTag("EvolveMenu"));
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		SingeltonBase<MenuManager>.Instance.StartMenu();
	}
}
