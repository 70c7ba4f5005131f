/*
 * Keeps a sound toggle's sprite in step with the shared "SoundOn" preference, where 1 means on and
 * any other value off. Start loads the saved value, or saves the default of 1 if none exists, and
 * ChangeState flips it.
 */
using UnityEngine;

public class SoundButtonState : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOff;
	public int state = 1;


	// Use this for initialization
	void Start () {
		CheckState ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Flips between 1 and 0 and saves the result at once, so every SoundPlayer sees the new value
	/// on its next call.
	/// </summary>
	public void ChangeState()
	{
		if (state == 1) {
			state = 0;
			PlayerPrefs.SetInt ("SoundOn", state);
			GetComponent<SpriteRenderer> ().sprite = soundOff;
		} else {
			state = 1;
			PlayerPrefs.SetInt ("SoundOn", state);
			GetComponent<SpriteRenderer> ().sprite = soundOn;
		}
	}

	public void CheckState()
	{
		if (PlayerPrefs.HasKey ("SoundOn")) {
			state = PlayerPrefs.GetInt ("SoundOn");
		} else {
			PlayerPrefs.SetInt ("SoundOn",state);
		}
		if (state == 1) {
			GetComponent<SpriteRenderer> ().sprite = soundOn;
		} else {
			GetComponent<SpriteRenderer> ().sprite = soundOff;
		}
	
	}
}
