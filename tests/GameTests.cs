/*
 * Drives the example host the way a player would. Each test resets every static field of the
 * program's assembly, reruns Program.Start and feeds commands to Program.Do. It then reads the
 * outcome through GameObject.Find, TextMesh texts, PlayerPrefs, the game's static fields and the
 * captured console output. The constructor deletes the prefs file, restarts, and only then
 * redirects the console. So a test that needs saved values, or the start-up output, writes its
 * prefs and calls Restart again. The game, the engine and the console are all process-wide, so the
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job driven through the example's scenes and commands, as a player would.</summary>
public class GameTests
{
	/// <summary>
	/// Collects the [sound], [ad] and [application] lines printed after the constructor redirects
	/// Console.Out.
	/// </summary>
	readonly StringWriter console = new StringWriter();
	/// <summary>
	/// Start values of the assembly's static fields, taken once when the class is first used.
	/// Constants and readonly fields are skipped, and so are fields of open generic types, which
	/// cannot be read. For example, PlayerPrefs.loaded starts as null, so every restart rereads the
	/// prefs file, and Time.timeScale starts at 1.
	/// </summary>
	static readonly (FieldInfo field, object value)[] initial = typeof(Engine).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	public GameTests()
	{
		// Without this, prefs saved by an earlier test would load as progress; with the file gone,
		// the game starts from its defaults, such as the 100000 wallet.
		File.Delete("PlayerPrefs.txt");
		// Runs before SetOut, so the start-up output is not in this test's capture.
		Restart();
		Console.SetOut(console);
	}

	/// <summary>A new run of the program: every static of the game and the engine back to its start value.</summary>
	static void Restart()
	{
		// Copies again on every restart, so a test that writes into a start array never changes
		// the stored start value.
		foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
		// Registers both scenes, queues Main and runs 10 frames, so each test begins on the title
		// screen.
		Program.Start();
	}

	/// <summary>
	/// An array comes back as a shallow clone. Any other collection, such as Engine.objects or
	/// Physics.touching, comes back as a new empty instance of its type. Null, strings and other
	/// values are reused as they are.
	/// </summary>
	static object Copy(object value) => value is Array a ? a.Clone()
		: value is System.Collections.IEnumerable && value is not string ? Activator.CreateInstance(value.GetType()) : value;

	static void Do(params string[] commands) => Array.ForEach(commands, Program.Do);
	/// <summary>
	/// False when the object is missing, destroyed or inactive in the hierarchy, because Find skips
	/// those and the implicit bool turns null into false.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name);
	/// <summary>
	/// Throws if the object is not shown.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
	/// <summary>
	/// Single throws unless exactly one of Pret1 to Pret6 is active, so this also checks that one
	/// price shows.
	/// </summary>
	static string Price() => Text(Enumerable.Range(1, 6).Select(i => "Pret" + i).Single(Shown));
	/// <summary>
	/// Looked up on each use, because loading a scene builds BigFoot anew.
	/// </summary>
	static Transform Car => GameObject.Find("BigFoot").transform;

	[Fact]
	public void Start_OpensTitleWithMusicBannerAndSavedWallet()
	{
		// Saved after the constructor's start, so the Restart is needed for the game to read it;
		// it also reruns start-up with the console captured, so the banner line is seen.
		PlayerPrefs.SetInt("totalCoinsForSpent", 500);
		Restart();
		Assert.True(Shown("TitleScreen(Clone)"));
		var music = GameObject.Find("Sounds").GetComponent<AudioSource>();
		Assert.Equal(("Music", true, 1f, true), (music.clip.name, music.loop, music.volume, music.isPlaying));
		Assert.Contains("[ad] banner", console.ToString());
		Do("click Next");
		Assert.Equal("500 $", Text("CoinsTotal"));
	}

	[Fact]
	public void TitleNext_ShowsUpgradeScreenWithWallet()
	{
		Do("click Next");
		Assert.False(Shown("TitleScreen(Clone)"));
		Assert.Equal("100000 $", Text("CoinsTotal"));
		// A single click must print exactly one ButtonClick line.
		Assert.Single(console.ToString().Split('\n'), line => line.StartsWith("[sound] ButtonClick"));
	}

	[Fact]
	public void UpgradeCategory_ShowsLevelPriceAndBuyOnlyWhenAffordable()
	{
		Do("click Next", "click Engine_btn");
		Assert.True(Shown("Motor1") && Shown("Buy_btn"));
		Assert.Equal("8000 $", Price());
		Do("click Break_btn");
		Assert.True(Shown("Frana1") && !Shown("Motor1"));
		Assert.Equal("5000 $", Price());
		// One short of the 3000 price, so the Buy button must stay hidden.
		GeneralScript.totalCoinsForSpent = 2999;
		Do("click Suspension_btn");
		Assert.True(Shown("Suspensie1") && !Shown("Buy_btn"));
		Assert.Equal("3000 $", Price());
	}

	[Fact]
	public void Buy_PaysRaisesTheLevelUpToThreeAndSaves()
	{
		Do("click Next", "click Engine_btn", "click Buy_btn");
		// 100000 minus the 8000 price.
		Assert.Equal("92000 $", Text("CoinsTotal"));
		Assert.True(Shown("Motor2"));
		Assert.Equal("15000 $", Price());
		Do("click Buy_btn");
		Assert.True(Shown("Motor3") && !Shown("Money") && !Shown("Buy_btn"));
		// 92000 minus 15000 gives 77000; at level 3 the price and the Buy button disappear, and
		// both values are already in the prefs file.
		Assert.Equal((3, 77000), (PlayerPrefs.GetInt("engineNumber"), PlayerPrefs.GetInt("totalCoinsForSpent")));
	}

	[Fact]
	public void LevelSelect_OnlyUnlockedLevelsStart()
	{
		Do("click Next", "click Next");
		Assert.True(Shown("unlocked1") && !Shown("locked1"));
		// With a fresh save, levels 2 through 9 show as locked.
		Assert.All(Enumerable.Range(2, 8), i => Assert.True(Shown("locked" + i) && !Shown("unlocked" + i)));
		// A locked level leaves Main loaded.
		Do("click level3");
		Assert.Equal("Main", Application.loadedLevelName);
		Do("click level1");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal("0 / 600 m", Text("distantaText"));
	}

	[Fact]
	public void LevelSelectNext_StartsTheHighestUnlockedLevel()
	{
		PlayerPrefs.SetInt("levelWin", 3);
		Restart();
		// With levelWin at 3, the third Next starts level 3, whose goal is 700 m.
		Do("click Next", "click Next", "click Next");
		Assert.Equal("0 / 700 m", Text("distantaText"));
	}

	[Fact]
	public void BackAndEscape_GoBackOneScreen()
	{
		Do("click Next", "click Next", "key escape");
		Assert.True(Shown("UpgradeScreen(Clone)"));
		Do("click Back");
		Assert.True(Shown("TitleScreen(Clone)"));
	}

	[Fact]
	public void ExitDialog_TogglesClosesAndQuits()
	{
		Do("key escape");
		Assert.True(Shown("ExitScreen(Clone)"));
		Do("key escape");
		Assert.False(Shown("ExitScreen(Clone)"));
		Do("key escape", "click No");
		Assert.False(Shown("ExitScreen(Clone)"));
		Do("key escape");
		Assert.True(Shown("ExitScreen(Clone)"));
		Do("click Yes");
		// Program.Main's loop would stop on this flag.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void More_OpensTheStoreAddress()
	{
		Do("click More_btn");
		Assert.Contains("[application] open market://search?q=pub:", console.ToString());
	}

	[Fact]
	public void Drive_AccelerateBrakeTiltAndTheHud()
	{
		// Five seconds is 250 frames with Fire1 held over the Accelerate button.
		Do("click Next", "click Next", "click level1", "hold Accelerate 5");
		float x = Car.position.x;
		Assert.True(x > 50);
		// Mathf.Round gives a whole float, which prints without decimals, e.g. 123.
		Assert.Equal(Mathf.Round(x) + " / 600 m", Text("distantaText"));
		Assert.Equal("0 $", Text("scoreText"));
		Do("hold Brake 2");
		x = Car.position.x;
		// No torque is given during the wait, so Vehicle2D multiplies the speed by 0.98 each step
		// and keeps its sign; a falling x shows the braking left the speed below zero.
		Do("wait 0.5");
		Assert.True(Car.position.x < x);
		Do("tilt 0.5 1");
		Assert.InRange(Car.localEulerAngles.z, 50, 70);
	}

	[Fact]
	public void Coin_AddsToScoreAndWalletRisesAndSounds()
	{
		Do("click Next", "click Next", "click level1", "hold Accelerate 9");
		Assert.Equal("25 $", Text("scoreText"));
		// 100000 plus one coin worth 25.
		Assert.Equal(100025, GeneralScript.totalCoinsForSpent);
		// Coin1 starts at y 1 in the layout; it must end at 9, to three decimal places.
		Assert.Equal(9, GameObject.Find("Coin1").transform.position.y, 3);
		Assert.Contains("[sound] collect", console.ToString());
	}

	[Fact]
	public void Finish_IsPlacedOnceAtTheGoal()
	{
		// The ground runs 100 ahead of the car, so TerrainDisplayer reaches the 600 m goal once
		// the car passes x 500.
		Do("click Next", "click Next", "click level1", "hold Accelerate 14");
		var finish = GameObject.Find("Finish(Clone)");
		Assert.Equal("(600.0, 2.5, 2.3)", finish.transform.position.ToString());
		UnityEngine.Object.Destroy(finish);
		// finishgenerat stays set, so no second finish appears.
		Do("wait 1");
		Assert.False(Shown("Finish(Clone)"));
	}

	[Fact]
	public void Win_ShowsScoreUnlocksOnFirstClearOnlyAndLeads()
	{
		Do("click Next", "click Next", "click level1", "hold Accelerate 20");
		Assert.True(Shown("WinScreen(Clone)") && !Shown("Interfata"));
		// 75 is three coins of 25, at x 250, 400 and 550, all short of the 600 m goal.
		Assert.Equal("75 $", Text("CoinsFinal"));
		// levelKeeper holds ten entries, with the second one marked.
		Assert.Equal((2, "0,1,0,0,0,0,0,0,0,0"), (PlayerPrefs.GetInt("levelWin"), PlayerPrefs.GetString("levelKeeper")));
		Do("click RestartLevel");
		Assert.Equal("0 / 600 m", Text("distantaText"));
		Do("hold Accelerate 20");
		// Clearing level 1 again leaves levelWin at 2.
		Assert.Equal(2, LevelSelect.levelWin);
		Do("click NextLevel");
		Assert.True(Shown("UpgradeScreen(Clone)"));
	}

	[Fact]
	public void WinAndLossTogether_TheWinCounts()
	{
		Do("click Next", "click Next", "click level1");
		// The car is past the goal and flagged as lost in the same frame.
		Car.position = new Vector3(601, 1, 0);
		LevelManager2.playerLost = true;
		Do("wait 1.1");
		Assert.True(Shown("WinScreen(Clone)") && !Shown("LostScreen(Clone)"));
	}

	[Fact]
	public void Lose_FlippedCarStopsTimeSavesAndRestarts()
	{
		Do("click Next", "click Next", "click level1");
		GeneralScript.totalCoinsForSpent = 123;
		Do("tilt -1 3");
		Assert.True(Shown("LostScreen(Clone)") && !Shown("Interfata"));
		// A timeScale of 0 makes deltaTime 0, and Engine.Frame skips FixedUpdate and the trigger
		// checks.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(123, PlayerPrefs.GetInt("totalCoinsForSpent"));
		Do("click RestartLevel");
		// Car is found anew in the reloaded scene, so its angle is the layout's 0.
		Assert.True(!Shown("LostScreen(Clone)") && Time.timeScale == 1 && Car.localEulerAngles.z == 0);
	}

	[Fact]
	public void Pause_StopsResumesRestartsAndLeaves()
	{
		Do("click Next", "click Next", "click level1", "click Pause_btn");
		Assert.True(Shown("PauseMenu(Clone)") && !Shown("Interfata") && Time.timeScale == 0);
		Do("click Resume_Pause");
		Assert.True(!Shown("PauseMenu(Clone)") && Shown("Interfata") && Time.timeScale == 1);
		Do("key escape");
		Assert.True(Shown("PauseMenu(Clone)"));
		// The first escape closes the menu opened just before, and the second opens it again.
		Do("key escape", "key escape", "click Restart_Pause");
		Assert.True(!Shown("PauseMenu(Clone)") && Shown("Interfata") && Time.timeScale == 1);
		Do("key escape", "click Main_Pause");
		Assert.True(Shown("UpgradeScreen(Clone)"));
	}

	[Fact]
	public void Pause_NotOnceALossIsDue()
	{
		// The escape comes after the car has flipped, while the loss is still pending.
		Do("click Next", "click Next", "click level1", "tilt -1 2", "key escape", "wait 1");
		Assert.True(Shown("LostScreen(Clone)") && !Shown("PauseMenu(Clone)"));
	}

	[Fact]
	public void Progress_SurvivesARestartUntilRessetAll()
	{
		GeneralScript.totalCoinsForSpent = 1234;
		Upgrade.breakNumber = 3;
		LevelSelect.levelWin = 4;
		LevelSelect.levelKeeper[3] = 1;
		GameObject.Find("GeneralScript").GetComponent<Cookies>().SaveGame();
		// Restart puts the statics back to their start values, so these values must come from the
		// file.
		Restart();
		Assert.Equal((1234, 3, 4, 1, 10), (GeneralScript.totalCoinsForSpent, Upgrade.breakNumber, LevelSelect.levelWin, LevelSelect.levelKeeper[3], LevelSelect.levelKeeper.Length));
		GameObject.Find("GeneralScript").GetComponent<Cookies>().RessetAll();
		Restart();
		Assert.Equal((100000, 1, 1, 0), (GeneralScript.totalCoinsForSpent, Upgrade.breakNumber, LevelSelect.levelWin, LevelSelect.levelKeeper[3]));
	}

	[Fact]
	public void MotionHelpers_OrbitSpinAndFollow()
	{
		var orbit = GameObject.Find("Main CameraAll").transform;
		var center = GameObject.Find("Masina").transform.position;
		var start = orbit.position;
		float turned = orbit.localEulerAngles.y;
		// The wait command returns before Do's extra 0.2 s, so this is 50 frames; 25 degrees is
		// 0.5 a frame.
		Do("wait 1");
		Assert.Equal(25, orbit.localEulerAngles.y - turned, 3);
		// RotateAround keeps the distance from Masina.
		Assert.Equal((start - center).magnitude, (orbit.position - center).magnitude, 3);
		Assert.NotEqual(start.x, orbit.position.x);
		Do("click Next", "click Next", "click level1");
		var coin = GameObject.Find("Coin1").transform;
		turned = coin.localEulerAngles.y;
		Do("wait 1");
		// 90 degrees a second times 50 frames of 0.02 s each.
		Assert.Equal(90, coin.localEulerAngles.y - turned, 3);
		Do("hold Accelerate 3", "wait 3");
		// After the car stops, the following camera must sit within one unit behind it.
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x, Car.position.x - 1, Car.position.x);
	}

	[Fact]
	public void ResetPrefab_PutsMovedChildrenBack()
	{
		// Built into the current scene; Piece sits at local (1, 2, 0).
		var root = Layout.Build("Prefab|ResetPrefab\n\tPiece|1,2")[0];
		var piece = root.transform.GetChild(0);
		// The first call comes before any move; the second must undo the move and the turn.
		root.GetComponent<ResetPrefab>().ResetPrefabPos();
		piece.localPosition = new Vector3(5, 5, 5);
		piece.localEulerAngles = new Vector3(0, 0, 90);
		root.GetComponent<ResetPrefab>().ResetPrefabPos();
		Assert.Equal("(1.0, 2.0, 0.0) (0.0, 0.0, 0.0)", piece.localPosition + " " + piece.localEulerAngles);
	}

	[Fact]
	public void Tap_WorksAsAClick()
	{
		// Each tap is a Began frame, then an Ended frame.
		Do("tap Next", "tap Next", "tap level1", "tap Accelerate");
		Assert.True(Car.position.x > 0);
		Do("tap Pause_btn");
		Assert.True(Shown("PauseMenu(Clone)"));
	}

	[Fact]
	public void TwoFingers_EachTouchIsRead()
	{
		Do("click Next", "click Next", "click level1");
		var ui = GameObject.Find("UI Camera").GetComponent<Camera>();
		// The screen point narrows to a Vector2, which drops the depth.
		Vector2 At(string name) => ui.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Input.AddTouch(At("Brake"), TouchPhase.Stationary);
		Input.AddTouch(At("Accelerate"), TouchPhase.Began);
		Engine.Frame();
		// Touches are cleared at the end of every frame, so the held Brake must be added again.
		Input.AddTouch(At("Brake"), TouchPhase.Stationary);
		Input.AddTouch(At("Pause_btn"), TouchPhase.Ended);
		Engine.Frame();
		Engine.Frame();
		Assert.True(Car.position.x > 0 && Shown("PauseMenu(Clone)"));
	}
}
