/*
 * Types a message into this object's TextMesh one character at a time, with a blinking underscore
 * cursor. SetMessage resets the typing state and starts it, Update drives two separate timers
 * (cursor blink and character typing), and StopMessage halts it and clears the text.
 */
using UnityEngine;

public class MessageScript : MonoBehaviour {
	private TextMesh myText;
	private string lineChar = "_";

	public GameObject keySound;
	public GameObject alertSound;

	private string message;
	private bool animate;
	private float lineTimer;
	private float charTimer;
	public float lineTimerMax = 0.8f;
	public float charTimerMax = 0.5f;
	private int currentStrPos;
	private string currentMessage = string.Empty;
	private string messageWithLine = string.Empty;

	// Use this for initialization
	private void Start () {
		myText = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	private void Update () {
		if (animate) {
			if (lineTimer + Time.deltaTime < lineTimerMax) {
				lineTimer += Time.deltaTime;
				// With the default 0.8s period, the cursor shows for about the first 0.4s after
				// each reset and is hidden for the rest.
				if (lineTimer > lineTimerMax / 2.0f) {
					myText.text = currentMessage;
				}
			} else {
				lineTimer = 0.0f;
				myText.text = messageWithLine;
			}

			if (charTimer + Time.deltaTime < charTimerMax) {
				charTimer += Time.deltaTime;
			} else {
				charTimer = 0.0f;
				// One character per charTimerMax. An empty message types nothing and never plays
				// the alert, which sounds only when the last character lands.
				if (currentStrPos < message.Length) {
					currentMessage = currentMessage + message[currentStrPos];
					currentStrPos += 1;
					messageWithLine = currentMessage + lineChar;
					keySound.GetComponent<SoundPlayer>().PlaySound();
					if (currentStrPos == message.Length) {
						alertSound.GetComponent<SoundPlayer>().PlaySound();
					}
				}
			}
		}
	}
	
	private void Anim () {
	
	}
	
	public void SetMessage (string s) {
		message = s;
		animate = true;
		currentStrPos = 0;
		currentMessage = string.Empty;
		messageWithLine = currentMessage + lineChar;
	}

	public void StopMessage () {
		animate = false;
		message = string.Empty;
		myText.text = string.Empty;
		currentMessage = string.Empty;
		currentStrPos = 0;
	}

}
