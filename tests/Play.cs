using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays typed lines through the scene as the start builds it, and returns what they print.
/// </summary>
public class Play
{
	protected static string prefs;

	protected static string Start (params string[] lines)
	{
		prefs = Path.GetTempFileName ();
		// A new player: nothing saved, no stars from an earlier test.
		Array.Clear (GameStats.levelStars);
		return Restart (lines);
	}

	// The scene built anew on the same saved stats, as when the example starts again.
	protected static string Restart (params string[] lines)
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		PlayerPrefs.path = prefs;
		Scene.Build ();
		return output + Run (lines);
	}

	protected static string Run (params string[] lines)
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (string line in lines) {
			Host.Run (line);
		}
		return output.ToString ();
	}

	protected static string Menus (string output)
	{
		string[] lines = output.TrimEnd ().Split ('\n');
		return Array.FindLast (lines, line => line.StartsWith ("menus: ")).Substring (7);
	}
}
