using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part for a player at a terminal: loads the Start scene, then runs typed commands, one a line,
/// each for at least one frame, and prints what the screen shows after it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Commands and numbers are read and printed the same way whatever the machine's language.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.LoadScene("Start");
		Console.WriteLine(Status());
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// Runs one command: click, down or up NAME; escape; tilt X; touch X Y; lift; run N.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		int frames = 1;
		switch (verb)
		{
			case "click":
			case "down":
			case "up":
				GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
				if (target == null)
					return "no such object shown: " + string.Join(" ", words.Skip(1));
				target.SendMessage(verb == "click" ? "OnPointerClick" : verb == "down" ? "OnPointerDown" : "OnPointerUp", new BaseEventData());
				break;
			case "escape":
				Input.PressKey(KeyCode.Escape);
				break;
			case "tilt" when words.Length > 1 && float.TryParse(words[1], out float x):
				Input.acceleration = new Vector3(x, 0, 0);
				break;
			case "touch" when words.Length > 2 && float.TryParse(words[1], out float tx) && float.TryParse(words[2], out float ty):
				TouchPhase phase = Input.touchCount == 0 ? TouchPhase.Began : TouchPhase.Moved;
				Input.touches.Clear();
				Input.touches.Add(new Touch { position = new Vector2(tx, ty), phase = phase });
				Engine.Frame();
				Input.touches[0] = new Touch { position = new Vector2(tx, ty), phase = TouchPhase.Stationary };
				return Status();
			case "lift" when Input.touchCount > 0:
				Input.touches[0] = new Touch { position = Input.touches[0].position, phase = TouchPhase.Ended };
				Engine.Frame();
				Input.touches.Clear();
				return Status();
			case "run" when words.Length > 1 && int.TryParse(words[1], out frames) && frames > 0:
				break;
			default:
				return "unknown command: " + command;
		}
		bool loaded = false;
		for (int i = 0; i < frames; i++)
			loaded = Engine.Frame();
		// A scene is shown once it has run its first frame, as on a screen.
		if (loaded)
			Engine.Frame();
		return Status();
	}

	// The scene, the texts, pictures and buttons shown, and in Game the player, the traffic, the
	// cockpit and the sounds.
	static string Status()
	{
		var shown = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
		foreach (Text text in Engine.FindAll<Text>())
			shown.Add(text.name + " \"" + text.text + "\"");
		foreach (Image image in Engine.FindAll<Image>())
			shown.Add(image.name + " <" + image.sprite.name + ">");
		shown.Add("buttons: " + string.Join(" ", Engine.FindAll<Button>().Select(b => b.interactable ? b.name : "(" + b.name + ")")
			.Concat(Engine.FindAll<EventTrigger>().Where(t => t.GetComponent<Image>() == null).Select(t => t.name))));
		if (SceneManager.GetActiveScene().name == "Game")
		{
			Transform player = Environment.Instance.player;
			shown.Add($"| player at {player.position} moving {player.GetComponent<Rigidbody>().velocity}");
			shown.Add("| traffic " + Engine.FindAll<Car>().Count());
			if (GameUI.Instance.wheel.gameObject.activeSelf)
				shown.Add($"| wheel {GameUI.Instance.wheel.localRotation.eulerAngles.z:0}");
			Cabin cabin = GameUI.Instance.cabin;
			if (cabin.gameObject.activeSelf)
				shown.Add($"| {cabin.name}: rpm {cabin.rpmIndicator.rotation.eulerAngles.z:0} speed {cabin.speedIndicator.rotation.eulerAngles.z:0} wheel {cabin.wheel.localRotation.eulerAngles.z:0}");
			if (GameUI.Instance.gameEndMenu.activeSelf)
				shown.Add("| END MENU");
		}
		shown.Add("| sounds: " + string.Join(", ", AudioSource.Played.Concat(
			Engine.FindAll<AudioSource>().Where(s => s.loop && s.isPlaying && s.volume > 0).Select(s => $"{s.clip.name} looping (volume {s.volume:0.00}, pitch {s.pitch:0.00})"))));
		AudioSource.Played.Clear();
		return string.Join(" ", shown);
	}
}
