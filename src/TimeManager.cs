/*
 * Counts down the level's time limit, taken from levelTime[level - 1], and shows it as minutes and
 * seconds. When the display reaches 00 : 00 it sets timeUp once and calls
 * GameUIController.GameFailed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour {
    public static TimeManager instance;

	public float[] levelTime;
	public float timer;

	int minutes;
	int seconds;
	string timeNow;
	
	public Text timerText;
	
	   void Start (){
		instance = this;
		timer = levelTime[Constants.level-1];
		
		minutes = (int) timer / 60;
		seconds = (int) timer % 60;
		Constants.GameFailed = false;
		Constants.timeUp = false;
	}

    void Update()
    {
		if (!Constants.GameFailed && !Constants.timeUp) {
			timer -= Time.deltaTime;
			// Time.deltaTime is 0 while timeScale is 0, so the clock pauses. The cast truncates,
			// so 0.7 seconds left already shows 0 and 0.
			minutes = (int)timer / 60;
			seconds = (int)timer % 60;
		}

		if(!Constants.timeUp && minutes==0 && seconds==0)
		{
			Constants.timeUp=true;
			GameUIController.instance.GameFailed();
		}

		timerText.text = minutes.ToString("00") + " : " + seconds.ToString("00");
	}
}
