// The host's part, which Unity plays for the game: it loads the main menu, runs frames and turns
// typed commands into the button presses, key presses and touches that a player makes.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Set through the Application.quitting event, which Main hooks before the first scene loads,
	/// so a quit raised by the game is seen.
	/// </summary>
	static bool quit;

	public static void Main() {
		Application.quitting += () => quit = true;
		Start();
		// Ends at end of input, on a line reading quit, or once the flag is set. The flag is
		// tested before each read, so a quit raised during a command stops the loop at once.
		for (string line; !quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"; ) {
			try {
				// Errors are printed and the loop goes on. InnerException unwraps the
				// TargetInvocationException that reflection puts around a failing game method.
				Command(line);
			} catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
		}
	}

	/// <summary>
	/// Starts the game at its main menu.
	/// </summary>
	public static void Start() {
		// The builder must be in place before Settle applies the pending load, because Step builds
		// nothing while it is null.
		Engine.builder = Scenes.Build;
		SceneManager.LoadScene("MainMenu");
		Settle();
	}

	/// <summary>
	/// Runs one command, then frames until no scene load is pending and the new scene has started.
	/// </summary>
	public static void Command(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null: break;
			// Ten frames of 0.1 s per second, so wait 2.5 gives 25 frames. Game time grows by 0.1
			// × timeScale per frame, so at timeScale 0 it stands still.
			case "wait": for (int i = (int)Math.Round(float.Parse(words[1]) * 10); i > 0; i--) Engine.Step(0.1f); break;
			case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
			// Delivers OnTriggerEnter with the player's collider to each component of the first
			// active object of that name, as a collision would. An inactive or absent name throws
			// here.
			case "touch": GameObject.Find(words[1]).SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>()); break;
			case "show": Show(); break;
			case "help": Help(); break;
			default:
				var name = words[0].Split('.');
				var script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == name[0])
					?? throw new ArgumentException("no active " + name[0]);
				var method = script.GetType().GetMethod(name[1]) ?? throw new ArgumentException("no method " + words[0]);
				// Each parameter takes the next word converted to its type, so
				// LevelSelection.LevelSelected 2 passes the int 2. A name without a dot, or too
				// few words, throws.
				method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray());
				break;
		}
		Settle();
	}

	static void Settle() {
		// Zero-second frames run until one ends without a load. A command that loads a scene
		// therefore returns with the new scene built and its Start methods run.
		while (Engine.Step(0)) { }
	}

	static void Show() {
		// Distinct is needed because an object with both a Transform and a RectTransform, such as
		// the health slider, would otherwise be listed twice.
		foreach (var g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Distinct()) {
			var path = g.name;
			for (var p = g.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
			var text = g.GetComponent<Text>();
			var button = g.GetComponent<Button>();
			var anim = g.GetComponent<Animation>();
			var rect = g.GetComponent<RectTransform>();
			Console.WriteLine(path + (text ? " text \"" + text.text + "\"" : "")
				+ (button ? " interactable " + button.interactable : "")
				+ (anim ? " " + anim.clip.name + " speed " + anim[anim.clip.name].speed + " time " + anim[anim.clip.name].time + (anim.isPlaying ? " playing" : "") : "")
				+ (rect ? " sizeDelta " + rect.sizeDelta.x + " x " + rect.sizeDelta.y : ""));
		}
		Console.WriteLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", level " + Constants.level
			+ ", selectedSoldier " + Constants.selectedSoldier);
		// Lists only prefs whose key is the value of a public static string field of Constants,
		// and reads each of them as an int.
		foreach (var key in typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.GetValue(null)).OfType<string>().Where(PlayerPrefs.HasKey))
			Console.WriteLine("pref " + key + " = " + PlayerPrefs.GetInt(key));
	}

	static void Help() {
		Console.WriteLine("commands: Type.Method [argument], wait seconds, key Escape, touch Name, show, help, quit");
		foreach (var type in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.GetType()).Distinct())
			Console.WriteLine(type.Name + ": " + string.Join(", ", type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => m.Name)));
	}
}
