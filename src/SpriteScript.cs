/*
 * Shows or hides the SpriteRenderer without deactivating the object.
 */
using UnityEngine;

public class SpriteScript : MonoBehaviour {

	public void Show () {
		GetComponent<SpriteRenderer> ().enabled = true;
	}

	public void Hide () {
		GetComponent<SpriteRenderer> ().enabled = false;
	}
}
