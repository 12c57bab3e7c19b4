using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a player does. The engine's state is static, so each test starts the game
/// afresh from cleared prefs.
/// </summary>
static class Game {
	static StringWriter output;

	public static string Output { get { return output.ToString(); } }

	public static void Start() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Console.SetOut(output = new StringWriter());
		Program.Start();
	}

	public static void Run(params string[] commands) {
		foreach (var command in commands) Program.Command(command);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static bool Shown(string name) { return GameObject.Find(name); }

	/// <summary>
	/// From the main menu into a level of a mode, with both modes unlocked up to that level and
	/// the soldier that the showroom command picks.
	/// </summary>
	public static void Level(string mode, int level, string showroom = "") {
		Start();
		PlayerPrefs.SetInt(Constants.LastLevelUnLock, level);
		PlayerPrefs.SetInt(Constants.LastLevelUnLockDesertMode, level);
		Run("MenuUIManager.PlayMainMenu", showroom, "MenuUIManager.PlayRobotSelection",
			mode == "Forest" ? "MenuUIManager.ForestModeSelected" : "MenuUIManager.DesetModeSelected",
			"LevelSelection.LevelSelected " + level, "LevelSelection.Play", "wait 2.5");
	}
}
