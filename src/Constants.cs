/// <summary>
/// Holds game-wide settings in one class with two kinds of member. The const members are
/// compile-time values that C# copies into every place that uses them: store product identifiers
/// and coin amounts, achievement and leaderboard identifiers, ad and store link strings, prices,
/// rewards, experience points, unlock thresholds and scene names. The public static fields are
/// mutable global state that any script can read or overwrite, such as speeds, tutorial flags,
/// challenge and quest counters and an ad flag. No object owns these fields, so their values
/// survive Unity scene loads but not an app restart. Arrays within each group line up by index.
/// </summary>
public class Constants {
    public const string INAPP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	public const string INAPP_CURRENCY = "USD";
	
	/// <summary>
	/// Each PACKAGE_n identifier matches the PACKAGE_n_AMOUNT with the same number, so PACKAGE_3
	/// goes with 1800. PACKAGE_4 and PACKAGE_5 hold the same identifier and the same amount, 3500.
	/// </summary>
	public const string PACKAGE_1 = "android.test.purchased";

	public const string PACKAGE_2 = "com.brilaro.hsj.coins2500";

	public const string PACKAGE_3 = "com.brilaro.sbd.coins1800";
	
	public const string PACKAGE_4 = "com.brilaro.sbd.coins3500";
	
	public const string PACKAGE_5 = "com.brilaro.sbd.coins3500";
	
	public const int PACKAGE_1_AMOUNT = 1000;
	
	public const int PACKAGE_2_AMOUNT = 2500;
	
	public const int PACKAGE_3_AMOUNT = 1800;
	
	public const int PACKAGE_4_AMOUNT = 3500;
	
	public const int PACKAGE_5_AMOUNT = 3500;
	
	public const string REMOVEADS = "com.brilaro.hsj.removead";
	
	
	//Achievement IDs
	
	public const string ACIDFBFAN = "YOUR_ACHIEVEMENT_ID_FBFAN";
	
	public const string ACIDSUPPORTER = "YOUR_ACHIEVEMENT_ID_SUPPORTER";
	
	public const string ACIDTWITTERANNOUNCER = "YOUR_ACHIEVEMENT_ID_TWITTERANNOUNCER";
	
	public const string ACIDRIDER = "YOUR_ACHIEVEMENT_ID_RIDER";
	
	public const string ACIDDRIVER = "YOUR_ACHIEVEMENT_ID_DRIVER";		
	
	public const string ACIDPARKER = "YOUR_ACHIEVEMENT_ID_PARKER";
	
	public const string ACIDBUSMAN = "YOUR_ACHIEVEMENT_ID_BUSMAN";
	
	public const string ACIDHONKER = "YOUR_ACHIEVEMENT_ID_HONKER";
	
	public const string ACIDLASHER = "YOUR_ACHIEVEMENT_ID_LASHER";
	
	public const string ACIDCHAUFFEUR = "YOUR_ACHIEVEMENT_ID_CHAUFFEUR";
	
	public const string ACIDCABBY = "YOUR_ACHIEVEMENT_ID_CABBY";
	
	public const string ACIDTHIRLLLOVER = "YOUR_ACHIEVEMENT_ID_THRILLLOVER";
	
	public const string ACIDMASTERBLASTER = "";
	
	public const string ACIDTURNKEY = "";
	
	public const string ACIDEXPLORER = "YOUR_ACHIEVEMENT_ID_EXPLORER";
	
	public const string ACIDSHOPPINGKING = "";
	
	public const string ACIDALLOUT = "";
	
	public const string ACIDMANOFMEANS = "YOUR_ACHIEVEMENT_ID_MANOFMEANS";
	
	public const string LIDTHEBENEFACTOR = "YOUR_LEADERBOARD_ID_THEBENEFACTOR";
	
	public const string LIDMASTERBLASTER = "YOUR_LEADERBOARD_ID_MASTERBLASTER";
	
	//InterstitialIDs
	
	public const string INTERSTITIAL_ID_IOS="YOUR_IOS_INTERSTITIAL_ID";
	
	public const string INTERSTITIAL_ID_ANDROID="YOUR_ANDROID_INTERSTITIAL_ID";
	
	public const string INTERSTITIAL_ID_ANDROID_VIDEO="YOUR_ANDROID_VIDEO_INTERSTITIAL_ID";
	
	public const string INTERSTITIAL_ID_IOS_VIDEO="";
	
	public const string CROSSPROMOTION_ID_ANDROID="YOUR_ADMOB_AD_UNIT_ID";
	
	//BannerIDs
	
	public const string BANNER_ID_IOS="";
	
	public const string BANNER_ID_ANDROID="";
	

