/*
 * The tests play the game by typing the same text commands the program reads (click, down, up,
 * run, tilt, touch, lift, escape) through Program.Run, then check the active scene, which objects
 * are found, saved settings, body velocities and everything printed. The constructor rebuilds the
 * world and the ad flags before every test, and the final LoadScene starts each test on the Start
 * screen. All printing goes into one StringWriter, so Count and Contains see every line printed
 * since the constructor ran. EnterGame and Crash are built on Run. One test starts a second
 * process with Play, to check that settings persist across separate runs.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the game's static state (the Instance singletons, Time.timeScale).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the example does, through its scenes and commands, from a fresh world
/// with its own PlayerPrefs file. Stand-ins print what they do into output.
/// </summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Tests read and write unlocks and control modes, so a new temporary file keeps one test's
		// saves out of the next; SettingsOutliveTheProgram points this variable at its own file to
		// read another process's saves.
		System.Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.GetTempFileName());
		// LANG picks the language of texts such as the popup message, and
		// FinishedAdUnlocksTheVehicle switches it to Russian, so each test resets it.
		System.Environment.SetEnvironmentVariable("LANG", "C.UTF-8");
		System.Console.SetOut(output);
		Engine.Reset();
		// By default an ad is ready and plays to the end; tests change these two fields to try
		// unready, skipped and failed ads.
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		// Escape on the Start screen sets this, so it is cleared for the check in
		// StartScreenPlaysOpensTheStoreAndQuits.
		Application.quitting = false;
		Scenes.Register();
		Engine.LoadScene("Start");
	}

	// Runs the commands as typed, printing each status as the example does; returns the last.
	static string Run(params string[] commands)
	{
		// With no commands the result is null.
		string status = null;
		foreach (string command in commands)
			System.Console.WriteLine(status = Program.Run(command));
		return status;
	}

	static string Scene => SceneManager.GetActiveScene().name;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static Transform Player => Environment.Instance.player;
	static Vector3 Velocity => Player.GetComponent<Rigidbody>().velocity;
	static float CabinWheel => GameUI.Instance.cabin.wheel.localRotation.eulerAngles.z;
	/// <summary>
	/// Splitting the whole output on the text gives one more piece than the text occurs: "crash x
	/// crash" splits into three pieces, so the count is 2.
	/// </summary>
	int Count(string printed) => output.ToString().Split(printed).Length - 1;

	static void EnterGame(int vehicle)
	{
		// Unlocking first makes the click open the game rather than the ad popup.
		SavedData.Instance.UnlockVehicle(vehicle);
		Run("click Play", "click " + (vehicle == 0 ? "Car" : "Motorbike"));
	}

	// Puts the player onto a traffic car, so that the next physics step is a crash.
	static void Crash()
	{
		// The next step moves bodies and then tests box overlaps; only a pair that was not already
		// touching gets OnCollisionEnter.
		Player.position = Engine.FindAll<Car>().First().transform.position;
		Run("run 1");
	}

	[Fact]
	public void StartScreenPlaysOpensTheStoreAndQuits()
	{
		Assert.Contains("sounds: click", Run("click MoreGames"));
		Assert.Contains("opens URL market://search?q=pub:ExampleStudio", output.ToString());
		Assert.Contains("sounds: click", Run("click Play"));
		Assert.Equal("Select", Scene);
		// A new ad loads once for the Start scene and once for Select.
		Assert.Equal(2, Count("banner loads a new ad"));
		// The first escape goes back from Select; the second, on Start, quits.
		Run("escape", "escape");
		Assert.Equal("Start", Scene);
		Assert.True(Application.quitting);
	}

	[Fact]
	public void PickerOpensUnlockedVehiclesAndOffersLockedOnes()
	{
		Assert.Equal(SteerControl.Buttons, SavedData.Instance.ControlType);
		Assert.Contains("Car <car opened> Motorbike <motorbike closed>", Run("click Play"));
		Run("click Motorbike");
		Assert.Equal("Select", Scene);
		Assert.True(Shown("Popup"));
		Run("click Close");
		Assert.False(Shown("Popup"));
		// Escape with the popup open closes only the popup; the next escape leaves Select.
		Run("click Motorbike", "escape");
		Assert.False(Shown("Popup"));
		Assert.Equal("Select", Scene);
		Run("escape");
		Assert.Equal("Start", Scene);
		SavedData.Instance.UnlockVehicle(1);
		Assert.Contains("Motorbike <motorbike opened>", Run("click Play"));
		Run("click Motorbike");
		Assert.Equal("Game", Scene);
		Assert.Equal(1, SavedData.Instance.CurrentVehicle);
		Assert.IsType<Motorbike>(Player.GetComponent<PlayerCar>());
	}

	[Fact]
	public void FinishedAdUnlocksTheVehicle()
	{
		// The text is read after LANG is changed, so it must come out in Russian.
		System.Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		Run("click Play", "click Motorbike");
		Assert.Equal("Открыть новый элемент за просмотр рекламы?", GameObject.Find("Message").GetComponent<Text>().text);
		Assert.Contains("Motorbike <motorbike opened>", Run("click Ok"));
		Assert.Contains("ad shown: rewardedVideo, Finished", output.ToString());
		Assert.False(Shown("Popup"));
		Assert.True(SavedData.Instance.IsUnlocked(1));
	}

	[Fact]
	public void UnfinishedAdsChangeNothing()
	{
		Run("click Play", "click Motorbike");
		// Skipped and Failed both leave the motorbike locked.
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.result = result;
			Assert.Contains("Motorbike <motorbike closed>", Run("click Ok"));
		}
		Advertisement.result = ShowResult.Finished;
		// With no ad ready, Ok shows nothing, so "ad shown" stays at the two from the loop and the
		// popup stays open.
		Advertisement.ready = false;
		Run("click Ok");
		Assert.Equal(2, Count("ad shown"));
		Assert.True(Shown("Popup"));
		Assert.False(SavedData.Instance.IsUnlocked(1));

		Run("click Close", "click Car");
		Crash();
		// Neither an unready ad nor a skipped one lets Continue resume: the end menu stays up and
		// time stays stopped.
		Run("click Continue");
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Skipped;
		Run("click Continue");
		Assert.True(GameUI.Instance.gameEndMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CarDrivesBrakesReversesSteersAndSwitchesModes()
	{
		EnterGame(0);
		Run("down Accel", "run 50", "up Accel");
		Assert.True(Velocity.z > 5);
		float x = Player.position.x;
		Run("down Right", "run 20", "up Right");
		Assert.True(Player.position.x > x);
		// After 20 braking steps the car still moves forward, only slower; 60 more with Brake held
		// turn it into reverse.
		Run("down Brake", "run 20");
		Assert.True(Velocity.z > 0 && Velocity.z < 5);
		Run("run 60");
		Assert.True(Velocity.z < 0);

		// Choosing the wheel disables its own button, so the second click leaves the mode
		// unchanged.
		Run("click Wheel");
		Assert.True(Shown("SteeringWheel"));
		Assert.False(Shown("Left") || Shown("Right"));
		Assert.False(GameUI.Instance.switch2Wheel.interactable);
		Assert.Equal(SteerControl.Wheel, SavedData.Instance.ControlType);
		Run("click Wheel");
		Assert.Equal(SteerControl.Wheel, SavedData.Instance.ControlType);
		Run("click Buttons");
		Assert.True(Shown("Left") && Shown("Right"));
		Assert.False(Shown("SteeringWheel"));
		Assert.True(GameUI.Instance.switch2Wheel.interactable);
		Assert.False(GameUI.Instance.switch2Buttons.interactable);
		Assert.Equal(SteerControl.Buttons, SavedData.Instance.ControlType);
	}

	[Fact]
	public void TiltSteersTheCarAndTheBikeOnSquaredCurves()
	{
		SavedData.Instance.ControlType = SteerControl.Acceleration;
		EnterGame(0);
		// The car: x * x * 6, with the sign of x, within -1..1; the cabin wheel turns 120 a full lock.
		Run("tilt 0.2", "run 1");
		// Tilt 0.2 gives 0.2 * 0.2 * 6 = 0.24 of full lock, 28.8 degrees; a positive tilt turns
		// the wheel negative.
		Assert.Equal(-0.24f * 120, CabinWheel, 2);
		Run("tilt -0.2", "run 1");
		Assert.Equal(0.24f * 120, CabinWheel, 2);
		Run("tilt 0.5", "run 1");
		// Tilt 0.5 gives 0.25 * 6 = 1.5, held at 1, so a full -120.
		Assert.Equal(-120, CabinWheel, 2);

		// The bike: gain 8; a saved Wheel mode steers it by tilt as well.
		SavedData.Instance.ControlType = SteerControl.Wheel;
		SavedData.Instance.UnlockVehicle(1);
		Run("escape", "click Play", "click Motorbike", "tilt 0.2", "run 1");
		// Escape leaves the game for Start; on the bike 0.2 * 0.2 * 8 = 0.32, or -38.4 degrees.
		Assert.Equal(-0.32f * 120, CabinWheel, 2);
	}

	[Fact]
	public void OnScreenWheelSteersWhileHeld()
	{
		SavedData.Instance.ControlType = SteerControl.Wheel;
		EnterGame(0);
		// The wheel's centre is (300, 400) on the screen, its radius 288 pixels.
		Run("touch 700 400", "touch 700 200", "run 30");
		Assert.Equal(0, CabinWheel, 2);
		// The grab point starts 100 pixels off the centre along y and ends 100 pixels off along x,
		// a quarter turn.
		Run("lift", "touch 300 500", "touch 400 400");
		Assert.Equal(-90, GameUI.Instance.wheel.localRotation.eulerAngles.z, 2);
		Run("run 100");
		// After 100 steps the car's wheel is expected at half lock, -60, for a -90 turn of the
		// screen wheel.
		Assert.Equal(-0.5f * 120, CabinWheel, 1);
		Run("lift", "run 100");
		Assert.Equal(0, GameUI.Instance.wheel.localRotation.eulerAngles.z, 2);
		Assert.Equal(0, CabinWheel, 1);
	}

	[Fact]
	public void HudAndCockpitFollowTheRun()
	{
		EnterGame(0);
		Assert.True(Shown("CarCabin"));
		Assert.False(Shown("BikeCabin"));
		string status = Run("down Accel", "run 100");
		Assert.Matches("Distance \"1[0-9] m\" Speed \"[4-6][0-9] km/h\" Time \"0:02\"", status);
		// The needles turn from 120 (stopped) to -120 (top speed).
		float revs = Player.GetComponent<PlayerCar>().Revs;
		Assert.InRange(revs, 0.3f, 0.5f);
		Assert.Equal(120 - 240 * revs, GameUI.Instance.cabin.rpmIndicator.rotation.eulerAngles.z, 2);
		Assert.Equal(120 - 240 * revs, GameUI.Instance.cabin.speedIndicator.rotation.eulerAngles.z, 2);
		Run("click Camera");
		Assert.False(Shown("CarCabin"));
		Run("click Camera");
		Assert.True(Shown("CarCabin"));
	}

	[Fact]
	public void CrashOpensTheEndMenuAndContinueOrRepeatGoesOn()
	{
		EnterGame(0);
		Run("down Accel", "run 20");
		Car hit = Engine.FindAll<Car>().First();
		Crash();
		// A crash zeroes the velocity of every body with a box collider that is involved, the
		// player included.
		Assert.Equal(Vector3.zero, Velocity);
		Assert.True(GameUI.Instance.gameEndMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("click Continue");
		Assert.False(GameUI.Instance.gameEndMenu.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Continue removes the car that was hit, which then compares equal to null.
		Assert.True(hit == null);
		// Accel is still held from before the crash, so the car speeds up again once resumed.
		Run("run 10");
		Assert.True(Velocity.z > 0);

		Crash();
		// Repeat reloads the game with time running and the end menu hidden.
		Run("click Repeat");
		Assert.Equal("Game", Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameUI.Instance.gameEndMenu.activeSelf);
		Run("click Back");
		Assert.Equal("Start", Scene);
		Run("click Play", "click Car", "escape");
		Assert.Equal("Start", Scene);
	}

	[Fact]
	public void MotorbikeDrivesSwitchesControlAndContinues()
	{
		EnterGame(1);
		Run("down Accel", "run 50");
		Assert.True(Velocity.z > 5);
		// On the bike this button flips between tilt and buttons.
		Run("click Tilt");
		Assert.False(Shown("Left") || Shown("Right"));
		Assert.Equal(SteerControl.Acceleration, SavedData.Instance.ControlType);
		Run("click Tilt");
		Assert.True(Shown("Left"));
		Assert.Equal(SteerControl.Buttons, SavedData.Instance.ControlType);
		Crash();
		Assert.True(GameUI.Instance.gameEndMenu.activeSelf);
		Run("click Continue", "run 10");
		Assert.False(GameUI.Instance.gameEndMenu.activeSelf);
		Assert.True(Velocity.z > 0);
	}

	[Fact]
	public void BikeSoundFollowsTheRideAndCrashesOnce()
	{
		EnterGame(1);
		AudioSource engine = Player.GetComponent<BikeSound>().engineSource;
		Assert.Equal(0, engine.volume);
		// Pressing Accel from rest plays the accel clip and the engine start clip together.
		Assert.Contains("sounds: bike accel, bike engine start", Run("down Accel"));
		Run("run 100");
		Assert.Equal(1, engine.volume);
		Assert.True(engine.pitch > 0.6f);
		// The horn loops while Signal is held; releasing it prints nothing about the horn.
		Assert.Contains("bike horn looping", Run("down Signal"));
		Assert.DoesNotContain("horn", Run("up Signal"));
		// Braking halts the bike for a step before it reverses: moving off again plays the start clip.
		Run("up Accel", "down Brake", "run 60", "up Brake");
		Run("down Accel", "run 100");
		Assert.Equal(2, Count("bike engine start"));

		// Two cars hit at once: the crash sound plays once, until the bike is repaired.
		Car[] cars = Engine.FindAll<Car>().Take(2).ToArray();
		// The second car sits just ahead of the first, so one step meets both.
		cars[1].transform.position = cars[0].transform.position + new Vector3(0, 0, 1);
		Crash();
		// Count takes in all output, so this proves one crash sound for two hits.
		Assert.Equal(1, Count("crash"));
		Run("up Accel", "click Continue", "run 100");
		// After Continue, with Accel released, 100 idle steps bring the engine volume down to 0.
		Assert.Equal(0, engine.volume);
		Crash();
		Assert.Equal(2, Count("crash"));
	}

	[Fact]
	public void RoadIsRecycledAheadAndTrafficKeepsItsLanes()
	{
		EnterGame(0);
		Run("run 5");
		foreach (Car car in Engine.FindAll<Car>())
			Assert.Equal(new[] { 9f, 12f, 12f, 9f }[car.Row], car.GetComponent<Rigidbody>().velocity.z);
		Assert.Equal(new[] { 0, 1, 2, 3 }, Engine.FindAll<Car>().Select(car => car.Row).Distinct().OrderBy(row => row));

		Car[] before = Engine.FindAll<Car>().ToArray();
		// Jumping 400 ahead leaves all the old cars behind, and one step destroys every one.
		Player.position += new Vector3(0, 0, 400);
		Run("run 1");
		Assert.All(before, car => Assert.True(car == null));

		// With traffic cleared and disabled, only the road is left to check.
		Environment.Instance.ResetObstacles();
		Environment.Instance.disableCars = true;
		Run("down Accel", "run 1500");
		float[] ends = Engine.FindAll<Road>().Select(road => road.transform.position.z + road.length).OrderBy(z => z).ToArray();
		Assert.Equal(3, ends.Length);
		Assert.True(ends[2] - Player.position.z >= Environment.Instance.showingDistance);
		// After 1500 steps exactly three road pieces are left, each ending 100 after the one
		// before, the last at least showingDistance ahead of the player.
		Assert.Equal(new[] { 100f, 100f }, new[] { ends[1] - ends[0], ends[2] - ends[1] });
	}

	[Fact]
	public void EveryLaneIsPulledBackWhenItsTrafficIsFarAhead()
	{
		EnterGame(0);
		Run("run 1");
		foreach (Car car in Engine.FindAll<Car>())
			car.transform.position += new Vector3(0, 0, 500);
		Run("run 505");
		for (int row = 0; row < 4; row++)
			Assert.InRange(Engine.FindAll<Car>().Where(car => car.Row == row).Min(car => car.transform.position.z), 0, 1.5f * 150 + 3);
	}

	[Fact]
	public void TrafficStopsBehindThePlayerAndAfterAHit()
	{
		EnterGame(0);
		Run("run 1");
		Car[] lane = Engine.FindAll<Car>().Where(c => c.Row == 1).ToArray();
		Rigidbody body = lane[0].GetComponent<Rigidbody>();
		// Ten units ahead in the car's own lane, the player makes it stop.
		Player.position = lane[0].transform.position + new Vector3(0, 0, 10);
		Run("run 1");
		Assert.Equal(Vector3.zero, body.velocity);
		// Out of the lane, between two lanes: the car drives on.
		Player.position = new Vector3(0, 0, Player.position.z);
		Run("run 1");
		Assert.Equal(12, body.velocity.z);
		// Placed one unit apart, the two cars overlap and both end up stopped.
		lane[1].transform.position = lane[0].transform.position + new Vector3(0, 0, 1);
		Run("run 10");
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(Vector3.zero, lane[1].GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void SettingsOutliveTheProgram()
	{
		string prefs = Path.GetTempFileName();
		// The first run unlocks the motorbike with an ad, enters the game and switches to tilt
		// control.
		string first = Play(prefs, "click Play", "click Motorbike", "click Ok", "click Motorbike", "click Tilt");
		Assert.Contains("[Game]", first);
		string second = Play(prefs, "click Play", "click Motorbike");
		Assert.Contains("Motorbike <motorbike opened>", second);
		// The last Game status of the second run shows no Left button, so tilt control was kept.
		Assert.DoesNotContain("Left", second.Split('\n').Last(line => line.StartsWith("[Game]")));
		// Reading the same prefs file here, the motorbike is the current vehicle.
		System.Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
		Assert.Equal(1, SavedData.Instance.CurrentVehicle);
	}

	// Runs the example as its own program with typed commands.
	static string Play(string prefs, params string[] commands)
	{
		// The game's own program is started from the test output folder with its input and output
		// redirected.
		var start = new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = System.AppContext.BaseDirectory };
		start.Environment["PLAYER_PREFS"] = prefs;
		using Process game = Process.Start(start);
		// The trailing quit ends the program, so the output stream reaches its end.
		game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		// Output is read to the end before waiting, so a full pipe cannot keep the child from
		// exiting.
		string printed = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return printed;
	}

	[Fact]
	public void ClickSoundPlayerIsMadeOnceAndKept()
	{
		Assert.Contains("sounds: click", Run("click Play"));
		SoundPlayer first = SoundPlayer.Instance;
		Assert.Contains("sounds: click", Run("click Motorbike"));
		Assert.Contains("sounds: click", Run("click Close"));
		Assert.Contains("sounds: click", Run("click Car"));
		Assert.Contains("sounds: click", Run("click Back"));
		// After several scene changes exactly one sound player exists, and it is the first one
		// made.
		Assert.Same(first, Engine.FindAll<SoundPlayer>().Single());
	}

	[Fact]
	public void BannerIsMadeOnceAndLoadsANewAdAtEverySceneChange()
	{
		Run("click Play", "click Car", "escape", "click Play", "escape");
		Assert.Equal(1, Count("banner created at Bottom"));
		Assert.Equal(1, Count("banner shown"));
		// One load for the first Start, then one for each of the five scene changes.
		Assert.Equal(1 + 5, Count("banner loads a new ad"));
		Assert.Single(Engine.FindAll<AdmobController>());
	}
}
