/*
 * Builds the game's Start, Select and Game scenes in code and registers them with Engine, along
 * with a SoundPlayer prefab that Resources.Load can fetch by the path "SoundPlayer". Each build
 * method makes a tree of RectTransform objects under a root Canvas, adds that scene's script and
 * assigns its fields. Private fields are set by reflection through Set. Register must run before
 * Engine.LoadScene, which looks each scene up by name. BuildGame reads
 * SavedData.Instance.CurrentVehicle while it builds, so the vehicle saved at that moment decides
 * which player is made.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the game's three scenes and its prefabs, built in code with the fields wired as the
/// inspector would.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("Start", BuildStart);
		Engine.AddScene("Select", BuildSelect);
		Engine.AddScene("Game", BuildGame);
		// As a prefab it takes no part in the frame loop until it is instantiated.
		GameObject soundPlayer = Engine.Prefab("SoundPlayer");
		AudioSource click = soundPlayer.AddComponent<AudioSource>();
		click.clip = Clip("click");
		soundPlayer.AddComponent<SoundPlayer>().audioSource = click;
		Resources.Add("SoundPlayer", soundPlayer);
	}

	static void BuildStart()
	{
		Transform canvas = Ui("Canvas", null).transform;
		StartScreen screen = canvas.gameObject.AddComponent<StartScreen>();
		Ui("Play", canvas).AddComponent<Button>().onClick.AddListener(screen.OnPlayButton);
		Ui("MoreGames", canvas).AddComponent<Button>().onClick.AddListener(screen.OnMoreGamesButton);
	}

	static void BuildSelect()
	{
		Transform canvas = Ui("Canvas", null).transform;
		SelectUI select = canvas.gameObject.AddComponent<SelectUI>();
		// Listed car first, then motorbike, the same order in which Player numbers vehicles 0 and
		// 1.
		select.itemButtons = new[] { Item("Car", canvas), Item("Motorbike", canvas) };
		select.popup = Ui("Popup", canvas);
		select.okButton = Ui("Ok", select.popup.transform);
		select.closeButton = Ui("Close", select.popup.transform);
		select.message = Ui("Message", select.popup.transform).AddComponent<Text>();
		select.message.text = "Open a new item for watching an ad?";
		// The popup is hidden only after its children are made. LoadScene wakes only objects that
		// are active in the hierarchy, and Find and FindAll check the parent's state, so Ok, Close
		// and Message stay unwoken and unseen until the popup is shown.
		select.popup.SetActive(false);
	}

	static SelectUI.ItemButton Item(string name, Transform canvas)
	{
		return new SelectUI.ItemButton
		{
			image = Ui(name, canvas).AddComponent<Image>(),
			openedSprite = new Sprite { name = name.ToLower() + " opened" },
			closedSprite = new Sprite { name = name.ToLower() + " closed" }
		};
	}

	static void BuildGame()
	{
		var canvas = (RectTransform)Ui("Canvas", null).transform;
		canvas.rect = new Rect(600, 1000);
		GameUI ui = canvas.gameObject.AddComponent<GameUI>();
		ui.distance = Ui("Distance", canvas).AddComponent<Text>();
		ui.speed = Ui("Speed", canvas).AddComponent<Text>();
		ui.time = Ui("Time", canvas).AddComponent<Text>();
		ui.backButton = Ui("Back", canvas).AddComponent<Button>();
		ui.cameraButton = Ui("Camera", canvas).AddComponent<Button>();
		ui.switch2Acceleration = Ui("Tilt", canvas).AddComponent<Button>();
		ui.switch2Buttons = Ui("Buttons", canvas).AddComponent<Button>();
		ui.switch2Wheel = Ui("Wheel", canvas).AddComponent<Button>();
		ui.signalButton = Ui("Signal", canvas).AddComponent<EventTrigger>();
		ui.accelButton = Ui("Accel", canvas).AddComponent<EventTrigger>();
		ui.brakeButton = Ui("Brake", canvas).AddComponent<EventTrigger>();
		ui.leftButton = Ui("Left", canvas).AddComponent<EventTrigger>();
		ui.rightButton = Ui("Right", canvas).AddComponent<EventTrigger>();
		// The on-screen wheel, in screen pixels: centre (300, 400), 300 canvas units tall.
		ui.wheel = (RectTransform)Ui("SteeringWheel", canvas).transform;
		ui.wheel.position = new Vector3(300, 400, 0);
		ui.wheel.rect = new Rect(300, 300);
		// Built hidden; Status prints the wheel's angle only while it is active.
		ui.wheel.gameObject.SetActive(false);
		ui.gameEndMenu = Ui("EndMenu", canvas);
		ui.repeatButtom = Ui("Repeat", ui.gameEndMenu.transform).AddComponent<Button>();
		ui.continueButton = Ui("Continue", ui.gameEndMenu.transform).AddComponent<Button>();
		// PlayerCar.OnCollisionEnter opens this menu on a crash into layer 12 or 13.
		ui.gameEndMenu.SetActive(false);
		// "cabins" is not public, so it goes through Set, with the car cockpit first and then the
		// bike cockpit.
		Set(ui, "cabins", new[] { Cabin("CarCabin", canvas), Cabin("BikeCabin", canvas) });

		Environment environment = new GameObject("Environment").AddComponent<Environment>();
		environment.roadPrefab = Engine.Prefab("Road");
		environment.roadPrefab.AddComponent<Road>().length = 100;
		// Layer 13 is one of the two layers that PlayerCar.OnCollisionEnter treats as a crash.
		GameObject car = Engine.Prefab("TrafficCar", 13);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		car.AddComponent<Car>();
		environment.carPrefabs = new[] { car };
		environment.player = Player(SavedData.Instance.CurrentVehicle, ui);
	}

	static Cabin Cabin(string name, Transform canvas)
	{
		Cabin cabin = Ui(name, canvas).AddComponent<Cabin>();
		cabin.rpmIndicator = (RectTransform)Ui("Rpm", cabin.transform).transform;
		cabin.speedIndicator = (RectTransform)Ui("SpeedNeedle", cabin.transform).transform;
		cabin.wheel = (RectTransform)Ui("CabinWheel", cabin.transform).transform;
		cabin.rpmIndicatorLimits = new Vector2(120, -120);
		cabin.speedIndicatorLimits = new Vector2(120, -120);
		return cabin;
	}

	// The player's vehicle: vehicle 0 is the car, vehicle 1 the motorbike.
	static Transform Player(int vehicle, GameUI ui)
	{
		// Any number other than 0, such as 1, 2 or -1, builds the motorbike.
		var player = new GameObject(vehicle == 0 ? "PlayerCar" : "Motorbike") { layer = 10 };
		player.transform.position = new Vector3(2.6f, 0, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(2, 3, 4);
		if (vehicle == 0)
		{
			player.AddComponent<PlayerCar>();
			Set(player.AddComponent<PlayerCarControl>(), "maxWheelAngle", 180f);
			return player.transform;
		}
		player.AddComponent<Motorbike>();
		// Only the motorbike gets a listener on the Tilt button here; with the car, this method
		// adds none.
		ui.switch2Acceleration.onClick.AddListener(player.AddComponent<BikeControl>().OnSwitchControlButton);
		BikeSound sound = player.AddComponent<BikeSound>();
		// The engine, signal and crash sounds are three AudioSources on the player's own object.
		// Only the first two loop, so Status lists them while they play at a volume above 0.
		sound.engineSource = player.AddComponent<AudioSource>();
		sound.engineSource.loop = true;
		sound.signalSource = player.AddComponent<AudioSource>();
		sound.signalSource.loop = true;
		sound.crashSource = player.AddComponent<AudioSource>();
		// Each array holds the car clip first and then the bike clip; for example, Clips("horn")
		// gives "car horn" and "bike horn".
		sound.engineLoopClips = Clips("engine loop");
		sound.engineStartClips = Clips("engine start");
		sound.accelClips = Clips("accel");
		sound.signalClips = Clips("horn");
		sound.brakeClip = Clip("brake");
		sound.crashSound = Clip("crash");
		return player.transform;
	}

	static GameObject Ui(string name, Transform parent)
	{
		// Passing RectTransform makes the object's transform a RectTransform, which the casts in
		// BuildGame and Cabin rely on.
		var ui = new GameObject(name, typeof(RectTransform));
		ui.transform.parent = parent;
		return ui;
	}

	static AudioClip[] Clips(string name)
	{
		return new[] { Clip("car " + name), Clip("bike " + name) };
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// A private serialized field, set as the inspector would.
	static void Set(object target, string field, object value)
	{
		// Only a non-public field declared on the target's own class is found. Any other name
		// makes GetField return null, and the SetValue call then throws a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
