/*
 * Drives the main menu by host commands from a fresh start and checks the splash, exit prompt,
 * panel moves, store links, soldier showroom, buying, level lists and the load into a level. Panel
 * moves are read off each panel's own animation state, whose clip lasts one second. Helpers check
 * the showroom's shown soldier and buttons, and each level button's interactable flag with its
 * Lock and h children.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Gives the state of the clip that the panel's moves play.
	/// </summary>
	static AnimationState Anim(string panel) {
		var anim = Game.Find(panel).GetComponent<Animation>();
		return anim[anim.clip.name];
	}

	/// <summary>
	/// The out panel starts back from its end; a frame later both have run to their ends.
	/// </summary>
	static void Moves(string command, string inPanel, string outPanel) {
		Game.Run(command);
		// The outgoing panel turns to speed -1 from time 1, its end. Eleven frames of 0.1 s later
		// the incoming panel has reached 1 at speed 1, and the outgoing one is clamped at 0.
		Assert.Equal((-1f, 1f), (Anim(outPanel).speed, Anim(outPanel).time));
		Game.Run("wait 1.1");
		Assert.Equal((1f, 1f), (Anim(inPanel).speed, Anim(inPanel).time));
		Assert.Equal(0f, Anim(outPanel).time);
	}

	/// <summary>
	/// Checks the selected index, that only that soldier shows, which of Play and Buy is shown, and
	/// the price text.
	/// </summary>
	static void AssertSoldier(int soldier, string button, string price) {
		Assert.Equal(soldier, Constants.selectedSoldier);
		for (int i = 0; i < 3; i++) Assert.Equal(i == soldier, Game.Shown("Soldier" + i));
		Assert.Equal(button == "Play", Game.Shown("Play"));
		Assert.Equal(button == "Buy", Game.Shown("Buy"));
		Assert.Equal(price, Game.Find("Price").GetComponent<Text>().text);
	}

	static void AssertList(GameObject[] buttons, int unlocked, int highlighted) {
		for (int i = 0; i < buttons.Length; i++) {
			// The first unlocked buttons are interactable and have no Lock. Only button number
			// highlighted has its h child active, so 0 highlights none.
			Assert.Equal(i < unlocked, buttons[i].GetComponent<Button>().interactable);
			Assert.Equal(i >= unlocked, buttons[i].transform.FindChild("Lock").gameObject.activeSelf);
			Assert.Equal(i == highlighted - 1, buttons[i].transform.FindChild("h").gameObject.activeSelf);
		}
	}

	[Fact]
	public void PlayLeadsFromTheMainMenuIntoTheChosenLevel() {
		Game.Start();
		Game.Run("MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.ForestModeSelected",
			"LevelSelection.Play", "wait 2.5");
		Assert.Equal("GamePlayForest", Application.loadedLevelName);
		Assert.True(Game.Shown("ForestLevel1"));
	}

	[Fact]
	public void SplashHidesAfterTwoSecondsAndTheSkyTurns() {
		Game.Start();
		// The splash still shows at 1.9 s and is gone by 2.1 s. On the menu the skybox's _Rotation
		// is twice Time.time.
		Game.Run("wait 1.9");
		Assert.True(Game.Shown("Splash"));
		Game.Run("wait 0.2");
		Assert.False(Game.Shown("Splash"));
		Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"), 3);
	}

	[Fact]
	public void EscapeAndExitAskBeforeQuitting() {
		Game.Start();
		Game.Run("key Escape");
		Assert.True(Game.Shown("ExitPanel"));
		Assert.Contains("Ads: AppLovin ad", Game.Output);
		Game.Run("MenuUIManager.No");
		Assert.False(Game.Shown("ExitPanel"));
		Game.Run("MenuUIManager.ExitPressed");
		Assert.True(Game.Shown("ExitPanel"));
		bool quit = false;
		Action onQuit = () => quit = true;
		// The handler is removed again, since the event is static and would otherwise outlive this
		// test.
		Application.quitting += onQuit;
		Game.Run("MenuUIManager.Yes");
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void PanelsComeInForwardAndGoOutBackward() {
		Game.Start();
		Moves("MenuUIManager.PlayMainMenu", "RobotSelection", "MainMenu");
		// The fire button shows on entering the showroom, hides on leaving it, and shows again
		// after Back from a level list.
		Assert.True(Game.Shown("FireButton"));
		Assert.Contains("Ads: AppLovin ad", Game.Output);
		Moves("MenuUIManager.BackRobotSelection", "MainMenu", "RobotSelection");
		Assert.False(Game.Shown("FireButton"));
		Game.Run("MenuUIManager.PlayMainMenu");
		Moves("MenuUIManager.PlayRobotSelection", "ModeSelection", "RobotSelection");
		Assert.False(Game.Shown("FireButton"));
		Assert.Contains("Ads: interstitial ad", Game.Output);
		Moves("MenuUIManager.BackModeSelection", "RobotSelection", "ModeSelection");
		Game.Run("MenuUIManager.PlayRobotSelection");
		var list = Game.Find("Canvas").GetComponent<LevelSelection>();
		Moves("MenuUIManager.DesetModeSelected", "DesertLevels", "ModeSelection");
		// The level list script runs only while a level list is open.
		Assert.True(list.enabled);
		Assert.Equal(ModeSelection.Desert, MenuUIManager.selectedMode);
		Moves("MenuUIManager.BackLevelSelection", "ModeSelection", "DesertLevels");
		Assert.False(list.enabled);
		Assert.True(Game.Shown("FireButton"));
		Moves("MenuUIManager.ForestModeSelected", "ForestLevels", "ModeSelection");
		Assert.Equal(ModeSelection.Forest, MenuUIManager.selectedMode);
		Moves("MenuUIManager.BackLevelSelection", "ModeSelection", "ForestLevels");
		Game.Run("MenuUIManager.PlayLevelSelection");
		Assert.True(Game.Shown("Loading"));
	}

	[Fact]
	public void RateUsAndMoreAppsReachTheStore() {
		Game.Start();
		Game.Run("MenuUIManager.RateUs", "MenuUIManager.MoreApps");
		Assert.Contains("Ads: store rating page", Game.Output);
		Assert.Contains("Ads: store more apps page", Game.Output);
	}

	[Fact]
	public void ShowroomWrapsAroundTheSoldiersAndPlaysTheChosenOne() {
		Game.Start();
		// From cleared prefs, once the menu has started, only Soldier0 reads 1.
		Assert.Equal(new[] { 0, 1, 0, 0 },
			new[] { Constants.totalCoins, Constants.Soldier0, Constants.Soldier1, Constants.Soldier2 }.Select(PlayerPrefs.GetInt));
		// Prev from soldier 0 wraps to 2, and Next from 2 wraps to 0. Owned soldiers show Play;
		// the others show Buy and their price.
		Game.Run("MenuUIManager.PlayMainMenu", "RobotSelection.PrevRobot");
		AssertSoldier(2, "Buy", "30000");
		Game.Run("RobotSelection.NextRobot");
		AssertSoldier(0, "Play", "0");
		Game.Run("RobotSelection.NextRobot");
		AssertSoldier(1, "Buy", "15000");
		var view = Game.Find("Main Camera").GetComponent<Animation>()["RobotViewAnim"];
		// Fire down plays the camera's RobotViewAnim forward to its end, and fire up plays it back
		// to 0.
		Game.Run("RobotSelection.FireCheckDown", "wait 1.1");
		Assert.Equal((1f, 1f), (view.speed, view.time));
		Game.Run("RobotSelection.FireCheckUp");
		Assert.Equal((-1f, 1f), (view.speed, view.time));
		Game.Run("wait 1.1");
		Assert.Equal(0f, view.time);
		// Play in the showroom goes straight to the forest level with the shown soldier.
		Game.Run("RobotSelection.Play");
		Assert.Equal("GamePlayForest", Application.loadedLevelName);
		Assert.True(Game.Shown("Soldier1"));
	}

	[Fact]
	public void BuyingNeedsEnoughCoinsAndTakesThePrice() {
		Game.Start();
		// 14999 is one short of the 15000 price, so Buy changes nothing. With 15200, Buy marks
		// Soldier1 owned and leaves 200 coins.
		PlayerPrefs.SetInt(Constants.totalCoins, 14999);
		Game.Run("MenuUIManager.PlayMainMenu", "RobotSelection.NextRobot", "RobotSelection.Buy");
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.Soldier1));
		AssertSoldier(1, "Buy", "15000");
		PlayerPrefs.SetInt(Constants.totalCoins, 15200);
		Game.Run("RobotSelection.Buy");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.Soldier1));
		AssertSoldier(1, "Play", "15000");
		Assert.Equal("200", Game.Find("TotalCash").GetComponent<Text>().text);
	}

	[Fact]
	public void LevelListsOpenTheStoredNumberOfLevelsOfTheModeAndSelectionMovesTheHighlight() {
		Game.Start();
		Game.Run("MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.DesetModeSelected");
		var list = Game.Find("Canvas").GetComponent<LevelSelection>();
		// LastLevelUnLock reads 1 after a level list is opened from cleared prefs.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.LastLevelUnLock));
		AssertList(list.levelsDesertMode, 1, 1);
		PlayerPrefs.SetInt(Constants.LastLevelUnLock, 3);
		PlayerPrefs.SetInt(Constants.LastLevelUnLockDesertMode, 5);
		Game.Run("MenuUIManager.BackLevelSelection", "MenuUIManager.ForestModeSelected");
		// Counts are read each time a mode opens. The opened list highlights its last unlocked
		// level and sets Constants.level to it, while the unopened desert list shows 5 unlocked
		// but no highlight.
		AssertList(list.levels, 3, 3);
		AssertList(list.levelsDesertMode, 5, 0);
		Assert.Equal(3, Constants.level);
		Game.Run("LevelSelection.LevelSelected 2");
		AssertList(list.levels, 3, 2);
		Assert.Equal(2, Constants.level);
	}

	[Fact]
	public void PlayLoadsTheSelectedLevelOfTheModeAfterLoadingAndBackLeaves() {
		Game.Start();
		PlayerPrefs.SetInt(Constants.LastLevelUnLock, 1);
		PlayerPrefs.SetInt(Constants.LastLevelUnLockDesertMode, 2);
		// At 2.4 s Loading still shows on the menu. At 2.5 s the desert scene loads with the
		// selected level 1 active, not the unlocked level 2.
		Game.Run("MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.DesetModeSelected",
			"LevelSelection.LevelSelected 1", "LevelSelection.Play", "wait 2.4");
		Assert.True(Game.Shown("Loading"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Game.Run("wait 0.1");
		Assert.Equal("GamePlayDesert", Application.loadedLevelName);
		Assert.True(Game.Shown("DesertLevel1"));
		Assert.False(Game.Shown("DesertLevel2"));
		Game.Start();
		// Back from a level list loads the scene named ModeSelection.
		Game.Run("MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.ForestModeSelected",
			"LevelSelection.Back");
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}
}
