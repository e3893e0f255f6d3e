/*
 * Holds the game's current and previous screen state and the current sound cue, and is the one
 * place other code calls to move between them. ChangeState records the new state, may turn a level
 * completion into the rate-us prompt, asks SubMenuManager to switch menus, then runs side effects
 * for that state such as ads, analytics and door flags. Coin balances live in UserPrefs and are
 * saved after each change. Purchases start through StoreManager, and PurchaseProductResult logs,
 * credits and forwards their outcome to MenuManager.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager> {
	
	public enum GameState{
	INTRO,
	MAINMENU,
	EPISODEMENU,
	LEVELSELECTIONMENU,
	VEHICLESELECTIONMENU,
	CAMERAROTATION,
	CRASHED,
	TIMEOVER,
	PAUSED,
	GAMEPLAY,
	RATEUS,
	OUTOFCOINS,
	STORE,
	LEVELCOMPLETE,
	LEVELSKIP,
	LEVELSETTINGS,
	LEVELEXIT,
	THANKYOU,
	EPISODEUNLOCK,
	LOADING,
	REWARDMENU,
	UNLOCKALLLEVELS,
	LOCKEDLEVELUNLOCK,
	DOOROPENED,
	TUTORIAL,
	DOORCLOSED,
	ATTACKINSTRUCTIONS,
	Escape,
	EVOLVEMENU,
	FAMILYMENU
	}
	
	public enum SoundState {
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		QUESTCOMPLETIONSOUND,
		LEVELUPSOUND,
		STINGBOMBSOUND,
		PREYEATSOUND,
		PLAYERATTACKSOUND,
		DIGSOUND,
		PLAYERRUNSOUND,
		PLAYERDEATHSOUND,
		WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,
		PREYATTACKSOUND,
		PREYDEATHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		NONE
	}

	public delegate void StateHandler( GameState state );
	public event StateHandler OnStateChange;

	/// <summary>
	/// Overwritten on every SetGameState call, so it holds the state that was just replaced.
	/// </summary>
	private GameState previousGameState;
	private GameState currentGameState;
	private SoundState currentSoundState;
	/// <summary>
	/// Counts level completions for this instance only; it is never saved, so it restarts at 0 each
	/// run.
	/// </summary>
	private int RateUsCount;
	/// <summary>
	/// Stays true until an ad is shown on entering MAINMENU, so the first main menu after launch
	/// shows an ad whatever came before it.
	/// </summary>
	private bool gameLaunch = true;
	void Start () {
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch::Splash");
	}


	void Update () 
	{
	}
	public GameState GetCurrentGameState(){
		return currentGameState;
	}

	public GameState GetPreviousGameState(){
		return previousGameState;
	}

	public SoundState GetSoundState(){
		return currentSoundState;
	}
	
	
	private void SetGameState(GameState state){
		previousGameState = currentGameState;
		currentGameState = state;
	}
	
	private void SetSoundState(SoundState state){
		currentSoundState = state;
	}
	
	public void ChangeState(GameState state)
	{
		SetGameState(state);

		// The count starts at 0 and rises once per LEVELCOMPLETE. On the third completion it is 2,
		// so the state becomes RATEUS and the count moves to 3, and this never fires again in the
		// run. Because SetGameState runs twice, previousGameState ends as LEVELCOMPLETE. If the
		// player has already rated, the count passes 2 and no prompt appears.
		if(RateUsCount == 2 && state == GameState.LEVELCOMPLETE && !UserPrefs.isRatesUS)
		{
            SetGameState(GameState.RATEUS);
            state = GameState.RATEUS;
            RateUsCount ++;
        }
        
		SubMenuManager.Instance.SwitchMenu(state);
		// Uses currentGameState, which is RATEUS after the swap above, so a swapped completion is
		// not counted a second time below.
		switch(currentGameState)
		{
			case GameState.INTRO:
				break;
			case GameState.MAINMENU:
				if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.EVOLVEMENU
				   || SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.LEVELEXIT
				   || gameLaunch
				   || SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.GAMEPLAY)
				{
					AdsManager.Instance.DisplayAd();
					gameLaunch = false;
				}
				break;
			case GameState.TIMEOVER:
				
				break;
			case GameState.PAUSED:
				
			break;

		case GameState.LEVELCOMPLETE:
			RateUsCount ++;
			break;
		case GameState.GAMEPLAY:
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");
			break;
		case GameState.CRASHED:

			break;
			
		case GameState.DOOROPENED:
			UserPrefs.openDoor = true;
				break;
		case GameState.DOORCLOSED:
			UserPrefs.closeDoor = true;
				break;
			
		default:
				break;
		}
	}
	
    public void ChangeState ( SoundState soundState )
    {
        SetSoundState(soundState);
		SoundManager.Instance.PlaySound();
    }

	/// <summary>
	/// The sound plays before the menu switch and the state side effects.
	/// </summary>
	public void ChangeState ( SoundState soundState , GameState gameState )
	{
		ChangeState(soundState);
		ChangeState(gameState);
	}

	

		public void PurchasePackage(string package) {
			Debug.LogError("Purchasing coins");
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Try:"+ GetPackagePrice(package));
			StoreManager.Instance.Purchase(package);
		}


	public void Restore(){
		StoreManager.Instance.Restore();
	}

	public void AddCoins(int coins)
	{
		// Challenge rewards go to the balance but not to coinsCollected: with 100 coins and a
		// reward of 50, totalCoins rises by 150 and coinsCollected by 100.
		if(Constants.ChallengeState)
		{
			UserPrefs.totalCoins+= Constants.ChallengeReward;
		}
		UserPrefs.totalCoins+= coins;
		UserPrefs.coinsCollected+= coins;
		UserPrefs.Save();
	}
	
	public void SubtractCoins(int coins)
	{
		Debug.LogError("Coins usb"+coins);
		UserPrefs.totalCoins-= coins;
		UserPrefs.Save();
	}
	
	public void PurchaseProductResult(string package , bool result)
	{
		Debug.Log("purchase prodcut result "+result);
		LogGAEvent(package,result);
      
		// A failed purchase is only logged; MenuManager is not told.
		if(result)
		{
			SoundManager.Instance.PlaySound();
			if(package == "android.test.purchased")
			{
				AddCoins(Constants.PACKAGE_1_AMOUNT);
				UserPrefs.isCoinsPurchsed = true;
						}
			else if(package == "com.brilaro.hsj.coins2500")
			{
				AddCoins(Constants.PACKAGE_2_AMOUNT);
				UserPrefs.isCoinsPurchsed = true;
				
			}
			else if(package == "com.brilaro.sbd.coins1800")
			{
				AddCoins(Constants.PACKAGE_3_AMOUNT);
				UserPrefs.isCoinsPurchsed = true;
				
			}
			else if(package == "com.brilaro.sbd.coins3500")
			{
				AddCoins(Constants.PACKAGE_4_AMOUNT);
				UserPrefs.isCoinsPurchsed = true;
				
			}
			else if(package == "com.brilaro.hsj.removead")
			{
				AdsManager.Instance.removeAds();
			}
			
			
              
			Debug.Log("menu purchase prodcut result "+result);
			// For the remove-ads package while on the main menu, MenuManager is told only during a
			// restore. In every other case it is told, even for an unmatched package that credited
			// nothing.
			if(package == "com.brilaro.hsj.removead" && GetCurrentGameState() == GameState.MAINMENU)
			{
				
				if(UserPrefs.isRestoreTransaction)
				{
					SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package,result);
					
				}
			}
			else
			{
				SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package,result);	
			}
			
		}
		
	}
	
	void LogGAEvent(string package , bool result)
	{
		if(result)
		{
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:","USD",GetPackagePrice(package));
		}
		else
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Fail:"+GetPackagePrice(package));
		}
	}
	
	
	/// <summary>
	/// Unmatched ids return 0, so they are logged with a zero price.
	/// </summary>
	private int GetPackagePrice(string package)
	{
		int price = 0;
		if(package == "android.test.purchased")
		{
			price = 99;
		}
		else if(package == "com.brilaro.hsj.coins2500")
		{
			price = 199;
			
		}
		else if(package == "com.brilaro.sbd.coins1800")
		{
			price = 299;
			
		}
		else if(package == "com.brilaro.sbd.coins3500")
		{
			price = 399;
			
		}
		else if(package == "com.brilaro.hsj.removead")
		{
			price = 99;
		}
		
		return price;
	}
	
	public void AddTime(float time)
	{
        // An object tagged Thumb must exist. RequireReceiver makes Unity report an error if none
        // of its components handles AddTime.
        GameObject.FindGameObjectWithTag("Thumb").SendMessage("AddTime", time, SendMessageOptions.RequireReceiver);
    }
	
	public void ShowTime(int time)
	{
		Debug.Log("asdjfhasdjkfaksfhjkasdhf");
		GameObject.FindGameObjectWithTag("TimerText").SendMessage("ScaledTimerText", time , SendMessageOptions.RequireReceiver);
    }
	
}
