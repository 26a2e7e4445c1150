// Stand-in for the Unity engine's runtime services (Time, Input, Application, Debug, PlayerPrefs,
// JsonUtility, WWW), its components without rendering (audio, animator, renderers, colliders) and
// the Android device (AndroidJavaClass/AndroidJavaObject). Only what the game's scripts and the
// player call; log lines go to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double time;
		public static float deltaTime { get; internal set; }
		// The stand-in's clock is game time.
		public static float realtimeSinceStartup => (float)time;
	}

	public enum KeyCode { UpArrow, DownArrow, Escape }

	// A key's Down and Up are true in the one frame after the event.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		internal static void Press(KeyCode key, bool pressed)
		{
			(pressed ? nextDown : nextUp).Add(key);
			if (pressed)
				held.Add(key);
			else
				held.Remove(key);
		}
		internal static void NextFrame()
		{
			(down, nextDown) = (nextDown, down);
			(up, nextUp) = (nextUp, up);
			nextDown.Clear();
			nextUp.Clear();
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		// PERSISTENT_DATA_PATH names the folder; by default one under the user's home.
		public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".player-data");
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isShowingSplashScreen => false;
		// The build's bundle identifier, set by the player.
		public static string identifier { get; set; }

		public static void OpenURL(string url) => Debug.Log("open " + url);
		public static void Quit()
		{
			Debug.Log("quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DebugBreak() { }
	}

	// Kept in PlayerPrefs.json under persistentDataPath: read at first use, written on Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, string> Data => data ??= File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
			: new Dictionary<string, string>();

		public static string GetString(string key) => Data.TryGetValue(key, out var value) ? value : "";
		public static void SetString(string key, string value) => Data[key] = value;
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
		internal static void Reload() => data = null;
	}

	// Over public fields, handed on to System.Text.Json; bad JSON throws.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
	}

	// Fetches when made: http through HttpClient (which takes the http_proxy setting), file:// from
	// disk. A failed fetch leaves text empty and sets error.
	public class WWW
	{
		readonly byte[] bytes = new byte[0];
		public string error { get; }

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
				else
					using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
						bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(bytes);
	}

	public class Texture2D : Object
	{
		readonly byte[] png;
		internal Texture2D(byte[] png) { this.png = png; }
		// From the PNG header.
		public int width => Header(16);
		public int height => Header(20);
		int Header(int at) => png.Length < 24 ? 0 : png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
		public byte[] EncodeToPNG() => png;
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public void Play() => Debug.Log("play " + clip.name);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : new Vector2(0, 0);
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	// The Android device: the current activity answers its package name, the bundle identifier.
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args) => methodName == "getPackageName"
			? (T)(object)Application.identifier : throw new NotSupportedException(methodName);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}
}
