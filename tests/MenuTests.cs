using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void PlayLeadsFromTheMainMenuIntoTheChosenLevel() {
		Game.Start();
		Game.Run("MenuUIManager.PlayMainMenu", "MenuUIManager.PlayRobotSelection", "MenuUIManager.ForestModeSelected",
			"LevelSelection.Play", "wait 2.5");
		Assert.Equal("GamePlayForest", Application.loadedLevelName);
		Assert.True(Game.Shown("ForestLevel1"));
	}
}