	/// <summary>
	/// Holds the same text as BundleID further down. The two are separate constants, so changing
	/// one leaves the other unchanged.
	/// </summary>
	public const string GAME_NAME ="com.brilaro.simulator.angry.bull";

	//Facebook
	public const string FACEBOOK_LINK="http://www.facebook.com/YOUR_FACEBOOK_PAGE_ID";

	//twitter
	public const string TWITTER_LINK="http://www.twitter.com/Brilaro";

	//RateUS Android
	public const string AMAZON_RATEUS_LINK="amzn://apps/android?p=com.brilaro.honeybadger.simulator";

	public const string ANDROID_RATEUS_LINK="market://details?id=com.brilaro.honeybadger.simulator";

	/// <summary>
	/// Skipping a level and completing one are both set to 50.
	/// </summary>
	public const int COINSTOSKIPLEVEL = 50;

	public const int LEVELCOMPLETEREWARD = 50;

	//iOS7RateUS
	public static string iOS7AppStoreURLFormat ="itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID?at=YOUR_AFFILIATE_TOKEN";
	
	//iOSRateUS
	public static string iOSAppStoreURLFormat ="itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";

	// PLAYHAVEN
	public const string PUBLISHER_ID = "YOUR_PUBLISHER_ID";
	
	public const string AndroidAppTokenPlayHaven = "YOUR_ANDROID_PLAYHAVEN_TOKEN";
	
	public const string AndroidAppSecretPlayHaven = "YOUR_ANDROID_PLAYHAVEN_SECRET";
	
	public const string iOSAppTokenPlayHaven = "YOUR_IOS_PLAYHAVEN_TOKEN";
	
	public const string iOSAppSecretPlayHaven = "YOUR_IOS_PLAYHAVEN_SECRET";
	
	
	//HB CF CONSTANTS
	
	public static float civilianSpeed = 950f;
	
	public static float bikerSpeed = 480f;
	
	/// <summary>
	/// The rate-prompt state starts as false, false and 0 on every launch. Nothing in this class
	/// saves it.
	/// </summary>
	public static bool neverrateus =false ;
	
	public static bool isRatesUS=false;
	
	public static int rate_Count=0;
	
	/// <summary>
	/// Has no initializer, so it starts at 0. isEscapeSpray likewise starts false.
	/// </summary>
	public static int currentGate;
	
	public static bool isEscapeSpray;
	
	/// <summary>
	/// The three first-time flags all start false and are shared by every script that reads them.
	/// </summary>
	public  static bool PlayFirstTime=false;
	
	public  static bool MoveFirstTime=false;
	
	public  static bool AttackFirstTime=false;
	
	//Scriptables
	
	public  static int CivilianEscape=0;
	
	//vehicle details
	
	public const int levelsPerEpisode = 18;
	
	/// <summary>
	/// The vehicle arrays are positional and differ in length. The name and price arrays hold six
	/// entries; the speed, acceleration, selection, fuel and strength arrays hold five; the
	/// handling, braking and resistance arrays hold four.
	/// </summary>
	public static string[] vehicleNameArray = new string[]{"kkkkV","kkkk","vehicle","vehiclea","vehicle ","monster vehicle"};
	
	public static int[] vehicleSpeedArray = new int[]{10,13,15,12,15 };
	
	public static int[] vehicleHandlingArray = new int[]{10,13,15,15 };
	
	public static int[] vehicleBrakingArray = new int[]{10,13,15,15 };
	
	public static int[] vehicleResistanceArray = new int[]{10,13,15,15 };
	
	public static int[] vehicleAccelerationArray = new int[]{10,13,15,12,15 };
	
	/// <summary>
	/// Rises by 0.2 per index, from 0.2 at index 0 to 1.0 at index 4.
	/// </summary>
	public static float[] vehicleSelectionArray = new float[]{0.2f,0.4f,0.6f,0.8f ,1.0f};

	public static int[] vehicleFuelArray = new int[]{3,3,7,9,15 };
	
	public static int[] vehicleStrengthArray = new int[]{5,5,7,8,15 };
	
	/// <summary>
	/// Index 0 is 0, so the first vehicle costs nothing.
	/// </summary>
	public static int[] vehiclePriceArray = new int[]{0,300,500,2500,4000,6000 };
	
	//level constants
	
	public static  int[] episodePriceArray = new int[]{0,1000,2000,2400};
	
	/// <summary>
	/// Pairs by index with episodePriceArray: "Episode 1" costs 0 and "Episode 2" costs 1000.
	/// </summary>
	public static  string[] episodeNameArray = new string[]{"Episode 1","Episode 2","Episode 3","Episode 4"};
	
