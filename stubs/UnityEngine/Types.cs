// Stand-in for the Unity engine's value types, settings and plain components, not a rebuild of them:
// only the members the game's scripts call. The host sets Screen, Input and Application.systemLanguage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 position { get { return new Vector2(x, y); } }
		public Vector2 size { get { return new Vector2(width, height); } }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at 0.02 unless the host changes it, whereas Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		private static Rect? area;
		public static Rect safeArea { get { return area ?? new Rect(0, 0, width, height); } set { area = value; } }
	}

	public enum SystemLanguage { English, Japanese, Chinese, ChineseSimplified, ChineseTraditional }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>The StreamingAssets folder beside the running program.</summary>
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>
		/// Only logs the URL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in the JSON file that UNITY_PLAYERPREFS names, else in memory.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;
		private static string File { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"); } }
		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File != null && System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
				return prefs;
			}
		}
		private static void Set(string key, string value)
		{
			Prefs[key] = value;
			// Writes the whole file on every set, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			if (File != null) System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
		}
		internal static void Reset() { prefs = null; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>The host sets the touches and mouse button 0 for each frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool mouseDown, mouseHeld, mouseUp;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class StateMachineBehaviour : Object { }
	public class Camera : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; }
	public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1, 1); }

	public class Texture2D : Object
	{
		internal byte[] png;
		public byte[] EncodeToPNG() { return png; }
	}

	/// <summary>
	/// Only stores parameter values; no state machine or animation runs, unlike Unity's Animator.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out var v) && (bool)v; }
		public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? (float)v : 0; }
	}

	/// <summary>Prints what starts and stops playing in place of sound.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log("play " + clip?.name + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Debug.Log("stop " + clip?.name); isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("play " + clip?.name); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		// The host hands button taps to their handlers itself, so no touch is over a button.
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}
	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { }
	public class Toggle : Behaviour { public bool isOn; }
}
