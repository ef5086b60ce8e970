// Starts the main menu in a terminal: each line typed is a command for the game's console.
using System;
using System.IO;
using UnityEngine;

var menu = new MainMenu (args.Length > 0 ? args [0] : Path.Combine (Path.GetTempPath (), "waythings"));
Console.WriteLine ("Type a command (help, settings, start, exit, ...).");
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine (menu.Type (line));
	Console.WriteLine ("----");
	if (Host.QuitAsked) {
		Console.WriteLine ("The game has quit.");
		break;
	}
	if (Host.LoadedScene >= 0) {
		Console.WriteLine ("Scene " + Host.LoadedScene + " is loaded.");
		break;
	}
}
