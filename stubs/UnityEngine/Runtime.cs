// Stand-in for the Unity engine: time, input, screen, settings, scene loading and the log. The
// host feeds input and steps frames through EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Time, input and screen values change only when the host sets them between frames, and the
	/// log and OpenURL just print.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>Resumes a coroutine after that many seconds of scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads at the end of the frame (at once outside a frame); the old scene's objects are destroyed.</summary>
		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(EngineHost.SceneIndex(name), name);
		}

		public static void LoadLevel(int index)
		{
			EngineHost.LoadLevel(index, index.ToString());
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			EngineHost.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape, W, S }

	public static class Input
	{
		internal static readonly List<Touch> fed = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return fed.ToArray(); } }
		public static int touchCount { get { return fed.Count; } }

		public static Touch GetTouch(int index) { return fed[index]; }
		/// <summary>
		/// Only button 0 is ever fed, so buttons 1 and 2 always give false here, though Unity
		/// reports them.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}
}
