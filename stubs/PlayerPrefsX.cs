// Stand-in for PlayerPrefsX: an int array kept in PlayerPrefs as comma-separated text; a key never
// set gives an empty array.
using System;
using UnityEngine;

public static class PlayerPrefsX {
	public static int[] GetIntArray (string key) {
		string text = PlayerPrefs.GetString (key);
		return text.Length == 0 ? new int[0] : Array.ConvertAll (text.Split (','), int.Parse);
	}

	public static void SetIntArray (string key, int[] values) {
		PlayerPrefs.SetString (key, string.Join (",", values));
	}
}
