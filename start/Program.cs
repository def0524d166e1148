// The start: the host's part. It builds the scene "game" from the scripts of src/, registers it
// with the engine stand-in, runs it, takes the UI's buttons and sliders as typed commands, one a
// line on standard input, and prints what the UI shows after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The scene is built once before any input is read, and the loop ends when standard input closes
// and ReadLine returns null.
Game.Load();
for (string line; (line = Console.ReadLine()) != null;) {
	try {
		Game.Command(line);
	}
	catch (Exception e) {
		// As the engine does, a script's error is logged and the game goes on.
		Console.WriteLine(e);
	}
	// The screen is printed after every line, including after an error or an unknown command.
	Console.WriteLine(Game.Screen());
}

public static class Game
{
	public static GameObject dotM, dotF, dotCamera, playerCamera;
	public static script_cameraControl cameras;
	public static script_slidersControll sliders;
	public static script_startSpawn spawner;
	public static script_viewSwitch viewSwitch;
	public static script_UIdataRefresh ui;

	public static void Load()
	{
		// Build must be registered first, because LoadLevel looks the scene up by name and
		// destroys the objects of any earlier scene before calling it.
		World.scenes["game"] = Build;
		Application.LoadLevel("game");
	}

	static void Build()
	{
		// Both dots are made before anything else, so they come first in the object list, and the
		// script on each is given the same two references.
		dotM = Dot("dotM", 0);
		dotF = Dot("dotF", 2);
		foreach (var dot in new[] { dotM, dotF }) {
			var beh = dot.GetComponent<script_dotBeh>();
			beh.dotM = dotM;
			beh.dotF = dotF;
		}
		spawner = New<script_startSpawn>();
		spawner.dotM = dotM;
		spawner.dotF = dotF;
		spawner.gameObject.AddComponent<script_dotsNumControl>();

		dotCamera = New<Camera>().gameObject;
		dotCamera.AddComponent<SmoothFollow>();
		playerCamera = New<Camera>().gameObject;
		// The player camera starts off, so the screen first reports the dot camera as on.
		playerCamera.GetComponent<Camera>().enabled = false;
		playerCamera.AddComponent<SmoothLookAt>();
		viewSwitch = New<script_viewSwitch>();
		viewSwitch.mainCamera = dotCamera;
		viewSwitch.playerCamera = playerCamera;

		// SendMessage reaches only the behaviours of its own object, so both controls share one.
		var controls = new GameObject();
		cameras = controls.AddComponent<script_cameraControl>();
		cameras.playerCamera = playerCamera.GetComponent<Camera>();
		cameras.dotCamera = dotCamera.GetComponent<Camera>();
		sliders = controls.AddComponent<script_slidersControll>();
		sliders.zoomSlider = New<Slider>();
		sliders.posSlider = New<Slider>();
		// The sliders start hidden, and Screen reports them as shown only once their objects are
		// active again.
		sliders.zoomSlider.gameObject.SetActive(false);
		sliders.posSlider.gameObject.SetActive(false);
		sliders.playerCamera = cameras.playerCamera;
		sliders.player = playerCamera;

		ui = New<script_UIdataRefresh>();
		ui.maleNumText = New<Text>();
		ui.femaleNumText = New<Text>();
		ui.dotStrength = New<Text>();
		ui.dotMateTimer = New<Text>();
		ui.dotLife = New<Text>();
	}

	/// <summary>
	/// Each call makes its own object, so every camera, slider, text and script built here has a
	/// GameObject of its own, and AddComponent runs its Awake at once.
	/// </summary>
	static T New<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	static GameObject Dot(string tag, float x)
	{
		var dot = new GameObject { tag = tag };
		dot.transform.position = new Vector3(x, 0, 0);
		dot.AddComponent<Rigidbody>();
		dot.AddComponent<script_dotBeh>();
		dot.AddComponent<script_dotMovement>();
		return dot;
	}

	public static void Command(string line)
	{
		// A single word is the command itself. Two words whose second parses as a float become the
		// first word plus " V", so "zoom 20" gives "zoom V" with value 20. Anything else, such as
		// "zoom x" or "run" alone, falls to the help text. The invariant culture makes the decimal
		// mark a point whatever the locale.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var value = 0f;
		var form = words.Length == 1 ? words[0]
			: words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? words[0] + " V" : "";
		switch (form) {
			case "run V": World.Run(value); break;
			case "next": viewSwitch.viewNextM(); break;
			case "switch": cameras.switchCamera(); break;
			// The slider keeps the exact value while the handler gets it cut toward zero, so "zoom
			// 20.7" stores 20.7 and passes 20.
			case "zoom V": sliders.zoomSlider.value = value; sliders.zoomChange((int)value); break;
			case "pos V": sliders.posSlider.value = value; sliders.posChange((int)value); break;
			case "restart": spawner.restartScene(); break;
			default: Console.WriteLine("commands: run N (seconds), next, switch, zoom V, pos V, restart"); break;
		}
	}

	public static string Screen()
	{
		// Texts that have not been set yet are null, and the join writes them as empty.
		return string.Join(" | ", ui.maleNumText.text, ui.femaleNumText.text, ui.dotStrength.text, ui.dotMateTimer.text, ui.dotLife.text)
			+ $"\n{(cameras.dotCamera.enabled ? "dot" : "player")} camera on | sliders {(sliders.zoomSlider.gameObject.activeSelf ? "shown" : "hidden")}"
			+ $" | field of view {sliders.playerCamera.fieldOfView} | player z {playerCamera.transform.position.z}";
	}
}
