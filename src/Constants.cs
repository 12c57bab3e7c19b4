/*
 * Holds static state shared between scenes and scripts: game-state flags, fire-button states, the
 * kill counter and the current level, plus string names used as PlayerPrefs keys. Its Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Constants : MonoBehaviour {
	public static bool GamePaused;
	public static bool GameFailed;
	public static bool GameCompleted;
	public static bool timeUp;
	public static bool attackonBomb;


	public static int selectedSoldier;

	public static bool firePressed = false;
    public static bool RocketFirePressed = false;

	public static int killCounter;

	public static int totalEnemies;
	
	/// <summary>
	/// These strings are PlayerPrefs key names, not stored values; GameUIController and
	/// LevelSelection read and write integers under them.
	/// </summary>
	public static string rateGame="rateGame";
	public static string gamePlayTime="gamePlayTime";

	public static int level=2;

	public static string modeSelected="Forest";

	public static string totalCoins="totalCoins";
	public static string LastLevelUnLock="LastLevelUnLock";
	public static string LastLevelUnLockDesertMode = "LastLevelUnLockDesertMode";

	public static string Soldier0="Soldier0";
	public static string Soldier1="Soldier1";
	public static string Soldier2="Soldier2";


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
