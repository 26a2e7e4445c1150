using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the player as a user would and reads what it shows; commands go through Program.Run.
static class Game
{
	static StringWriter output = new StringWriter();
	public static string Log => output.ToString();
	public static string DataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");

	// No test reaches a proxy of the machine's; the CDN tests point it at their own server.
	[ModuleInitializer]
	internal static void DirectConnections() => HttpClient.DefaultProxy = new WebProxy();

	// A new user gets a fresh data folder; otherwise the player restarts on the saved progress.
	public static void Start(bool newUser = true)
	{
		if (newUser)
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "player-tests", Guid.NewGuid().ToString("N")));
		Engine.Reset();
		typeof(UserGameData).GetField("_userGameData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Console.SetOut(output = new StringWriter());
		Program.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Run(command);
	}

	public static void ClearLog() => output.GetStringBuilder().Clear();
	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static string Text(string name) => Find(name)?.GetComponent<Text>().text;
	public static string[] Buttons => Engine.Active.Where(o => o.GetComponent<Button>() != null).Select(o => o.name).ToArray();
	public static UserGameData Save => UserGameData._UserGameData;

	// A run past GO; with clearRoad, nothing more is sent onto the road.
	public static GameObject Play(bool clearRoad = true)
	{
		Start();
		Do("click Play", "wait 3.1");
		if (clearRoad)
			Get<DispatchSystem>("DispatchSystem").CancelInvoke();
		return Find("Player");
	}
}
