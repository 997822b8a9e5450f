/*
 * Holds static state shared across scenes. It keeps level, checkpoint, score and car indexes, the
 * PlayerPrefs key names, and game flags. Values persist only while the application runs; anything
 * kept longer goes through PlayerPrefs under the keys here. Other scripts read and write these
 * fields directly, for example SelectedCar during car selection and again in the driving scene.
 */
using UnityEngine;

public static class GameConstants  
{
	public static int GamePlayCount = 0;

	public static string RateUsLink = "https://play.google.com/store/apps/details?id=com.lorvotia.carextremedriving";
	public static string MoreAppsLink = "https://play.google.com/store/apps/developer?id=LorvoTia&hl=en";

	public static int TotalLevels = 10;
    /// <summary>
    /// Indexes carPositions in the car camera script, so it must stay below that array's length.
    /// </summary>
    public static int CurrentLevel = 0;
	public static int CurrentCheckPoint = 0;
	public static int CurrentScore = 0;
	/// <summary>
	/// The car selection screen keeps this between 0 and TotalCars - 1. The camera script uses it
	/// to index its car array.
	/// </summary>
	public static int SelectedCar = 0;

	public static string HighScore = "HighScore";
	public static string RemainingTime = "RemainingTime";
	public static string IsAppRated = "IsAppRated";
	/// <summary>
	/// Sound and Music are PlayerPrefs keys, where a stored 1 is treated as on and 0 as off by the
	/// button and selection scripts.
	/// </summary>
	public static string Sound = "Sound";
	public static string Music = "Music";
	public static string UnlockedLevelsNumber = "UnlockedLevelsNumber";
	public static string CurrentTotalScore = "CurrentTotalScore";
	public static string IsAdsEnabled = "IsAdsEnabled";
	public static string IsAFirstTime = "IsAFirstTime";

	public static bool IsLevelRunning = true;
	public static bool IsGamePaused = false;
	public static bool IsLevelFinished = false;
	public static bool IsCarBrakeApplying = false;
	public static bool IsGameOver = false;
	public static bool IsFirstTimeGameStart = true;
	public static bool IsSoomlaStoreInitialized = false;

	/// <summary>
	/// Computed once, when the class is first used. An object named HudCamera must exist in the
	/// loaded scene at that moment, and the value is not recomputed for later scenes or screen
	/// sizes.
	/// </summary>
	public static Vector3 ScreenCenterPos = GameObject.Find ("HudCamera").GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Screen.width / 2f, Screen.height / 2f, GameObject.Find ("HudCamera").GetComponent<Camera> ().nearClipPlane));
}
