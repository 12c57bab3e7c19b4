/*
 * Runs the in-game dialogues, the end-of-level rewards and the saved progress. Start resets the
 * shared flags, shows a random objective and freezes time until OK sets timeScale back to 1.
 * GameFailed and GameCompleted set a flag and start a coroutine that waits, shows the matching
 * dialogue, updates coins in PlayerPrefs, shows an ad and freezes time again. Pause, Resume, Home,
 * Restart and Next move between those states.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start; TimeManager calls GameFailed through it, so it is null until this
	/// object's Start has run.
	/// </summary>
	public static GameUIController instance;

	AudioSource[] allAudioSources;
    public GameObject GamePausedDialogue;
    public GameObject GameFailedDialogue;
    public GameObject GameCompletedDialogue;
	public GameObject objectiveDialogue;
    public string[] objectives;
	public Text objectiveText;
	public GameObject timeUpDialogue;
	public AudioClip buttonSound;
	public AudioSource audioSource;

	public GameObject rateUsDialogue;


	void OnEnable ()
	{
	}

	void OnDisable ()
	{

	}

	void Start () {
		Constants.GamePaused = false;
        Constants.firePressed = false;
        Constants.RocketFirePressed = false;
        Constants.attackonBomb = false;
		instance = this;
		objectiveDialogue.SetActive (true);
		// Integer Random.Range excludes its upper bound, so the index lies between 0 and
		// objectives.Length - 1.
		objectiveText.text=objectives[Random.Range(0,objectives.Length)];

		// Runs only on first launch: it seeds the completion counter and the rate flag that
		// WaitForGameCompleted reads.
		if(!PlayerPrefs.HasKey(Constants.rateGame))
        {
			PlayerPrefs.SetInt(Constants.gamePlayTime,0);
			PlayerPrefs.SetInt (Constants.rateGame, 0);
		}

		// Time stays frozen while the objective dialogue is shown; OK sets timeScale back to 1.
		Time.timeScale = 0;
		Constants.killCounter = 0;
        AdsManager.instance.HideBanner();
	}

	void Update()
    {
        // Time.time is scaled time, so the skybox stops turning whenever timeScale is 0.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * 0.5f);
	}

	/// <summary>
	/// Only writes the shared flag, which Start clears on every scene load.
	/// </summary>
	public void FireMachineGun(bool t)
    {
		Constants.firePressed = t;
	}
	
    public void FireRocketGun(bool t)
    {
        Constants.RocketFirePressed = t;
    }

    void MissedHeadShot()
    {
    }

    IEnumerator waitForRemoveMsg()
    {
        yield return new WaitForSeconds(2.0f);
    }

    void HeadShotFire()
    {
        Handheld.Vibrate();
        StartCoroutine(waitForRemoveMsg());
    }

	/// <summary>
	/// Setting timeScale to 0 stops scaled time; Resume sets it back to 1. Only Start clears
	/// Constants.GamePaused.
	/// </summary>
	public void GamePaused()
	{
        GamePausedDialogue.SetActive(true);
        Constants.GamePaused = true;
		audioSource.PlayOneShot (buttonSound);
		AdsManager.instance.ShowChartBoost();
		Time.timeScale = 0;
	}
	
	public void GameFailed()
	{
		Constants.GameFailed = true;
		StartCoroutine(WaitForGameFailed());
	}

	/// <summary>
	/// Coins are added before the wait, with integer Random.Range giving 500 to 999. The wait runs
	/// in scaled time. Constants.timeUp, which TimeManager sets before calling GameFailed, picks
	/// the time-up dialogue over the failure dialogue.
	/// </summary>
	IEnumerator WaitForGameFailed()
	{
		PlayerPrefs.SetInt(Constants.totalCoins, PlayerPrefs.GetInt(Constants.totalCoins) + Random.Range(500,1000));
		yield return new WaitForSeconds(2);
		if (Constants.timeUp) {
				timeUpDialogue.SetActive(true);			
		} else {
			GameFailedDialogue.SetActive(true);	
		}
		AdsManager.instance.ShowUnityAd();
		Time.timeScale = 0;
	}
	
	public void GameCompleted()
	{
		Constants.GameCompleted = true;
		StartCoroutine(WaitForGameCompleted());
	}
	
	IEnumerator WaitForGameCompleted()
    {
		yield return new WaitForSeconds(1);
		// While rateGame is 0, completions are counted and every second one shows the rate
		// dialogue. For example, stored 1 becomes 2, the dialogue opens and the counter goes back
		// to 0.
		if(PlayerPrefs.GetInt(Constants.rateGame)==0){
			PlayerPrefs.SetInt(Constants.gamePlayTime,PlayerPrefs.GetInt(Constants.gamePlayTime)+1);
			if(PlayerPrefs.GetInt(Constants.gamePlayTime)==2){
				rateUsDialogue.SetActive(true);
				PlayerPrefs.SetInt(Constants.gamePlayTime, 0);
			}
		}
        GameCompletedDialogue.SetActive(true);
		Constants.GameCompleted = true;
        // Integer Random.Range gives 5000 to 9999 coins.
        PlayerPrefs.SetInt(Constants.totalCoins, PlayerPrefs.GetInt(Constants.totalCoins) + Random.Range(5000,10000));
		if (MenuUIManager.selectedMode == ModeSelection.Forest){
			// Only clearing the highest unlocked level advances the unlock, up to the last level 10;
			// replaying an earlier one changes nothing. E.g. stored 3 and level 3 cleared gives 4.
			if(Constants.level==PlayerPrefs.GetInt(Constants.LastLevelUnLock))
			{
				PlayerPrefs.SetInt(Constants.LastLevelUnLock,Mathf.Min(PlayerPrefs.GetInt(Constants.LastLevelUnLock)+1,10));
				// Writes a key such as "Level3"; both modes use the same "Level" prefix.
				PlayerPrefs.SetInt("Level"+Constants.level,1);
			}
		}else{
			// Same rule as the forest branch, but the unlock is tracked under the desert-mode key.
			if(Constants.level==PlayerPrefs.GetInt(Constants.LastLevelUnLockDesertMode))
			{
				PlayerPrefs.SetInt(Constants.LastLevelUnLockDesertMode,Mathf.Min(PlayerPrefs.GetInt(Constants.LastLevelUnLockDesertMode)+1,10));
				PlayerPrefs.SetInt("Level"+Constants.level,1);
			}

		}

		AdsManager.instance.ShowUnityAd();
		Time.timeScale = 0;
    }

	public void Resume()
	{
        GamePausedDialogue.SetActive(false);
		audioSource.PlayOneShot (buttonSound);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Time.timeScale carries across scene loads, so it is reset to 1 before the menu loads.
	/// </summary>
	public void Home()
	{
		Time.timeScale = 1;

		audioSource.PlayOneShot (buttonSound);
		SceneManager.LoadScene ("MainMenu");
		if (Constants.GamePaused) {
				
		}
		}
	
	public void Restart()
	{
		audioSource.PlayOneShot (buttonSound);
		// Reloads the current scene by name; Start then resets the shared flags.
		SceneManager.LoadScene (Application.loadedLevelName);
	}
    
	/// <summary>
	/// Level 10 is the last level, so from level 10 the menu loads instead. Otherwise the shared
	/// level goes up by one before the mode's scene loads, because the next scene indexes its
	/// arrays with level - 1.
	/// </summary>
	public void Next()
    {
		audioSource.PlayOneShot (buttonSound);
        if(Constants.level!=10)
        {
    		Constants.level++;
			if(MenuUIManager.selectedMode==ModeSelection.Forest)
			{
        		SceneManager.LoadScene ("GamePlayForest");
			}else{
				SceneManager.LoadScene ("GamePlayDesert");
			}
        }else{
			SceneManager.LoadScene ("MainMenu");
        }
    }
	
	public void OK()
    {
		audioSource.PlayOneShot (buttonSound);
		objectiveDialogue.SetActive (false);
		Time.timeScale = 1;
	}

	public void NotRate(){
		audioSource.PlayOneShot (buttonSound);
		rateUsDialogue.SetActive (false);
	}

	/// <summary>
	/// Setting rateGame to 1 stops the completion counter in WaitForGameCompleted for good.
	/// </summary>
	public void RateUs()
	{
		audioSource.PlayOneShot (buttonSound);
		PlayerPrefs.SetInt (Constants.rateGame, 1);
		rateUsDialogue.SetActive (false);
		AdsManager.instance.RateUs ();

	}
	
	void AlertMessgaeShow()
	{	
		StartCoroutine(waitForMessgae());
	}

    IEnumerator waitForMessgae()
    {
        yield return new WaitForSeconds(4.0f);
    }
	
	/// <summary>
	/// Only sources that exist at call time are unmuted; sources created later are not affected.
	/// The listener is found by the object name "Main Camera".
	/// </summary>
	public void allSoundOn()
	{
		allAudioSources = FindObjectsOfType<AudioSource>();	
		GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=true;
		for (int audioS = 0; audioS < allAudioSources.Length; audioS++)
		{
			allAudioSources[audioS].mute=false;
		}
	}

	/// <summary>
	/// Mutes only the sources found at call time and disables the listener on the object named
	/// "Main Camera".
	/// </summary>
	public void allSoundOff()
	{
		allAudioSources = FindObjectsOfType<AudioSource>();	
		GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=false;
		for (int audioS = 0; audioS < allAudioSources.Length; audioS++)
		{
			allAudioSources[audioS].mute=true;
		}
	}
}
