// A stand-in for the Unity engine: time, input, screen, application, saved settings, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static Vector3 acceleration;

		/// <summary>
		/// The host presses a key; GetKeyDown tells it until the next frame ends.
		/// </summary>
		public static void Press (KeyCode key)
		{
			pressed.Add (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed.Contains (key);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; private set; }
		public static bool isQuitting { get; private set; }

		/// <summary>
		/// Set by the host: builds scene n, since the scenes are not written.
		/// </summary>
		public static Action<int> levelLoader;

		public static void LoadLevel (int index)
		{
			GameObject.scene.Clear ();
			MonoBehaviour.ClearInvokes ();
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			if (levelLoader != null)
				levelLoader (index);
		}

		public static void Quit ()
		{
			isQuitting = true;
		}
	}

	/// <summary>
	/// Keeps its values in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			return (T)Load (path, typeof(T));
		}

		/// <summary>
		/// Finds the file under the build's Resources folder by its path without extension; null when there is none.
		/// </summary>
		public static Object Load (string path, Type systemTypeInstance)
		{
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			if (!Directory.Exists (folder) || Directory.GetFiles (folder, Path.GetFileName (path) + ".*").Length == 0)
				return null;
			Object asset = (Object)Activator.CreateInstance (systemTypeInstance);
			asset.name = Path.GetFileName (path);
			return asset;
		}
	}

	public static class Debug
	{
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
		}

		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
