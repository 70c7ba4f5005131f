/*
 * Loads and shows two Google Mobile Ads interstitials, a plain one and a video one built with
 * targeting fields. The plain ad reloads itself whenever it closes or fails to load, so a new one
 * is requested after each show or failure.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RequestInterstitial : MonoBehaviour {

	public string adUnitId;
	public string adUnitIdVideo;
	private InterstitialAd interstitial;
	private AdRequest request;
	private InterstitialAd interstitialVideo;
	private AdRequest requestVideo;

	public Gender gender;
	private System.DateTime dateTime;
	public int year;
	public int month;
	public int day;
	public bool tagForChildDirected;
	public string exclude;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (this);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadInterstitial () {
		// The previous ad is destroyed before being replaced; handlers attach to each new
		// instance.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (adUnitId);

		dateTime = new System.DateTime (year, month, day);

		request = new AdRequest.Builder ().Build ();

		interstitial.LoadAd (request);

		interstitial.AdClosed += HandleAdClosed;
		interstitial.AdFailedToLoad += HandleAdFailedToLoad;
	}

	void HandleAdClosed (object sender, System.EventArgs e) {
		LoadInterstitial ();
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		LoadInterstitial ();
	}

	public void ShowInterstitial () {
		// Does nothing when no ad has finished loading yet.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}

	public void LoadVideo() {
		interstitialVideo = new InterstitialAd (adUnitIdVideo);

		dateTime = new System.DateTime (year, month, day);

		// Only the video request carries gender, birthday, child-directed tag and the excl_cat
		// extra taken from the inspector fields.
		requestVideo = new AdRequest.Builder ()
			.SetGender (gender)
			.SetBirthday (dateTime)
			.TagForChildDirectedTreatment (tagForChildDirected)
			.AddExtra ("excl_cat", exclude)
			.Build ();

		interstitialVideo.LoadAd (requestVideo);
	}

	public void ShowInterstitialVideo() {
		if (interstitialVideo.IsLoaded ()) {
			interstitialVideo.Show ();
		}
	}

}
