// The start: a console host doing the Unity player's part. It builds the Main and Level scenes,
// loads Main, runs frames and turns typed commands into input, then prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Names here are what commands and GameObject.Find look up; the target= and cam= values name
	/// objects in this same text.
	/// </summary>
	const string MainScene = @"
Main Camera|0,0,-10|Camera
Main CameraAll|0,-48,-8|Camera|CameraRotate|target=Masina|rotatingSpeed=0.5|rotatingRight=true
Masina|0,-50
GeneralScript|Cookies|GeneralScript
ButtonsManager|ButtonsManager|cam=Main Camera
Interfete
Sounds|SoundManager";

	/// <summary>
	/// The ground's box is 10 high, centred at y -5, so its top is y 0. Coins are triggers on
	/// BigFoot's layer 8. The ui token puts the three buttons on layer 5.
	/// </summary>
	const string LevelScene = @"
CheckEndGame|CheckEndGame|rayCastOrigin=Centru|rayCastDestination=Plafon
LevelManager|Cookies|LevelManager2
Endless 2D Terrain|0,-5|box=1,10,10|TerrainDisplayer|lead=BigFoot
BigFoot|0,1|tag=Player|layer=8|box=3,1.5|Vehicle2D|InputManager|cam=UI Camera
	Centru
	Plafon
		Plafon1|-0.5,1.5
		Plafon2|0.5,1.5
Main Camera|0,1,-10|Camera|CameraFollow|target=BigFoot|smooth=20
UI Camera|0,0,-10|Camera
ButtonsManager|ButtonsManager|cam=UI Camera
Interfete
Interfata
	Pause_btn|3,2|ui
	Accelerate|3,-2|ui
	Brake|-3,-2|ui
	distantaText|0,2|t=
	scoreText|-3,2|t=
Sounds|SoundManager
Coin1|250,1|layer=8|box=1,1|trigger|CoinsManager|RotateAround|speed=90
Coin2|400,1|layer=8|box=1,1|trigger|CoinsManager|RotateAround|speed=90
Coin3|550,1|layer=8|box=1,1|trigger|CoinsManager|RotateAround|speed=90";

	public static void Main()
	{
		Start();
		Console.WriteLine(Show());
		string line;
		// quit is checked before reading, so Application.Quit stops the host without waiting for
		// another line.
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Do(line.Trim());
			Console.WriteLine(Show());
		}
	}

	public static void Start()
	{
		// Registered before the load; a builder runs only when a frame ends with its scene queued.
		Engine.AddScene("Main", () => Layout.Build(MainScene));
		Engine.AddScene("Level", () => Layout.Build(LevelScene));
		// Only queues Main; the first frame's end builds it, and the later frames run its Start
		// methods.
		Application.LoadLevel("Main");
		Run(0.2f);
	}

	/// <summary>click NAME, tap NAME, hold NAME SECONDS, key escape, tilt X SECONDS, wait SECONDS.</summary>
	public static void Do(string command)
	{
		var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The third word is a duration; with fewer than three words it is 0.
		float seconds = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0;
		switch (w.FirstOrDefault())
		{
			case "click":
			case "hold":
				// Writes Input.mousePosition directly; an unknown name returns early and leaves
				// the input unchanged.
				if (!Point(w[1], out Input.mousePosition)) return;
				// Fire1 counts as just pressed only in the first frame, because Input.EndFrame
				// clears that flag.
				Input.SetFire(true);
				// A click lasts 0.02 s, which Run turns into one frame.
				Run(w[0] == "click" ? 0.02f : seconds);
				Input.SetFire(false);
				break;
			case "tap":
				if (!Point(w[1], out var place)) return;
				// Touches are cleared at the end of each frame, so each phase is seen exactly
				// once.
				Input.AddTouch(place, TouchPhase.Began);
				Engine.Frame();
				Input.AddTouch(place, TouchPhase.Ended);
				Engine.Frame();
				break;
			case "key":
				// Ignores case, so "escape" parses; any other key name throws.
				Input.PressKey(Enum.Parse<KeyCode>(w[1], true));
				Engine.Frame();
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0);
				Run(seconds);
				Input.acceleration = Vector3.zero;
				break;
			case "wait":
				Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				// Returns without the settle frames that follow the other commands.
				return;
			default:
				Console.WriteLine("commands: click NAME, tap NAME, hold NAME SECONDS, key escape, tilt X SECONDS, wait SECONDS, quit");
				return;
		}
		// Runs 10 more frames, so scene loads and screen changes finish before Show prints.
		Run(0.2f);
	}

	/// <summary>The screen point of the named object through the scene's UI camera.</summary>
	static bool Point(string name, out Vector3 point)
	{
		var target = GameObject.Find(name);
		var cam = GameObject.Find(Application.loadedLevelName == "Main" ? "Main Camera" : "UI Camera").GetComponent<Camera>();
		// Example: Accelerate at (3, -2) seen from the UI Camera at (0, 0, -10) gives (3·100+400,
		// -2·100+240, 10) = (700, 40, 10).
		point = target ? cam.WorldToScreenPoint(target.transform.position) : Vector3.zero;
		if (!target) Console.WriteLine("no " + name + " on the screen");
		return target;
	}

	static void Run(float seconds)
	{
		// The frame count is seconds/0.02 rounded, with a minimum of 1: 5 s gives 250 frames and 0
		// s gives one. Running stops early on quit.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds / 0.02f)) && !Engine.quit; i++) Engine.Frame();
	}

	public static string Show()
	{
		var screen = "[" + Application.loadedLevelName + "]";
		// Find skips inactive objects, so a hidden root drops out of the screen.
		foreach (var root in new[] { "Interfete", "Interfata" }.Select(GameObject.Find).Where(r => r))
			screen += "\n" + root.name + ":" + List(root.transform);
		var car = GameObject.Find("BigFoot");
		// BigFoot exists only in the Level scene.
		if (car) screen += "\nBigFoot " + car.transform.position + " timeScale " + Time.timeScale;
		return screen;
	}

	/// <summary>
	/// Skips any child whose activeSelf is false, together with its whole subtree; a TextMesh adds
	/// its text in quotes.
	/// </summary>
	static string List(Transform parent) => string.Concat(parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t =>
		" " + t.name + (t.GetComponent<TextMesh>() is TextMesh m ? " \"" + m.text + "\"" : "") + List(t)));
}
