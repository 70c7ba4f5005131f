using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads a scene that play/ builds and plays it with the start's own commands.
/// </summary>
public static class Player {
	static bool registered;

	public static void Start (string scene, int coins = 0) {
		Reset (coins);
		Load (scene);
	}

	// A new run, with what a player would have saved.
	public static void Reset (int coins = 0) {
		if (!registered) {
			Scenes.Register ();
			registered = true;
		}
		Engine.Reset ();
		PlayerPrefs.SetInt ("LinkedID", 1);
		PlayerPrefs.SetInt ("TotalMoney", coins);
	}

	public static void Load (string scene) {
		Engine.LoadScene (scene);
		Engine.Frame ();
	}

	public static void Do (params string[] commands) {
		foreach (string c in commands)
			Commands.Run (c);
	}

	public static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	public static string Text (string name) {
		return Find (name).GetComponent<TextMesh> ().text;
	}

	public static bool Printed (string line) {
		return Engine.printed.Contains (line);
	}

	public static int Count (string line) {
		return Engine.printed.Count (l => l == line);
	}
}

public static class Touching {
	// One frame of a touch on the named object.
	public static void Touch (string name, TouchPhase phase) {
		Commands.Touch (Camera.main.WorldToScreenPoint (GameObject.Find (name).transform.position), phase);
	}
}
