/*
 * Drives the main menu as a chain of panels: main menu, robot selection, mode selection, then a
 * level selection for each mode. Each step plays one panel's animation forward and the previous
 * panel's animation backward. The chosen mode is kept in a static field so it outlives this scene
 * and can be read by the level loader. Button handlers play the click sound through the
 * AudioSource fetched in Start, so Start must run before any handler. Escape or the exit button
 * opens a confirm panel: Yes quits and No hides it.
 */
using UnityEngine;

public enum ModeSelection
{
    Forest,
    Desert
};
public class MenuUIManager : MonoBehaviour {


    /// <summary>
    /// Static, so the value survives scene loads; Start resets it to Forest whenever the menu scene
    /// starts.
    /// </summary>
    public static ModeSelection selectedMode;

    public GameObject mainMenuBg;
    public GameObject robotSelectionBg;
    public GameObject robotSelectionBgFireButton;
    public GameObject ModeSelectionBg;
    public GameObject ForestModeLevelSelectionBg;
    public GameObject DesertModeLevelSelectionBg;
    public Animation anim;
    public GameObject loading;
    public GameObject exitPanel;

    public AudioClip buttonSound;
    public AudioSource aud;

    public GameObject splash;

    public LevelSelection levelSelectionScript;
    void Start()
    {
        selectedMode = ModeSelection.Forest;
		splash.SetActive(true);
        selectedMode = ModeSelection.Forest;
        aud = GetComponent<AudioSource>();
        exitPanel.SetActive(false);
        // The splash stays visible for two seconds, then SplashOff hides it.
        Invoke("SplashOff", 2); 
    }
    void SplashOff()
    {
        splash.SetActive(false);

    }
    void Update()
    {
        // Rotation grows by two units per second of game time, e.g. 90 after 45 seconds.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * 2);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitPanel.SetActive(true);
            AdsManager.instance.ShowAppLovin();
        }
    }
    public void Yes()
    {
        aud.PlayOneShot(buttonSound);
        Application.Quit();
    }
    public void No()
    {
        aud.PlayOneShot(buttonSound);
        exitPanel.SetActive(false);
    }
    public void PlayMainMenu()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(robotSelectionBg, mainMenuBg);
        robotSelectionBgFireButton.SetActive(true);
        AdsManager.instance.ShowAppLovin();
    }
    public void BackRobotSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(mainMenuBg, robotSelectionBg);
        robotSelectionBgFireButton.SetActive(false);
    }
    public void PlayRobotSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(ModeSelectionBg, robotSelectionBg);
        robotSelectionBgFireButton.SetActive(false);
        AdsManager.instance.ShowInterstitial();
    }
    public void BackModeSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(robotSelectionBg, ModeSelectionBg);
    }
    /// <summary>
    /// Turns level selection off and reverses the panel of whichever mode was picked, so the
    /// matching level panel slides away.
    /// </summary>
    public void BackLevelSelection()
    {
        levelSelectionScript.enabled = false;
        aud.PlayOneShot(buttonSound);
        if (selectedMode == ModeSelection.Forest)
        {
            playAnimation(ModeSelectionBg, ForestModeLevelSelectionBg);
        }else
        {
            playAnimation(ModeSelectionBg, DesertModeLevelSelectionBg);
        }

        robotSelectionBgFireButton.SetActive(true);
    }
    public void ForestModeSelected()
    {
        // Enabled before StartLevelSelection runs; BackLevelSelection disables it again.
        levelSelectionScript.enabled = true;
        selectedMode = ModeSelection.Forest;
        aud.PlayOneShot(buttonSound);
        playAnimation(ForestModeLevelSelectionBg, ModeSelectionBg);
        Debug.Log("mode is " + selectedMode);

        levelSelectionScript.StartLevelSelection();
    }
    public void DesetModeSelected()
    {
        
        levelSelectionScript.enabled = true;
        selectedMode = ModeSelection.Desert;
        aud.PlayOneShot(buttonSound);
        playAnimation(DesertModeLevelSelectionBg, ModeSelectionBg);
        Debug.Log("mode is " + selectedMode);

        levelSelectionScript.StartLevelSelection();
    }
    public void PlayLevelSelection()
    {
        aud.PlayOneShot(buttonSound);
        loading.SetActive(true);
    }    

    /// <summary>
    /// The forward object's clip plays from the start at normal speed. The reverse object's clip is
    /// jumped to its end and played at speed -1, so it runs back to its start. Either argument may
    /// be null and is then skipped, and the anim field ends up holding the last object's Animation.
    /// </summary>
    void playAnimation(GameObject forwardObject, GameObject reverseObject)
    {
        if (forwardObject)
        {
            anim = forwardObject.GetComponent<Animation>();
            anim[anim.clip.name].speed = 1;
            anim.Play();
        }
        if (reverseObject)
        {
            anim = reverseObject.GetComponent<Animation>();
            anim[anim.clip.name].time = anim[anim.clip.name].length;
            anim[anim.clip.name].speed = -1;
            anim.Play();
        }
    }

    public void RateUs()
    {
        aud.PlayOneShot(buttonSound);
        AdsManager.instance.RateUs();
    }

    public void MoreApps()
    {
        aud.PlayOneShot(buttonSound);
        AdsManager.instance.MoreApps();
    }
    public void ExitPressed()
    {
        exitPanel.SetActive(true);
        AdsManager.instance.ShowAppLovin();
    }
   
}
