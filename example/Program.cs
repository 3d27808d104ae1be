// The host's part, as the engine would play it (the engine is not rebuilt): builds each scene's
// objects in code with the inspector fields set, runs frames of 1/60 s on an Android phone, feeds
// the touches it is told on standard input and prints what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Starts the scene named by the first argument, or Splash when there is none, then runs each
	/// line of standard input as one command until input ends.
	/// </summary>
	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? args[0] : "Splash");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>
	/// The platform is set before the load so that the scene's scripts read Android from their
	/// first Awake. LoadLevel only records the name. The scene is built at the end of the following
	/// Frame, when Engine.Load calls sceneBuilder, so the builder must be set first. After Start
	/// returns, the scene's Awakes have run, but its Start and Update have not.
	/// </summary>
	public static void Start (string scene)
	{
		Application.platform = RuntimePlatform.Android;
		Engine.sceneBuilder = Build;
		Application.LoadLevel (scene);
		Engine.Frame ();
	}

	public static void Command (string line)
	{
		// Empty entries are dropped, so a blank line gives no words, falls to the empty case and
		// runs no frame.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0]) {
		case "click":
			// Three frames in all: the plain frame inside Tap, one frame with Began and one with
			// Ended.
			Tap (w[1], TouchPhase.Began, TouchPhase.Ended);
			break;
		case "press":
			// Press and release are separate commands so that a held touch can last through wait
			// commands in between.
			Tap (w[1], TouchPhase.Began);
			break;
		case "release":
			Tap (w[1], TouchPhase.Ended);
			break;
		case "drag":
			// Expects four numbers, x0 y0 x1 y1, in screen pixels, parsed with the invariant
			// culture so that a decimal point reads the same in any locale. Eleven touches of one
			// frame each: "drag 0 0 100 50" gives (0,0), (10,5) and so on up to (100,50), with
			// Began first, Ended last and nine Moved between.
			float[] p = w.Skip (1).Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
			for (int i = 0; i <= 10; i++)
				Touch (new Vector2 (p[0] + (p[2] - p[0]) * i / 10, p[1] + (p[3] - p[1]) * i / 10), i == 0 ? TouchPhase.Began : i == 10 ? TouchPhase.Ended : TouchPhase.Moved);
			break;
		case "wait":
			// Seconds times 60, rounded, is the count of frames: "wait 0.5" runs 30 frames and
			// "wait 0.005" runs none. Each frame's deltaTime is timeScale/60, so while timeScale
			// is 0 the frames pass but game time does not.
			for (int i = 0; i < Math.Round (float.Parse (w[1], CultureInfo.InvariantCulture) * 60); i++)
				Engine.Frame ();
			break;
		case "show":
			Show ();
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	public static GameObject Find (string name)
	{
		// Searches the whole scene list, inactive objects included, and returns the first object
		// made with that name. Prefabs are outside the list, and clones carry "(Clone)" in their
		// names.
		return Engine.scene.FirstOrDefault (o => o.name == name);
	}

	// A frame that shows the scene as it stands, then a frame for each phase at the object's screen
	// point through the HUD camera.
	private static void Tap (string name, params TouchPhase[] phases)
	{
		Engine.Frame ();
		// The HUD camera is looked up only among active objects, while the target may be inactive
		// and is still touched at its point.
		GameObject hud = GameObject.FindGameObjectWithTag ("HUDCamera"), target = Find (name);
		if (target == null || hud == null) {
			Console.WriteLine ("no object " + name);
			return;
		}
		// With the stub camera one unit is Screen.height/10 pixels. At 1280x720 the HUD camera at
		// (0,0,-10) puts fireButton, at world (5,-3), on pixel (5*72+640, -3*72+360) = (1000,
		// 144).
		Vector3 at = hud.GetComponent<Camera> ().WorldToScreenPoint (target.transform.position);
		foreach (TouchPhase phase in phases)
			Touch (new Vector2 (at.x, at.y), phase);
	}

	private static void Touch (Vector2 at, TouchPhase phase)
	{
		// One touch replaces any others. Frame clears the touches at its end, so each touch is
		// seen for exactly one frame.
		Input.touches = new[] { new Touch { position = at, phase = phase } };
		Engine.Frame ();
	}

	private static void Show ()
	{
		// Only objects that are active in the hierarchy are listed, in the order they were made.
		foreach (GameObject o in Engine.Active ()) {
			string s = o.name;
			TextMesh text = o.GetComponent<TextMesh> ();
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
			Camera cam = o.GetComponent<Camera> ();
			AudioSource audio = o.GetComponent<AudioSource> ();
			Animation animation = o.GetComponent<Animation> ();
			GUITexture texture = o.GetComponent<GUITexture> ();
			if (text != null)
				s += " text " + text.text;
			if (sprite != null && sprite.sprite != null)
				s += " sprite " + sprite.sprite.name;
			if (cam != null)
				s += " fieldOfView " + cam.fieldOfView;
			// A sound source is listed only once it has been played or paused, or while it is
			// muted.
			if (audio != null && (audio.state != null || audio.mute))
				s += " " + audio.state + (audio.mute ? " mute" : "");
			if (animation != null)
				s += " animation " + animation.playing;
			if (texture != null)
				s += " pixelInset " + texture.pixelInset;
			s += " scale " + o.transform.localScale + " at " + o.transform.position;
			// The facing is printed only when forward's z is below 0.9999, that is when the object
			// has turned more than about 0.81 degrees away from +z.
			Console.WriteLine (o.transform.forward.z < 0.9999f ? s + " facing " + o.transform.forward : s);
		}
		// oldPoints is static, so it carries over scene loads.
		Console.WriteLine ("timeScale " + Time.timeScale + ", points " + AS_Bullet.oldPoints);
		// The values are kept in a SortedDictionary, so the keys print in sorted order.
		Console.WriteLine ("PlayerPrefs " + string.Join (", ", PlayerPrefs.values.Select (v => v.Key + "=" + v.Value)));
	}

	private static void Build (string scene)
	{
		// Compared in lower case, so "Level_6" and "level_6" both match. Any other name builds
		// nothing, which leaves the scene empty after the load has cleared it.
		switch (scene.ToLowerInvariant ()) {
		case "splash":
			Splash ();
			break;
		case "levelselection":
			LevelMenu ();
			break;
		case "level_6":
			Level ();
			break;
		}
	}

	private static void Splash ()
	{
		Hud ();
		MainMenu menu = Obj ("mainMenu", null, 0, 0).AddComponent<MainMenu> ();
		menu.splashDialog = Obj ("splashDialog", null, 0, 0);
		menu.playButton = Button ("playButton", menu.splashDialog, 0, 0);
		menu.moreButton = Button ("moreButton", menu.splashDialog, -3, -3);
		menu.rateUsButton = Button ("rateUsButton", menu.splashDialog, 3, -3);
		menu.loadingDialog = Obj ("loadingDialog", null, 0, 0);
		// Hidden at the start: neither this object nor its children run frames or appear in show
		// until a script activates them.
		menu.loadingDialog.SetActive (false);
		GameObject shark = Shark ();
		// SharkBazier is added before SplashScript, and Frame walks components in list order, so
		// its Start and Update run first in each frame.
		shark.AddComponent<SharkBazier> ().Myself = shark.transform;
		SplashScript swim = shark.AddComponent<SplashScript> ();
		swim.Myself = shark.transform;
		swim.timeDelayToMove = 30;
		swim.dynamicPath1 = Path ("splashPath", -10, 20, 0, 30, 10, 20);
	}

	private static void LevelMenu ()
	{
		Hud ();
		LevelSelection menu = Obj ("levelSelection", null, 0, 0).AddComponent<LevelSelection> ();
		string[] number = { "One", "Two", "Three", "Four", "Five" };
		for (int i = 0; i < 5; i++) {
			string level = "level" + number[i];
			// The level buttons sit at x = 3i-6, that is -6, -3, 0, 3 and 6, all at y 2. Each
			// field name built here must be a public field of LevelSelection; otherwise GetField
			// gives null and the call throws.
			Set (menu, level, Button (level, null, 3 * i - 6, 2));
			// Level one gets no lock. Each lock sits on the spot of its level button.
			if (i > 0)
				Set (menu, "locked" + number[i], Obj ("locked" + number[i], null, 3 * i - 6, 2)).AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "locked" };
			GameObject popup = Set (menu, level + "Dialog", Obj (level + "Dialog", null, 0, 0));
			Set (menu, "closeBtn" + (i + 1), Button ("closeBtn" + (i + 1), popup, 4, 3));
			Set (menu, "goHuntBtn" + (i + 1), Button ("goHuntBtn" + (i + 1), popup, 0, -2));
		}
		menu.loadingDialog = Obj ("loadingDialog", null, 0, 0);
		menu.backBtn = Button ("backBtn", null, -6, -4);
	}

	private static void Level ()
	{
		Hud ();
		GameObject buttons = Obj ("buttonsDialog", null, 0, 0);
		GameObject pause = Obj ("pauseDialog", null, 0, 0);
		GameObject timer = Obj ("timerDialog", null, 0, 0);
		GameObject score = Obj ("scoreDialog", null, 0, 0);
		GameObject loading = Obj ("loadingDialog", null, 0, 0);

		GameObject player = Obj ("player", null, 0, 0, 100);
		GunHanddle gun = player.AddComponent<GunHanddle> ();
		gun.gunCamera = Obj ("gunCamera", player, 0, 0).AddComponent<Camera> ();
		// The prefab stays outside the scene, so AS_Bullet's Awake waits for Instantiate. Each
		// clone casts its ray in its Start, on the frame after the shot.
		gun.bullet = Engine.Prefab ("bullet");
		AS_Bullet bullet = gun.bullet.AddComponent<AS_Bullet> ();
		bullet.hitEffect = Engine.Prefab ("hitEffect");
		bullet.hitEffect.AddComponent<AS_SoundOnHit> ().Sounds = new[] { Clip ("hit1"), Clip ("hit2") };
		FPSInputController input = player.AddComponent<FPSInputController> ();
		input.fireButton = Button ("fireButton", buttons, 5, -3);
		input.zoomButton = Button ("zoomButton", buttons, 5, -1);
		input.pauseButton = Button ("pauseButton", buttons, 5, 3);
		input.buttonsDialog = buttons;
		input.pauseDialog = pause;
		input.timerDialog = timer;

		PauseScript menu = Obj ("pauseScript", null, 0, 0).AddComponent<PauseScript> ();
		menu.gameObject.AddComponent<AudioSource> ();
		menu.resumeButtom = Button ("resumeButtom", pause, 0, 2);
		menu.homeButton = Button ("homeButton", pause, -3, -1);
		menu.restartButton = Button ("restartButton", pause, 0, -1);
		menu.soundButton = Button ("soundButton", pause, 3, -1);
		menu.pauseDialog = pause;
		menu.loadingDialog = loading;
		menu.buttonsDialog = buttons;
		menu.scoreDialog = score;
		menu.timeDialog = timer;

		GameManeger game = Obj ("gameManeger", null, 0, 0).AddComponent<GameManeger> ();
		game.gameObject.AddComponent<AudioSource> ();
		game.gunCam = gun.gunCamera;
		game.levelComp = Obj ("levelComp", null, 0, 0);
		game.nLnextLevelBtn = Button ("nLnextLevelBtn", game.levelComp, -2, -2);
		game.nLRetryBtn = Button ("nLRetryBtn", game.levelComp, 2, -2);
		game.gameOver = Obj ("gameOver", null, 0, 0);
		game.gORetryBtn = Button ("gORetryBtn", game.gameOver, -2, -2);
		game.gOHomeBtn = Button ("gOHomeBtn", game.gameOver, 2, -2);
		game.gameOverYourScoreText = Text ("gameOverYourScoreText", game.gameOver, 0, 1);
		game.gameOverBestScoreText = Text ("gameOverBestScoreText", game.gameOver, 0, 0);
		game.timerDialog = timer;
		game.gameTimer = Text ("gameTimer", timer, 0, 4);
		game.scoreDialog = score;
		game.textofPoints = Text ("textofPoints", score, -5, 4);
		game.loadingDialog = loading;
		game.deadSound = Clip ("dead");
		game.levelCompSound = Clip ("levelComplete");
		// The vehicle prefabs have a scale of 4x3x8, which is also the size of the box that the
		// stub's Raycast tests.
		game.ambulancePrefeb = Vehicle ("ambulance");
		game.fordPrefeb = Vehicle ("ford");
		game.truckPrefeb = Vehicle ("truck");
		game.carInitialPosition = Obj ("carInitialPosition", null, 0, 0, 130).transform;

		StaticVariables paths = Obj ("staticVariables", null, 0, 0).AddComponent<StaticVariables> ();
		// Each public StaticVariables field whose name ends in "Path" gets its own two-node path
		// from (-20,130) to (20,130), named after the field. A field of a type other than
		// Transform[] makes SetValue throw.
		foreach (var field in typeof (StaticVariables).GetFields ().Where (f => f.Name.EndsWith ("Path")))
			field.SetValue (paths, Path (field.Name, -20, 130, 20, 130));

		GameLogic logic = Obj ("gameLogic", null, 0, 0, 150).AddComponent<GameLogic> ();
		logic.prefebList = new[] { Engine.Prefab ("prefeb1"), Engine.Prefab ("prefeb2") };
		// Two zeros, one for each prefab in prefebList.
		logic.percentageList = new float[2];
		logic.selectedPath = Path ("selectedPath", -30, 150, 30, 150);

		GameObject shark = Shark ();
		SharkAnim swim = shark.AddComponent<SharkAnim> ();
		swim.Myself = shark.transform;
		// The goal sits at (10,5,20), while targetPosition starts at the shark's own point,
		// (0,-2,20).
		swim.goal = Obj ("goal", null, 10, 5, 20);
		swim.targetPosition = shark.transform.position;
		swim.timethink = 60;
		game.Goal = swim.goal.transform;

		GameObject scope = Obj ("scope", null, 0, 0);
		scope.AddComponent<GUITexture> ().pixelInset = new Rect (0, 0, 960, 640);
		scope.AddComponent<MultiresolutionObject> ();
	}

	private static void Hud ()
	{
		// Every scene builder calls this first. Tap finds the camera by the HUDCamera tag and maps
		// points through its position at z -10.
		Obj ("hudCamera", null, 0, 0, -10).AddComponent<Camera> ().gameObject.tag = "HUDCamera";
	}

	private static GameObject Obj (string name, GameObject parent, float x, float y, float z = 0)
	{
		// The constructor adds the object to the scene, so any component added to it later gets
		// Awake at once.
		GameObject o = new GameObject (name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	private static GameObject Set (object script, string field, GameObject value)
	{
		// Returns the value so that a caller can chain AddComponent onto it, as the lock overlays
		// do.
		script.GetType ().GetField (field).SetValue (script, value);
		return value;
	}

	private static GameObject Button (string name, GameObject parent, float x, float y)
	{
		GameObject o = Obj (name, parent, x, y);
		o.AddComponent<BoxCollider> ();
		o.AddComponent<AudioSource> ();
		DialogButton button = o.AddComponent<DialogButton> ();
		button.hasTexture = true;
		// The renderer shows texture1, the same sprite object, from the start. The default scale
		// of 1 makes the box collider a 1x1x1 cube around the button.
		button.texture1 = o.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		button.texture2 = new Sprite { name = name + "_pressed" };
		button.buttonSound = Clip ("click");
		return o;
	}

	private static GameObject Text (string name, GameObject parent, float x, float y)
	{
		GameObject o = Obj (name, parent, x, y);
		o.AddComponent<TextMesh> ();
		return o;
	}

	private static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	private static GameObject Vehicle (string name)
	{
		GameObject o = Engine.Prefab (name);
		o.AddComponent<BoxCollider> ();
		o.transform.localScale = new Vector3 (4, 3, 8);
		return o;
	}

	private static GameObject Shark ()
	{
		GameObject o = Obj ("shark", null, 0, -2, 20);
		o.AddComponent<Animation> ();
		return o;
	}

	// Nodes at the (x, z) pairs given, children of the path's object.
	private static Transform[] Path (string name, params float[] xz)
	{
		GameObject path = Obj (name, null, 0, 0);
		// Integer division drops an unpaired last value. The nodes are named after the path with
		// an index, for example splashPath0 to splashPath2, each at y 0.
		return Enumerable.Range (0, xz.Length / 2).Select (i => Obj (name + i, path, xz[2 * i], 0, xz[2 * i + 1]).transform).ToArray ();
	}
}
