// The start: does the engine's part. It builds each scene's objects in code when the scene opens
// (art is blank placeholders, clips are silent) and hands the scripts a player's input, a
// command a line on standard input; after each line it shows what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	const float FrameTime = 1 / 60f;
	const int TotalLevels = 304;
	static readonly string[] Screens = { "UI01 Company", "UI02 Game Title", "UI03 Levels", "UI04 Level Complete", "UI05 Settings", "UI06 Level Intro", "UI10 Offline" };
	//the click of each UI button in the scene
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	static string screen = "";

	public static void Main() {
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	//a fresh start at the company logo
	public static void Begin() {
		// Engine.Reset clears objects, pending invokes, coroutines and any queued scene, and
		// PlayerPrefs.DeleteAll clears saved values, so a second Begin starts from nothing.
		// Removing Build before adding it keeps a repeated Begin from building each scene twice.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene(Screens[0]);
		// LoadScene only queues the scene. The first frame opens it at the frame's end, which
		// raises Build and then Awake. The second frame runs Start and the first Update of the new
		// scripts.
		Frames(2);
		Show();
	}

	public static void Run(string line) {
		// Empty entries are dropped and the rest is joined with single spaces, so "touch  Receiver
		// Right" finds the object named "Receiver Right".
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string name = string.Join(" ", words.Skip(1));
		try {
			switch (words[0]) {
				case "touch":
					GameObject touched = Press(name);
					if (touched != null) Release(touched);
					break;
				case "drag":
					// The last two words are world x and y, and the words between are the object's
					// name: "drag Mover 1 -2" drags Mover to (1, -2). Too few words end in a
					// FormatException or IndexOutOfRangeException, caught below.
					Drag(string.Join(" ", words.Skip(1).SkipLast(2)), Number(words[^2]), Number(words[^1]));
					break;
				case "swipe":
					// The pointer goes down at the screen centre (360, 640), moves up by the given
					// number of screen pixels and is held for five frames. It is released on no
					// object, so no OnMouseUp or click follows.
					Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
					Input.buttonDown = Input.buttonHeld = true;
					Frames(1);
					Input.mousePosition += new Vector3(0, Number(name), 0);
					Frames(5);
					Release(null);
					break;
				case "wait":
					// Seconds become frames: "wait 0.5" gives Round(0.5 / (1/60)) = 30 frames.
					// Zero or a negative number runs none.
					Frames((int)Math.Round(Number(name) / FrameTime));
					break;
				case "hit":
					GameObject struck = Need(name);
					// The collision is sent only when both the struck object and Ball exist; Need
					// prints the one that is missing.
					if (struck != null) Need("Ball")?.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = struck });
					Frames(1);
					break;
				case "goal":
					// When Receiver Right is missing, the trigger still reaches Ball, with a null
					// collider.
					Need("Ball")?.SendMessage("OnTriggerEnter2D", Need("Receiver Right")?.GetComponent<Collider2D>());
					Frames(1);
					break;
				case "lost":
					Need("Ball")?.SendMessage("OnBecameInvisible");
					Frames(1);
					break;
				case "load":
					// The scene must be one of Screens or a whole number from 1 to TotalLevels:
					// "305" and "0" are refused, before any frame and without Show.
					if (!Screens.Contains(name) && !(int.TryParse(name, out int level) && level >= 1 && level <= TotalLevels)) {
						Console.WriteLine("no scene " + name);
						return;
					}
					SceneManager.LoadScene(name);
					Frames(2);
					break;
				case "network":
					// Any word other than "off" makes the network reachable.
					Application.internetReachability = name == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
					break;
				//how the next video ends: ad finished|skipped|failed|none
				case "ad":
					// Enum.TryParse also takes digits such as "2" as a value, so int.TryParse
					// keeps them out. Case is ignored, and "none" is not a member, so it reaches
					// the next test.
					if (Enum.TryParse(name, true, out ShowResult result) && !int.TryParse(name, out _)) Advertisement.next = result;
					else if (name == "none") Advertisement.next = null;
					else Console.WriteLine("bad command: " + line);
					break;
				case "alert":
					// A handler that loads a scene only queues it, and that scene opens at the end
					// of this frame.
					if (!Alert.Press(name)) Console.WriteLine("no alert button " + name);
					Frames(1);
					break;
				case "where":
					GameObject shown = Need(name);
					if (shown != null) Where(shown);
					break;
				//a saved value from an earlier game, such as a red bulb: pref 2 9
				case "pref":
					// The value is read as a float and truncated: "pref 2 9.7" stores 9. A missing
					// word ends in an IndexOutOfRangeException, caught below.
					PlayerPrefs.SetInt(words[1], (int)Number(words[2]));
					break;
				default:
					// Returns before Show, as the refused load does.
					Console.WriteLine("unknown command " + words[0]);
					return;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
			Console.WriteLine("bad command: " + line);
		}
		Show();
	}

	static float Number(string text) {
		// The invariant culture reads "1.5" with a dot on every machine.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Need(string name) {
		// GameObject.Find returns the first scene object with this name, so of two objects named
		// alike only the earlier one is reached.
		GameObject found = GameObject.Find(name);
		if (found == null) Console.WriteLine("no object " + name);
		return found;
	}

	//pointer down on the object, then one frame
	static GameObject Press(string name) {
		GameObject target = Need(name);
		if (target == null) return null;
		Camera camera = Camera.main;
		// With "Camera Level" at (0, 0, -10), size 5 and a 720 x 1280 screen, the Ball at (0, 3.2)
		// gives x 360 and y (3.2 / 10 + 0.5) * 1280 = 1049.6. With no main camera the screen
		// centre is used.
		Input.mousePosition = camera == null ? new Vector3(Screen.width / 2, Screen.height / 2, 0) : camera.WorldToScreenPoint(target.transform.position);
		Input.buttonDown = Input.buttonHeld = true;
		// OnMouseDown comes before the frame, so the frame's Update already sees the button down
		// and held.
		target.SendMessage("OnMouseDown");
		Frames(1);
		return target;
	}

	//pointer up, a UI button's click, then one frame
	static void Release(GameObject target) {
		// OnMouseUp runs before the scene's button click, and both run before the frame that
		// follows.
		Input.buttonHeld = false;
		if (target != null) {
			target.SendMessage("OnMouseUp");
			if (buttons.TryGetValue(target.name, out Action click)) click();
		}
		Frames(1);
	}

	static void Drag(string name, float x, float y) {
		GameObject target = Press(name);
		if (target == null) return;
		Vector3 from = Input.mousePosition;
		Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		for (int step = 1; step <= 5; step++) {
			// Five equal steps, each a frame: from x 360 to 460 the pointer stands at 380, 400,
			// 420, 440 and 460.
			Input.mousePosition = from + (to - from) * (step / 5f);
			target.SendMessage("OnMouseDrag");
			Frames(1);
		}
		Release(target);
		Where(target);
	}

	//what rendering would show of an object: where it stands and how far it is turned
	static void Where(GameObject target) {
		Vector3 at = target.transform.position;
		// Position is shown to two decimals and the turn to one; angles are wrapped into 0 to 360,
		// so a turn of -20 prints as 340.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.##}, {2:0.##}, turned {3:0.#}", target.name, at.x, at.y, target.transform.eulerAngles.z));
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(FrameTime);
			// buttonDown lasts only the first frame after a press, while buttonHeld stays until
			// Release.
			Input.buttonDown = false;
		}
	}

	//the sounds played and the GUI labels, when they change
	static void Show() {
		if (AudioSource.played.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played));
		// Sounds are cleared each time, so each one is printed once, under the command that played
		// it.
		AudioSource.played.Clear();
		string drawn = string.Join(" | ", GUI.drawn.Select(d => d.text));
		// GUI.drawn holds only what the last frame drew. An empty screen prints nothing but still
		// resets screen, so the same text coming back is printed again.
		if (drawn != screen && drawn != "") Console.WriteLine("screen: " + drawn);
		screen = drawn;
	}

	static void Build(Scene scene) {
		Console.WriteLine("scene: " + scene.name);
		// The clicks hold components of the scene being left, so they are dropped before the new
		// scene adds its own.
		buttons.Clear();
		switch (scene.name) {
			case "UI01 Company":
				GameObject logo = new GameObject("Company");
				Image image = logo.AddComponent<Image>();
				Company company = logo.AddComponent<Company>();
				buttons["Company"] = () => company.OnClicked(image);
				break;
			case "UI02 Game Title":
				BuildTitle();
				break;
			case "UI03 Levels":
				BuildLevels();
				break;
			case "UI05 Settings":
				IAPPopup popup = new GameObject("IAPPopup").AddComponent<IAPPopup>();
				foreach (string label in new[] { "Yes", "No" }) {
					Text text = new GameObject(label).AddComponent<Text>();
					text.text = label;
					// A foreach variable is new on each pass, so Yes and No each pass their own
					// Text.
					buttons[label] = () => popup.OnClicked(text);
				}
				break;
			default:
				// Number names build a level. Other screens, such as "UI04 Level Complete", open
				// with no objects.
				if (int.TryParse(scene.name, out int level)) BuildLevel(level);
				break;
		}
	}

	static void BuildTitle() {
		new GameObject("GameManager").AddComponent<GameManager>().totalLevels = TotalLevels;
		//kept from an earlier visit
		if (GameObject.Find("BackgroundMusic") == null) {
			GameObject music = new GameObject("BackgroundMusic");
			music.AddComponent<AudioSource>();
			music.AddComponent<DontDestroyObject>();
		}
		for (int i = 0; i < 2; i++) {
			GameObject rate = new GameObject(i == 0 ? "RateBulb" : "RateBulb (1)");
			rate.AddComponent<Image>();
			// The two bulbs get delays of 1.5 and 2.5 seconds.
			Add<RateBulb>(rate).delay = 1.5f + i;
		}
	}

	static void BuildLevels() {
		MainCamera("Main Camera");
		// A prefab is outside the scene: Find and FindGameObjectsWithTag miss it, and its scripts
		// get no Awake until Instantiate copies it.
		GameObject bulb = GameObject.Prefab("Bulb");
		bulb.AddComponent<SpriteRenderer>();
		Bulb script = Add<Bulb>(bulb);
		script.BGLayer = GameObject.Prefab("BGLayer");
		script.audioClick = Sound("audioClick");
		GameObject number = GameObject.Prefab("LevelNumber");
		number.tag = "LevelNumber";
		number.AddComponent<LevelNumber>();
		// As a child of Bulb, the number is copied with it by Instantiate.
		number.transform.parent = bulb.transform;
		Levels levels = new GameObject("Levels").AddComponent<Levels>();
		levels.bulb = bulb;
		levels.rowInc = 1.3f;
		new GameObject("Stage").AddComponent<LevelScreen>();
		foreach (string name in new[] { "ButtonPrevious", "ButtonNext", "Completed", "Lock" }) new GameObject(name);
	}

	//one sample layout for every level; levels above 208 scroll
	static void BuildLevel(int level) {
		GameObject click = Sound("audioClick");
		GameObject managerObject = new GameObject("LevelManager");
		managerObject.AddComponent<AudioSource>();
		LevelManager manager = Add<LevelManager>(managerObject);
		manager.audioClick = click;
		manager.interior = true;
		// Level 209 and above scroll with levelDeep -10; level 208 is still flat.
		manager.scrollingLevel = level > 208;
		manager.levelDeep = level > 208 ? -10 : 0;
		foreach (string name in new[] { "BG", "BG (1)", "BG (2)", "BG (3)" }) Sprite(name, 0, 0);

		GameObject ballObject = Sprite("Ball", 0, 3.2f);
		ballObject.transform.localScale = new Vector3(1.4f, 1.4f, 1);
		ballObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		Ball ball = Add<Ball>(ballObject);
		ball.audioWon = Sound("audioWon");
		ball.audioLost = Sound("audioLost");
		ball.skipGear = GameObject.Prefab("skipGear");
		GameObject helpText = new GameObject("HelpText");
		helpText.AddComponent<Text>().text = "Touch the hand to drop the ball";
		GameObject handObject = Sprite("Hand", 0, 3.8f);
		handObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Add<Hand>(handObject).text = helpText;
		// The MainCamera tag lets Camera.main find this camera for Press and Drag.
		CameraController cameraController = Add<CameraController>(MainCamera("Camera Level"));
		cameraController.ball = ballObject;
		cameraController.dragSpeed = 1;

		GameObject overlay = Sprite("Overlay", 0, -1);
		overlay.transform.localScale = new Vector3(4, 3, 1);
		Add<Overlay>(overlay);
		Part part = Add<Part>(Sprite("Part", 0, -1, "Parts"));
		part.controllable = true;
		part.overlay = overlay;
		part.padding = 0.1f;
		Part mover = Add<Part>(Sprite("Mover", 0, -0.5f, "Parts"));
		mover.overlay = overlay;
		mover.hMotion = true;
		mover.hSpeed = 1;
		mover.rotation = true;
		mover.rotationSpeed = 1;
		mover.rotationDirection = 1;
		PartTest lift = Add<PartTest>(Sprite("Lift", 1, -1, "Parts"));
		lift.overlay = overlay;
		lift.vMotion = true;
		lift.vSpeed = 1;

		GameObject receiver = Sprite("Receiver 2", -1.5f, -4);
		GameObject lidObject = Sprite("Lid", -1.5f, -3.7f);
		// Parenting keeps the world position, so the lid stays at (-1.5, -3.7), 0.3 above the
		// receiver; its turn of 20 is set afterwards.
		lidObject.transform.parent = receiver.transform;
		lidObject.transform.eulerAngles = new Vector3(0, 0, 20);
		Receiver lid = Add<Receiver>(lidObject);
		lid.lidMotion = lid.rotation = lid.rotationLimit = true;
		lid.rotationSpeed = 1;
		lid.rotationDirection = 1;
		lid.rotationMin = 10;
		lid.rotationMax = 60;
		// This collider is the one the goal command hands to Ball.
		Sprite("Receiver Right", 1.5f, -4).AddComponent<Collider2D>();

		Interior interior = Add<Interior>(Sprite("Interior", 2.6f, -2.5f, "Interior"));
		interior.rightSide = interior.objMovable = true;
		interior.edgeDistance = 2;
		interior.edgePadding = 0.5f;

		Controller pause = Add<Controller>(Sprite("Pause", 0, 4.5f));
		pause.pause = GameObject.Prefab("PauseLayer");
		pause.audioClick = click;
	}

	//a component with blank art and silent clips, named after their fields
	static T Add<T>(GameObject owner) where T : Component, new() {
		T component = owner.AddComponent<T>();
		// Only public fields are filled, and only those whose type is exactly Sprite or AudioClip.
		// Outside a scene load Awake has already run before they are set; during Build it waits
		// until the scene is built, so it sees them.
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Sprite)) field.SetValue(component, new Sprite { name = field.Name });
			if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip { name = field.Name });
		}
		return component;
	}

	static GameObject Sprite(string name, float x, float y, string tag = "Untagged") {
		GameObject sprite = new GameObject(name) { tag = tag };
		sprite.transform.position = new Vector3(x, y, 0);
		sprite.AddComponent<SpriteRenderer>();
		return sprite;
	}

	static GameObject Sound(string name) {
		GameObject sound = new GameObject(name);
		sound.AddComponent<AudioSource>();
		return sound;
	}

	static GameObject MainCamera(string name) {
		GameObject camera = new GameObject(name) { tag = "MainCamera" };
		// Objects stand at z 0, so their screen points get z 10, which x and y ignore.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}
}
