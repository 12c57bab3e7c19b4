// The scenes that Unity would load, built as plain objects with the real scripts and their fields
// set as a scene sets them. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Engine.Step calls this as its builder after every old object is killed, so each load starts
	/// from only what this builds. Names with no case build nothing.
	/// </summary>
	public static void Build(string scene) {
		switch (scene) {
			case "MainMenu": MainMenu(); break;
			// GamePlay holds just a loader running LoadNextLevel, while the two mode scenes share
			// one layout.
			case "GamePlay": Make("Loader").AddComponent<LoadNextLevel>(); break;
			case "GamePlayForest": case "GamePlayDesert": GamePlay(); break;
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object with the engine. An inactive object also
	/// hides all its children from Find and FindObjectsOfType.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	/// <summary>
	/// A one-second length keeps AudioSource.isPlaying true for a second of real time after
	/// PlayOneShot.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name, length = 1 }; }

	static Animation Animated(GameObject g, string clip) {
		var anim = g.AddComponent<Animation>();
		// With length 1 a clip runs from time 0 to 1 at speed 1, which is why the menu tests wait
		// 1.1 s for a panel move to end.
		anim.clip = new AnimationClip { name = clip, length = 1 };
		return anim;
	}

	static GameObject Panel(string name, GameObject parent) {
		var panel = Make(name, parent);
		Animated(panel, name + "Anim");
		return panel;
	}

	static Animation Camera() {
		var camera = Make("Main Camera");
		camera.AddComponent<AudioListener>();
		return Animated(camera, "RobotViewAnim");
	}

	/// <summary>
	/// Ten buttons, Level1 to Level10, each with a Lock child and an inactive h child; the level
	/// list tests read these two as locked and highlighted.
	/// </summary>
	static GameObject[] LevelButtons(GameObject panel) {
		return Enumerable.Range(1, 10).Select(n => {
			var button = Make("Level" + n, panel);
			button.AddComponent<Button>();
			Make("Lock", button);
			Make("h", button, false);
			return button;
		}).ToArray();
	}

	static void MainMenu() {
		var view = Camera();
		var canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		var levels = canvas.AddComponent<LevelSelection>();
		// Added disabled, so the engine neither starts nor updates it, and FindObjectsOfType skips
		// it, until it is enabled.
		levels.enabled = false;
		var menu = canvas.AddComponent<MenuUIManager>();
		menu.splash = Make("Splash", canvas);
		menu.mainMenuBg = Panel("MainMenu", canvas);
		menu.robotSelectionBg = Panel("RobotSelection", canvas);
		menu.robotSelectionBgFireButton = Make("FireButton", canvas, false);
		menu.ModeSelectionBg = Panel("ModeSelection", canvas);
		menu.ForestModeLevelSelectionBg = Panel("ForestLevels", canvas);
		menu.DesertModeLevelSelectionBg = Panel("DesertLevels", canvas);
		// Both scripts share one Loading object, which starts inactive.
		menu.loading = levels.loading = Make("Loading", canvas, false);
		menu.exitPanel = Make("ExitPanel", canvas);
		menu.buttonSound = levels.buttonSound = Clip("Click");
		menu.levelSelectionScript = levels;
		levels.levels = LevelButtons(menu.ForestModeLevelSelectionBg);
		levels.levelsDesertMode = LevelButtons(menu.DesertModeLevelSelectionBg);
		levels.hover = new GameObject[0];

		var showroom = menu.robotSelectionBg;
		var robots = showroom.AddComponent<RobotSelection>();
		// Soldier n lines up with price n, so soldier 0 costs nothing.
		robots.Robots = Enumerable.Range(0, 3).Select(n => Make("Soldier" + n, showroom)).ToArray();
		robots.RobotsPrices = new[] { 0, 15000, 30000 };
		robots.cameraAnim = view;
		robots.playButton = Make("Play", showroom);
		robots.buyButton = Make("Buy", showroom, false);
		robots.totalCashText = Add<Text>("TotalCash", showroom);
		robots.priceText = Add<Text>("Price", showroom);
	}

	static GameObject Level(string name, GameObject particle) {
		// Each level root starts inactive, so its pickups can't be found, touched or started until
		// that level is made active.
		var level = Make(name, null, false);
		foreach (var pick in new[] { "CoinPick", "TimePick", "FinalMedalPick" }) {
			var item = Add<vPickupItem>(pick, level);
			item.gameObject.AddComponent<AudioSource>();
			Add<Renderer>("Model", item.gameObject);
			item._audioClip = Clip(pick);
			item._particle = particle;
			// Only the TimePick adds time; the coin and medal pickups keep false.
			item.timeAdd = pick == "TimePick";
		}
		return level;
	}

	static void GamePlay() {
		Camera();
		var player = Make("Player");
		player.tag = "Player";
		// The coin test expects the hit particle at x 4, z 2, which is this position.
		player.transform.position = new Vector3(4, 0, 2);
		player.AddComponent<Collider>();
		var selected = player.AddComponent<PlayerSelected>();
		selected.tpsAnimator = player.AddComponent<Animator>();
		// Index n of the avatars, soldiers and uniforms belong together. The mesh starts in
		// Uniform0, and soldier2Materials and soldier3Materials hold Uniform1 and Uniform2, which
		// the tests read back for soldiers 1 and 2.
		selected.selectedPlayerAvatars = Enumerable.Range(0, 3).Select(n => new Avatar { name = "Avatar" + n }).ToArray();
		selected.soldiers = Enumerable.Range(0, 3).Select(n => Make("Soldier" + n, player, false)).ToArray();
		selected.soldierMesh = Add<SkinnedMeshRenderer>("SoldierMesh", player);
		selected.soldierMesh.materials = new[] { new Material { name = "Uniform0" } };
		selected.soldier2Materials = new[] { new Material { name = "Uniform1" } };
		selected.soldier3Materials = new[] { new Material { name = "Uniform2" } };

		var canvas = Make("Canvas");
		var game = canvas.AddComponent<GameUIController>();
		game.audioSource = canvas.AddComponent<AudioSource>();
		game.buttonSound = Clip("Click");
		game.objectiveDialogue = Make("ObjectiveDialogue", canvas, false);
		game.objectiveText = Add<Text>("Objective", game.objectiveDialogue);
		game.objectives = new[] { "Collect the coins", "Reach the final medal", "Beat the clock" };
		game.GamePausedDialogue = Make("PausedDialogue", canvas, false);
		game.GameFailedDialogue = Make("FailedDialogue", canvas, false);
		game.timeUpDialogue = Make("TimeUpDialogue", canvas, false);
		game.GameCompletedDialogue = Make("CompletedDialogue", canvas, false);
		game.rateUsDialogue = Make("RateUsDialogue", canvas, false);
		var timer = canvas.AddComponent<TimeManager>();
		// Level n gets 60 + 30n seconds: level 1 has 90, shown as 01 : 30, and level 10 has 360.
		timer.levelTime = Enumerable.Range(1, 10).Select(n => 60f + 30 * n).ToArray();
		timer.timerText = Add<Text>("Timer", canvas);
		var health = Add<Slider>("HealthSlider", canvas);
		health.maxValue = 100;
		var size = health.gameObject.AddComponent<vSliderSizeControl>();
		size.slider = health;
		// The RectTransform is a second component; transform still returns the plain Transform
		// made with the object.
		size.rectTransform = health.gameObject.AddComponent<RectTransform>();
		// Width 1 and height 20 to start. With maxValue 100 the size test expects 10 x 20 once the
		// width follows the maximum.
		size.rectTransform.sizeDelta = new Vector2 { x = 1, y = 20 };

		var levels = Make("Levels").AddComponent<LevelManager>();
		// The particle sits under an inactive Prefabs object, so it is never found or shown
		// itself; only its clones are.
		var particle = Make("HitParticle", Make("Prefabs", null, false));
		levels.levelsForestMode = Enumerable.Range(1, 10).Select(n => Level("ForestLevel" + n, particle)).ToArray();
		levels.levelsDesertMode = Enumerable.Range(1, 10).Select(n => Level("DesertLevel" + n, particle)).ToArray();
	}
}
