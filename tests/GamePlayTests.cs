/*
 * Plays levels by host commands and checks timers, pickups, pay, unlocks, dialogues, pausing,
 * sound, fire flags and the health slider's width. Each test reaches a level through Game.Level,
 * which enters from a fresh main menu and waits 2.5 s for the load. It then runs commands and
 * reads the result from active objects, PlayerPrefs, Time.timeScale and Game.Output, where
 * AdsManager's log lines land. Objects are looked up by the names that Scenes gives them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests {
	static string Timer() { return Game.Find("Timer").GetComponent<Text>().text; }

	static int Coins() { return PlayerPrefs.GetInt(Constants.totalCoins); }

	/// <summary>
	/// Wins from any point of a level: Restart brings the objective back, OK dismisses it, the
	/// final medal wins, and the wait lets the completed dialogue appear, since it comes one second
	/// later.
	/// </summary>
	static void Win() { Game.Run("GameUIController.Restart", "GameUIController.OK", "touch FinalMedalPick", "wait 1"); }

	[Theory]
	[InlineData("Forest", "", 0)]
	[InlineData("Forest", "RobotSelection.NextRobot", 1)]
	[InlineData("Desert", "RobotSelection.PrevRobot", 2)]
	public void LevelStartsWithTheObjectiveTheChosenLevelAndSoldier(string mode, string showroom, int soldier) {
		Game.Level(mode, 2, showroom);
		Assert.True(Game.Shown("ObjectiveDialogue"));
		Assert.Contains(Game.Find("Objective").GetComponent<Text>().text, GameUIController.instance.objectives);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ads: banner hidden", Game.Output);
		foreach (var m in new[] { "Forest", "Desert" })
			for (int n = 1; n <= 10; n++) Assert.Equal(m == mode && n == 2, Game.Shown(m + "Level" + n));
		for (int i = 0; i < 3; i++) Assert.Equal(i == soldier, Game.Shown("Soldier" + i));
		var player = Game.Find("Player").GetComponent<PlayerSelected>();
		Assert.Equal("Avatar" + soldier, player.tpsAnimator.avatar.name);
		Assert.Equal("Uniform" + soldier, player.soldierMesh.materials[0].name);
		Game.Run("GameUIController.OK", "wait 1");
		Assert.False(Game.Shown("ObjectiveDialogue"));
		Assert.Equal(1, Time.timeScale);
		// In play the skybox's _Rotation is half of Time.time, against twice Time.time on the
		// menu.
		Assert.Equal(Time.time * 0.5f, RenderSettings.skybox.GetFloat("_Rotation"), 3);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndTimesUpAtZero() {
		Game.Level("Forest", 1);
		Assert.Equal("01 : 30", Timer());
		// The timer is set directly. While frozen at timeScale 0 it shows 125.7 s as 02 : 05, with
		// the fraction dropped.
		TimeManager.instance.timer = 125.7f;
		Game.Run("");
		Assert.Equal("02 : 05", Timer());
		Game.Run("GameUIController.OK", "wait 1");
		// One second of play after OK leaves 124.7 s, shown as 02 : 04.
		Assert.Equal("02 : 04", Timer());
		TimeManager.instance.timer = 1.5f;
		// With 1.5 s left, 0.4 s of play doesn't reach time-up but 0.6 s does. Time-up therefore
		// comes while under a second remains, with 00 : 00 shown.
		Game.Run("wait 0.4");
		Assert.False(Constants.timeUp);
		Game.Run("wait 0.2");
		Assert.True(Constants.timeUp);
		Assert.Equal("00 : 00", Timer());
		Game.Run("wait 2");
		Assert.True(Game.Shown("TimeUpDialogue"));
		Assert.False(Game.Shown("FailedDialogue"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FailingPaysAtOnceAndShowsTheDialogueAfterTwoSeconds() {
		Game.Level("Desert", 1);
		Game.Run("GameUIController.OK", "GameUIController.GameFailed");
		Assert.InRange(Coins(), 500, 999);
		// The dialogue holds off for 19 frames of 0.1 s and shows on the 20th, two seconds after
		// failing.
		Game.Run("wait 1.9");
		Assert.False(Game.Shown("FailedDialogue"));
		Game.Run("wait 0.1");
		Assert.True(Game.Shown("FailedDialogue"));
		Assert.False(Game.Shown("TimeUpDialogue"));
		Assert.Contains("Ads: Unity ad", Game.Output);
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData("Forest")]
	[InlineData("Desert")]
	public void WinningTheHighestLevelUnlocksTheNextOfThatModeOnlyUpToTheLastAndAReplayNothing(string mode) {
		// Game.Level unlocks both modes up to 3, so winning level 3 raises only the played mode to
		// 4. Replaying it through Win leaves both values as they were.
		Game.Level(mode, 3);
		Game.Run("GameUIController.OK", "touch FinalMedalPick");
		int coins = Coins();
		Game.Run("wait 0.9");
		Assert.False(Game.Shown("CompletedDialogue"));
		Game.Run("wait 0.1");
		Assert.True(Game.Shown("CompletedDialogue"));
		Assert.InRange(Coins() - coins, 5000, 9999);
		Assert.Contains("Ads: Unity ad", Game.Output);
		Assert.Equal(0, Time.timeScale);
		void Unlocked() {
			Assert.Equal(mode == "Forest" ? 4 : 3, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
			Assert.Equal(mode == "Desert" ? 4 : 3, PlayerPrefs.GetInt(Constants.LastLevelUnLockDesertMode));
		}
		Unlocked();
		Win();
		Unlocked();
		// At level 10 a win doesn't unlock past 10; this is read after going back through the menu
		// to the forest level list.
		Game.Level(mode, 10);
		Win();
		Game.Run("GameUIController.Home", "MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.ForestModeSelected");
		Assert.Equal(10, PlayerPrefs.GetInt(mode == "Forest" ? Constants.LastLevelUnLock : Constants.LastLevelUnLockDesertMode));
	}

	[Fact]
	public void EverySecondWinAsksForARatingUntilRated() {
		Game.Level("Forest", 1);
		// The prompt comes after every second win: not after the first, but after the second.
		// NotRate only hides it, while RateUs stores rateGame 1 and stops later prompts.
		Win();
		Assert.False(Game.Shown("RateUsDialogue"));
		Win();
		Assert.True(Game.Shown("RateUsDialogue"));
		Game.Run("GameUIController.NotRate");
		Assert.False(Game.Shown("RateUsDialogue"));
		Win();
		Win();
		Assert.True(Game.Shown("RateUsDialogue"));
		Game.Run("GameUIController.RateUs");
		Assert.False(Game.Shown("RateUsDialogue"));
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.rateGame));
		Assert.Contains("Ads: store rating page", Game.Output);
		Win();
		Win();
		Assert.False(Game.Shown("RateUsDialogue"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt() {
		Game.Level("Forest", 1);
		Game.Run("GameUIController.OK", "GameUIController.GamePaused");
		Assert.True(Game.Shown("PausedDialogue"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ads: ChartBoost ad", Game.Output);
		Game.Run("GameUIController.Resume");
		Assert.False(Game.Shown("PausedDialogue"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HomeRestartAndNextLeaveTheLevel() {
		Game.Level("Desert", 9);
		// Restart reloads the same level. Next moves from 9 to 10 in the same scene, and from 10
		// back to the main menu.
		Game.Run("GameUIController.OK", "GameUIController.Restart");
		Assert.True(Game.Shown("ObjectiveDialogue"));
		Assert.True(Game.Shown("DesertLevel9"));
		Game.Run("GameUIController.Next");
		Assert.Equal("GamePlayDesert", Application.loadedLevelName);
		Assert.True(Game.Shown("DesertLevel10"));
		Game.Run("GameUIController.Next");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Game.Level("Forest", 1);
		Game.Run("GameUIController.Next");
		Assert.Equal("GamePlayForest", Application.loadedLevelName);
		Assert.True(Game.Shown("ForestLevel2"));
		// Home from the paused game returns to the menu with timeScale back at 1.
		Game.Run("GameUIController.GamePaused", "GameUIController.Home");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CoinPickupPaysOnceHidesAndLeavesAParticleAndTimePickupAddsSeconds() {
		Game.Level("Forest", 1);
		Game.Run("GameUIController.OK", "touch CoinPick");
		int coins = Coins();
		Assert.InRange(coins, 500, 999);
		// A second touch of the same coin pays nothing. Its model is hidden, and a particle clone
		// stands at the player's x and z until the coin is gone a second later.
		Game.Run("touch CoinPick");
		Assert.Equal(coins, Coins());
		Assert.False(Game.Find("CoinPick").transform.FindChild("Model").GetComponent<Renderer>().enabled);
		var particle = Game.Find("HitParticle(Clone)").transform.position;
		Assert.Equal((4f, 2f), (particle.x, particle.z));
		Game.Run("wait 1");
		Assert.False(Game.Shown("CoinPick"));
		float timer = TimeManager.instance.timer;
		Game.Run("touch TimePick");
		// The time pickup adds 30 s and no coins.
		Assert.Equal(timer + 30, TimeManager.instance.timer);
		Assert.Equal(coins, Coins());
	}

	[Fact]
	public void SoundOffMutesEverySourceAndTheListenerAndOnUndoesIt() {
		Game.Level("Forest", 1);
		var listener = Game.Find("Main Camera").GetComponent<AudioListener>();
		Game.Run("GameUIController.allSoundOff");
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.True(source.mute));
		Assert.False(listener.enabled);
		Game.Run("GameUIController.allSoundOn");
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.False(source.mute));
		Assert.True(listener.enabled);
	}

	[Fact]
	public void FireButtonsSetTheFlagsAndANewLevelClearsThem() {
		Game.Level("Forest", 1);
		Game.Run("GameUIController.FireMachineGun true", "GameUIController.FireRocketGun true");
		Assert.True(Constants.firePressed && Constants.RocketFirePressed);
		Game.Run("GameUIController.FireMachineGun false");
		Assert.False(Constants.firePressed);
		Game.Run("GameUIController.FireMachineGun true", "GameUIController.Restart");
		Assert.False(Constants.firePressed || Constants.RocketFirePressed);
	}

	[Fact]
	public void SliderWidthFollowsTheMaximumOnlyWhenItChanges() {
		Game.Level("Forest", 1);
		var size = Game.Find("HealthSlider").GetComponent<vSliderSizeControl>();
		// Width follows maxValue / 10 only when the maximum changes. 100 gives 10, a width set by
		// hand to 3 stays while the maximum is unchanged, and 150 gives 15.
		Game.Run("vSliderSizeControl.UpdateScale");
		Assert.Equal((10f, 20f), (size.rectTransform.sizeDelta.x, size.rectTransform.sizeDelta.y));
		size.rectTransform.sizeDelta = new Vector2 { x = 3, y = 20 };
		Game.Run("vSliderSizeControl.UpdateScale");
		Assert.Equal(3f, size.rectTransform.sizeDelta.x);
		size.slider.maxValue = 150;
		Game.Run("vSliderSizeControl.UpdateScale");
		Assert.Equal(15f, size.rectTransform.sizeDelta.x);
	}
}
