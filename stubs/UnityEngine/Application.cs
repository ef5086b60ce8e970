// Stand-in for the Unity engine: the frame time, saved preferences, cursor, quitting and scene loading,
// each kept for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>Preferences kept for the run; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out var value) && value is int number ? number : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key)
		{
			return values.TryGetValue (key, out var value) && value is float number ? number : 0;
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Application
	{
		public static void Quit ()
		{
			Host.QuitAsked = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex)
		{
			Host.LoadedScene = sceneBuildIndex;
		}
	}
}