	/// <summary>
	/// Sized [1,18], with one row for numOfPaths and one column per level up to levelsPerEpisode.
	/// timePerLevel[0,2] is 420. Columns 1 to 13 rise by 60, from 360 to 1080.
	/// </summary>
	public static float[,] timePerLevel = new float[,]	{
		
		{13000, 360, 420, 480, 540, 600, 660, 720, 780, 840, 900, 960, 1020, 1080,1120,1180,1240,1300}
	
	};
	
	/// <summary>
	/// Equals the row count of timePerLevel and totalFoodPerLevel, so row 0 is the only valid row.
	/// </summary>
	public const int numOfPaths = 1;
	
	public const int totalNumOfGates = 9;
	
	/// <summary>
	/// Same [1,18] shape as timePerLevel. totalFoodPerLevel[0,0] is 4 and totalFoodPerLevel[0,17]
	/// is 17.
	/// </summary>
	public static int[,] totalFoodPerLevel = new int[,]	{
		
		{4,  4,  5,  6,  7,  8,  8,  9,  10, 10, 11, 11, 12, 12, 13, 15, 16, 17}
		
	};
	
	
	/// <summary>
	/// Static rather than const, so any script can change the walk speed at run time.
	/// </summary>
	public static float walkSpeed = 6f;
	
	
	public static int roarCount = 0;
	
	public static float turnSpeed = 50f;
	
	public static float runMotorMax = 0.65f;
	
	public static int scorePerHurdle = 5;
	
	public const int numoffighterpositions = 5; 

	public const int numofcameraflashpositions = 8;

	//hurdlescripts

		//Challenge Completition

	public static bool ChallengeState=false;

	/// <summary>
	/// Static, so the value can be changed at run time.
	/// </summary>
	public static int ChallengeReward=20;

	public static bool CameraChange=false;

	//gamemanager

	public static int timescale = 60;

	public static bool timedOut = false;

	public static bool isWhip = false;

	//hudrl

	public static string hudrlParentName  = null;

	//cat loading

	public static float cameraDistance = 7.5f;

	public static float cameraHeight = 0.0f;

	//questclass

	public static int currentQuestCount =0;

	/// <summary>
	/// currentQuestCount starts at 0 and totalQuests at 20.
	/// </summary>
	public static int totalQuests =20;

	public static bool isDiggingDone = false;

	//digCats
	public static int currentUnlockAnimalId = 4;
	/// <summary>
	/// Unlock data for each animal is split by name across health here and level and price further
	/// down. For example, the snake has health 4, level 2 and price 500.
	/// </summary>
	public static int lionUnlockHealth = 6;
	public static int snakeUnlockHealth = 4;
	public static int rhinoUnlockHealth=8;
	public static int elephantUnlockHealth=8;
	/// <summary>
	/// The attack, health and energy prices are const, while the two family prices are static and
	/// changeable. All five start at 50.
	/// </summary>
	public const int AttackAddPrice=50;
	public const int HealthAddPrice=50;
	public const int EnergyAddPrice=50;
	public static int Family1AddPrice=50;
	public static int Family2AddPrice=50;

	/// <summary>
	/// Ten bars per stat.
	/// </summary>
	public const int totalNumOfBars=10;
	/// <summary>
	/// Each bar name ends in an underscore, so appending a number gives a name such as
	/// "Attackbar_3".
	/// </summary>
	public const string AttackBarName="Attackbar_";
	public const string EnergyBarName="Energybar_";
	public const string HealthBarName="Healthbar_";

	public const string Family1BarName="Family1bar_";
	public const string Family2BarName="Family2bar_";
	
	// stat manager 
	
	public const int totalLevels = 18;
	
	/*Achievement Rewards*/
	public const int ACIDFBFANCOMPLETEDREWARD=10;
	
	/// <summary>
	/// These rewards match the achievement identifiers by name and range from 0 to 75.
	/// </summary>
	public const int ACIDSUPPORTERCOMPLETEDREWARD=10;
	
	public const int ACIDTWITTERANNOUNCERCOMPLETEDREWARD=10;
	
	public const int ACIDRIDERCOMPLETEDREWARD=5;
	
	public const int ACIDDRIVERCOMPLETEDREWARD=10;		
	
	public const int ACIDPARKERCOMPLETEDREWARD=20;
	
	public const int ACIDBUSMANCOMPLETEDREWARD=40;
	
	public const int ACIDHONKERCOMPLETEDREWARD=5;
	
	public const int ACIDLASHERCOMPLETEDREWARD=10;
	
	public const int ACIDCHAUFFEURCOMPLETEDREWARD=15;
	
