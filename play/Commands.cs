using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's commands: tap NAME, drag X1 Y1 X2 Y2 FRAMES, back, wait FRAMES, show.
/// </summary>
public static class Commands {

	public static void Run (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		switch (w [0]) {
		case "tap":
			Tap (w [1]);
			break;
		case "drag":
			Drag (new Vector2 (Number (w [1]), Number (w [2])), new Vector2 (Number (w [3]), Number (w [4])), (int)Number (w [5]));
			break;
		case "back":
			Engine.Frame (back: true);
			break;
		case "wait":
			for (int i = 0; i < (int)Number (w [1]) && !Engine.quit; i++) {
				Engine.Frame ();
			}
			break;
		case "show":
			Show ();
			break;
		default:
			Engine.Print ("unknown command: " + line);
			break;
		}
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	// One frame of a touch at a point on screen.
	public static void Touch (Vector2 position, TouchPhase phase) {
		Engine.Frame (new[] { new Touch { position = position, phase = phase } });
	}

	// A touch on the object's point on screen, lifted a frame later.
	static void Tap (string name) {
		GameObject go = GameObject.Find (name);
		Vector3 p = go == null ? new Vector3 (-1, -1) : Camera.main.WorldToScreenPoint (go.transform.position);
		if (!OnScreen (p)) {
			Engine.Print ("not on screen: " + name);
			return;
		}
		Touch (p, TouchPhase.Began);
		Touch (p, TouchPhase.Ended);
		Engine.Frame ();
	}

	static void Drag (Vector2 from, Vector2 to, int frames) {
		Touch (from, TouchPhase.Began);
		for (int i = 1; i <= frames; i++) {
			Touch (Vector3.Lerp (from, to, i / (float)frames), TouchPhase.Moved);
		}
		Touch (to, TouchPhase.Ended);
		Engine.Frame ();
	}

	static bool OnScreen (Vector3 p) {
		return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	// The scene's name and every text on screen.
	static void Show () {
		Engine.Print ("showing: " + Application.loadedLevelName);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType (typeof(TextMesh)) as TextMesh[]) {
			Vector3 p = Camera.main.WorldToScreenPoint (t.transform.position);
			if (t.text.Length > 0 && OnScreen (p)) {
				Engine.Print ("  " + t.gameObject.name + ": " + t.text);
			}
		}
	}
}
