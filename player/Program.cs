// The start: does the engine's part for the console. It registers the scenes, loads Loading, then
// reads commands one a line and prints the screen after each; game time stands still between them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const float Frame = 1f / 60;

	public static int Main()
	{
		Start();
		PrintScreen();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line.Trim());
			if (!Engine.quit)
				PrintScreen();
		}
		return 0;
	}

	// Registers the scenes and loads Loading, whose LoadingController loads the game scene.
	public static void Start()
	{
		Application.identifier = Environment.GetEnvironmentVariable("BUNDLE_IDENTIFIER") ?? "com.example.loopdrive";
		Scenes.Register();
		SceneManager.LoadSceneAsync("Loading");
		Wait(3 * Frame);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.quit; i++)
			Engine.Step(Frame);
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		var arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
				Wait(seconds);
				return;
			case "click":
			case "down":
			case "up":
				var target = GameObject.Find(arg);
				if (target == null)
				{
					Console.WriteLine($"no active object named {arg}");
					return;
				}
				foreach (var kind in words[0] == "click" ? new[] { "down", "up", "click" } : new[] { words[0] })
					Engine.Pointer(target, kind);
				break;
			case "keydown":
			case "keyup":
				if (!Enum.TryParse<KeyCode>(arg, out var key))
				{
					Console.WriteLine($"unknown key {arg}");
					return;
				}
				Engine.Key(key, words[0] == "keydown");
				break;
			case "focus" when arg == "on" || arg == "off":
				Engine.Focus(arg == "on");
				break;
			case "look":
				foreach (var go in Engine.Active.Where(o => o.GetComponent<Collider>() != null))
					Console.WriteLine($"{go.name} {go.transform.position}");
				return;
			default:
				Console.WriteLine($"unknown command: {line}");
				return;
		}
		Engine.Step(Frame);
	}

	// The names of the active buttons, then each visible text as "name: text".
	static void PrintScreen()
	{
		var active = Engine.Active;
		Console.WriteLine("[" + string.Join(" ", active.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)) + "]");
		foreach (var text in active.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.text != ""))
			Console.WriteLine($"{text.name}: {text.text}");
	}
}
