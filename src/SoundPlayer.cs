/*
 * Plays an attached AudioSource only while the "SoundOn" preference is 1, and can destroy its own
 * object a set time after the first PlaySound call.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	private AudioSource myAudio;
	public bool canReplay;
	public bool canDestroy;
	private float destroyTimer;
	private bool played;
	public float destroyTimerMax = 3.0f;
	private int soundOn = 1;

	private void Awake() {
		myAudio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (canDestroy && played) {
			// The timer runs only after PlaySound has been called; with the 3.0 default at 60 fps,
			// destruction comes after roughly 180 frames.
			if (destroyTimer + Time.deltaTime < destroyTimerMax) {
				destroyTimer += Time.deltaTime;
			} else {
				Destroy(gameObject);
			}
		}
	}

	private void CheckSoundState()
	{
		if (PlayerPrefs.HasKey ("SoundOn")) {
			soundOn = PlayerPrefs.GetInt("SoundOn");
		} else {
			PlayerPrefs.SetInt ("SoundOn", soundOn);
		}
	}

	public void PlaySound()
	{
		// Rereads the preference on each call, so a toggle made elsewhere takes effect at once.
		CheckSoundState ();

		if (soundOn == 1) {
			if (!canReplay) {
				if (!myAudio.isPlaying) {
					myAudio.Play ();
				}
			} else {
				myAudio.Play();
			}
		}
		played = true;
	}
}
