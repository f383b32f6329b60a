using System;
using System.IO;
using UnityEngine;

// Builds the scene, then plays the typed lines until the input ends or the game quits.
PlayerPrefs.path = Path.Combine (AppContext.BaseDirectory, "prefs.txt");
bool quit = false;
Application.quitting += () => quit = true;
Scene.Build ();
string line;
while (!quit && (line = Console.ReadLine ()) != null) {
	Host.Run (line);
}
