/*
 * Sets up the level-select buttons for both modes and passes the chosen level on through
 * Constants.level. StartLevelSelection must run first: it assigns aud, locks every button, seeds
 * the unlock keys on first run, unlocks the saved number of buttons per mode and highlights the
 * highest unlocked level. LevelSelected moves the highlight and sets the level. Play shows the
 * loading screen and loads the gameplay scene after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
	private string sceneName;
	public GameObject loading;
	public AudioClip buttonSound;
	public AudioSource aud;
	int lastunlock;
	public GameObject[] levels;
	public GameObject[] levelsDesertMode;
	public GameObject[] hover;
	
	private  string levelNumber;

	// Use this for initialization
	public void StartLevelSelection () {
		Time.timeScale=1;
		loading.SetActive (false);
		aud = GetComponent<AudioSource> ();
		// Both arrays are walked with the same index, so levelsDesertMode needs at least
		// levels.Length entries.
		for(int i=0;i<levels.Length;i++)
		{
			levels[i].transform.FindChild("h").gameObject.SetActive(false);
			levelsDesertMode[i].transform.FindChild("h").gameObject.SetActive(false);
			levels[i].GetComponent<UnityEngine.UI.Button>().interactable=false;
			levelsDesertMode[i].GetComponent<UnityEngine.UI.Button>().interactable=false;
		}
		// Only the forest key is checked, but both keys are seeded to 1 together.
		if(!PlayerPrefs.HasKey(Constants.LastLevelUnLock))
		{
			PlayerPrefs.SetInt(Constants.LastLevelUnLock,1);
			PlayerPrefs.SetInt(Constants.LastLevelUnLockDesertMode,1);
		}
		if(MenuUIManager.selectedMode==ModeSelection.Forest)
		{
			lastunlock=PlayerPrefs.GetInt(Constants.LastLevelUnLock);

		}else{
			lastunlock=PlayerPrefs.GetInt(Constants.LastLevelUnLockDesertMode);
		}
		// The stored value is a count. For example, 3 unlocks the buttons at indices 0, 1 and 2.
		// GameUIController caps it at 10, so each array needs up to 10 entries.
		for(int i=0;i<PlayerPrefs.GetInt(Constants.LastLevelUnLock);i++)
		{
			levels[i].transform.FindChild("Lock").gameObject.SetActive(false);
			levels[i].GetComponent<UnityEngine.UI.Button>().interactable=true;
		}
		for(int i=0;i<PlayerPrefs.GetInt(Constants.LastLevelUnLockDesertMode);i++)
		{
			levelsDesertMode[i].transform.FindChild("Lock").gameObject.SetActive(false);
			levelsDesertMode[i].GetComponent<UnityEngine.UI.Button>().interactable=true;
		}

		Debug.Log(MenuUIManager.selectedMode);
		if(MenuUIManager.selectedMode==ModeSelection.Forest)
		{
			// The highest unlocked level is selected by default. For example, lastunlock 3 sets
			// level 3 and highlights index 2.
			Constants.level=lastunlock;
			levels[Constants.level-1].transform.FindChild("h").gameObject.SetActive(true);
		}else{
			Constants.level=lastunlock;
			levelsDesertMode[Constants.level-1].transform.FindChild("h").gameObject.SetActive(true);
		}
		Debug.Log(Constants.level);
		aud = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// lvl is 1-based and indexes the current mode's array at lvl - 1.
	/// </summary>
	public void LevelSelected(int lvl)
	{
		aud.PlayOneShot (buttonSound);
		Debug.Log(hover.Length);
		for(int i=0;i<levels.Length;i++)
		{
			levels[i].transform.FindChild("h").gameObject.SetActive(false);
			levelsDesertMode[i].transform.FindChild("h").gameObject.SetActive(false);

		}
		if(MenuUIManager.selectedMode==ModeSelection.Forest)
		{
			// Hides the button's first child as well as showing its "h" highlight.
			levels[lvl-1].transform.GetChild(0).gameObject.SetActive(false);
			levels[lvl-1].transform.FindChild("h").gameObject.SetActive(true);
		}else{
			levelsDesertMode[lvl-1].transform.GetChild(0).gameObject.SetActive(false);
			levelsDesertMode[lvl-1].transform.FindChild("h").gameObject.SetActive(true);
		}

		sceneName = "Scene1";
		Constants.level=lvl;
		Debug.Log(Constants.level);
	}



	// Update is called once per frame
	void Update () {
	
	}

	public void Play(){
		sceneName = "Scene1";
		if(sceneName!=null)
		{
			aud.PlayOneShot (buttonSound);			
			loading.SetActive(true);
			StartCoroutine(waitToLoadGamePlay());
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time; StartLevelSelection set timeScale to 1, so the delay
	/// elapses. The same scene loads for both modes.
	/// </summary>
	IEnumerator waitToLoadGamePlay()
    {
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadSceneAsync("GamePlay");
    }

	public void Back(){
		aud.PlayOneShot (buttonSound);
		Application.LoadLevel("ModeSelection");
	}
}
