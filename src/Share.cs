/*
 * ShareGame opens shareUrl with the coin message escaped and appended as the text value.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	public string shareUrl = "http://www.gamestudio.example/share.php?text=";

	public void ShareGame (int coins) {
		Application.OpenURL (shareUrl + System.Uri.EscapeDataString ("I collected " + coins.ToString () + " coins. Can you beat that?"));
	}
}
