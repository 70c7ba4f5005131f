using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads the title screen, then runs the commands typed on
/// standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program {

	public static void Main () {
		Scenes.Register ();
		Engine.LoadScene ("TitleScreen");
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Commands.Run (line);
		}
	}
}
