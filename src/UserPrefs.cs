// The player's saved progress and settings, kept in PreviewLabs.PlayerPrefs.
// Loaded on first use (or by Load when the save folder changes); Save writes them back.
using P = PreviewLabs.PlayerPrefs;

public static class UserPrefs {
	// Build setting, not saved.
	public static bool isAmazonBuild = false;
	// Not saved.
	public static bool isRestoreTransaction, openDoor, closeDoor;

	public static bool isSound, isMusic, isRatesUS, isCoinsPurchsed;
	public static bool isLionUnlock, isElephantUnlock, isRhinoUnlock, isSnakeUnlock;
	// Whether family member 1/2 has joined.
	public static bool supportAnimal1, supportAnimal2;
	public static int totalCoins, coinsCollected, accelerometerFactor, currentCameraControl;
	public static int currentEpisode, currentLevel, currentVehicle, questIterations, remainingUnlockAnimal;
	public static int AttackBarCounter, HealthBarCounter, EnergyBarCounter, Family1Counter, Family2Counter;

	static UserPrefs () {
		Load ();
	}

	// Reads every saved value; a missing key gives its first-run value.
	public static void Load () {
		isSound = P.GetBool ("isSound", true);
		isMusic = P.GetBool ("isMusic", true);
		isRatesUS = P.GetBool ("isRatesUS", false);
		isCoinsPurchsed = P.GetBool ("isCoinsPurchsed", false);
		isLionUnlock = P.GetBool ("isLionUnlock", false);
		isElephantUnlock = P.GetBool ("isElephantUnlock", false);
		isRhinoUnlock = P.GetBool ("isRhinoUnlock", false);
		isSnakeUnlock = P.GetBool ("isSnakeUnlock", false);
		supportAnimal1 = P.GetBool ("supportAnimal1", false);
		supportAnimal2 = P.GetBool ("supportAnimal2", false);
		totalCoins = P.GetInt ("totalCoins", 0);
		coinsCollected = P.GetInt ("coinsCollected", 0);
		// 2 is joystick control, 1 tilt.
		accelerometerFactor = P.GetInt ("accelerometerFactor", 2);
		// 0 is the initial camera view (SmoothFollow sets it on start).
		currentCameraControl = P.GetInt ("currentCameraControl", 0);
		currentEpisode = P.GetInt ("currentEpisode", 1);
		currentLevel = P.GetInt ("currentLevel", 1);
		currentVehicle = P.GetInt ("currentVehicle", 1);
		// Completed cycles of the 20 quests.
		questIterations = P.GetInt ("questIterations", 0);
		remainingUnlockAnimal = P.GetInt ("remainingUnlockAnimal", 4);
		AttackBarCounter = P.GetInt ("AttackBarCounter", 1);
		HealthBarCounter = P.GetInt ("HealthBarCounter", 1);
		EnergyBarCounter = P.GetInt ("EnergyBarCounter", 1);
		// 0 is locked.
		Family1Counter = P.GetInt ("Family1Counter", 0);
		Family2Counter = P.GetInt ("Family2Counter", 0);
	}

	public static void Save () {
		P.SetBool ("isSound", isSound);
		P.SetBool ("isMusic", isMusic);
		P.SetBool ("isRatesUS", isRatesUS);
		P.SetBool ("isCoinsPurchsed", isCoinsPurchsed);
		P.SetBool ("isLionUnlock", isLionUnlock);
		P.SetBool ("isElephantUnlock", isElephantUnlock);
		P.SetBool ("isRhinoUnlock", isRhinoUnlock);
		P.SetBool ("isSnakeUnlock", isSnakeUnlock);
		P.SetBool ("supportAnimal1", supportAnimal1);
		P.SetBool ("supportAnimal2", supportAnimal2);
		P.SetInt ("totalCoins", totalCoins);
		P.SetInt ("coinsCollected", coinsCollected);
		P.SetInt ("accelerometerFactor", accelerometerFactor);
		P.SetInt ("currentCameraControl", currentCameraControl);
		P.SetInt ("currentEpisode", currentEpisode);
		P.SetInt ("currentLevel", currentLevel);
		P.SetInt ("currentVehicle", currentVehicle);
		P.SetInt ("questIterations", questIterations);
		P.SetInt ("remainingUnlockAnimal", remainingUnlockAnimal);
		P.SetInt ("AttackBarCounter", AttackBarCounter);
		P.SetInt ("HealthBarCounter", HealthBarCounter);
		P.SetInt ("EnergyBarCounter", EnergyBarCounter);
		P.SetInt ("Family1Counter", Family1Counter);
		P.SetInt ("Family2Counter", Family2Counter);
		P.Flush ();
	}
}
