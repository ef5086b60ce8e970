// The host's part for the main-menu scene: Unity would load the scene; this builds its objects and
// types into its console as a keyboard and Unity's input field would.
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu
{
	const float FrameTime = 1f / 60;
	readonly InputField field;
	readonly Text console;

	public MainMenu (string waythings)
	{
		field = new GameObject ("InputField").AddComponent<InputField> ();
		console = new GameObject ("Consos").AddComponent<Text> ();
		var menu = new GameObject ("Console").AddComponent<ConsosScript> ();
		menu.InpF = field;
		menu.Consos = console;
		menu.waythings = waythings;
		Host.Frame (FrameTime);
	}

	/// <summary>
	/// Presses each character's key as it goes into the field, presses Return, runs a little over a
	/// second of frames, or fewer when a scene loads or the game quits, and gives the console's text.
	/// </summary>
	public string Type (string line)
	{
		foreach (char c in line) {
			field.text += c;
			Key ((KeyCode)char.ToLowerInvariant (c));
		}
		Key (KeyCode.Return);
		for (float t = 0; t < 1.1f && Host.LoadedScene < 0 && !Host.QuitAsked; t += FrameTime)
			Host.Frame (FrameTime);
		return console.text;
	}

	/// <summary>Presses a key for one frame; a character with no key of its own presses none.</summary>
	static void Key (KeyCode key)
	{
		if (Enum.IsDefined (key))
			Host.Press (key);
		Host.Frame (FrameTime);
		Host.Release (key);
	}
}