	public const int ACIDCABBYCOMPLETEDREWARD=20;
	
	public const int ACIDTHIRLLLOVERCOMPLETEDREWARD =0;
	
	public const int ACIDMASTERBLASTERCOMPLETEDREWARD=50;
	
	public const int ACIDTURNKEYCOMPLETEDREWARD=75;
	
	public const int ACIDEXPLORERCOMPLETEDREWARD=0;
	
	public const int ACIDSHOPPINGKINGCOMPLETEDREWARD=50;
	
	public const int ACIDALLOUTCOMPLETEDREWARD=75;
	
	public const int ACIDMANOFMEANSCOMPLETEDREWARD=0;
	
	/*Animal Scripts*/
	
	public  const string Deer="Deer";
	
	public  const string Zebra="Zebra";
	
	/// <summary>
	/// Same text as GAME_NAME.
	/// </summary>
	public  const string BundleID="com.brilaro.simulator.angry.bull";
	
	public  const string Hare="Hare";
	
	public  const string Rat="Rat";
	
	public  const string Fox="Fox";
	
	/// <summary>
	/// Holds the same text as Anaconda, so either constant matches the same name.
	/// </summary>
	public  const string Snake="Anaconda";
	
	public  const string WildCat="WildCat";
	
	public  const string Wolf="Wolf";
	
	public  const string Lion="Lion";
	
	public  const string Lioness="Lioness";
	
	public  const string Bear="Bear";
	
	public  const string Buffalo="Buffalo";
	
	public  const string Anaconda="Anaconda";
	
	public  const string Rhino="Rhino";
	
	public  const string Elephant="Elephant";
	
	public  const string Carrion="Carrion";
	
	
	
	
	
	/// <summary>
	/// Rhino gives the most experience at 47 and fruit the least at 2.
	/// </summary>
	public const int lionExp = 35;
	
	public const int bearExp = 27;
	
	public const int buffaloExp = 22;
	
	public const int zebraExp = 17;
	
	public const int snakeExp = 18;
	
	public const int deerExp = 11;
	
	public const int foxExp = 14;
	
	public const int wildCatExp = 9;
	
	public const int wolfExp = 24;
	
	public const int hareExp = 8;
	
	public const int fruitExp = 2;
	
	public const int ratExp = 3;
	
	public const int rhinoExp = 47;
	
	public const int elephantExp = 42;
	
	public const int honeyCombExp = 9;
	
	
	public const int carrionExp = 6;
	
	
	public const int fruitCoins = 2;
	
	public const int honeyCombCoins = 10;
	
	
	/// <summary>
	/// All three tiers fall in value from type 1 to type 3: kill coins are 10, 5, 3, eat coins 5,
	/// 3, 2 and eat XP 8, 5, 3.
	/// </summary>
	public const int type1KillCoins = 10;
	
	public const int type2KillCoins = 5;
	
	public const int type3KillCoins = 3;
	
	public const int type1EatCoins = 5;
	
	public const int type2EatCoins = 3;
	
	public const int type3EatCoins = 2;
	
	public const int type1EatXP = 8;
	
	public const int type2EatXP = 5;
	
	public const int type3EatXP = 3;
	
	public const float animalAttackUpgradeFactor = 1.5f;
	
	
	public const int questIterationDamageFactor = 5;
	
	
	public const int lionUnlockLevel = 4;
	
	
	public const int elephantUnlockLevel = 6;
	
	
	public const int snakeUnlockLevel = 2;
	
	
	public const int rhinoUnlockLevel = 8;
	
	public const int lionUnlockPrice = 1000;
	
	
	public const int elephantUnlockPrice = 2000;
	
	
	public const int snakeUnlockPrice = 500;
	
	
	public const int rhinoUnlockPrice = 1500;
	
	/// <summary>
	/// These start equal to baseRatSpeed and baseHareSpeed. Only these static copies can change at
	/// run time; the const base values keep the starting speeds.
	/// </summary>
	public static float updatedRatSpeed = 1.5f;
	
	public static float updatedHareSpeed = 2f;
	
	//Path constants
	public const float baseRatSpeed=1.5f;
	
	public const float baseHareSpeed=2f;
	
	/// <summary>
	/// All three episode constants name the same scene text, and SCENE_MENU is the only other
	/// scene.
	/// </summary>
	public const string SCENE_EPISODE1="Test1 HB";
	
	public const string SCENE_EPISODE2="Test1 HB";
	
	public const string SCENE_EPISODE3="Test1 HB";
	
	public const string SCENE_MENU="MenuScene";

	/// <summary>
	/// A shared flag that starts false and can be set or read by any script.
	/// </summary>
	public static bool isAdShowing = false;
}
