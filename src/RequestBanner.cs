/*
 * Creates, loads, shows, hides and destroys a Google Mobile Ads banner; each request method
 * replaces bannerView, so show, hide and destroy act on the latest banner.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RequestBanner : MonoBehaviour {

	public string adUnitId;
	private BannerView bannerView;
	private AdRequest request;

	public Gender gender;
	public System.DateTime dateTime;
	public int year;
	public int month;
	public int day;
	public bool tagForChildDirected;
	public string exclude;
	public bool bannerRequested = false;
	public bool preloaderBannerLoaded = false;
	public bool gameWasLoaded = false;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void RequestPreloaderBanner (AdPosition adPos) {
		bannerView = new BannerView (adUnitId, AdSize.MediumRectangle, adPos);

		// year, month and day must form a valid date or this constructor throws, stopping the
		// request before the ad loads.
		dateTime = new System.DateTime (year, month, day);

		request = new AdRequest.Builder ().Build ();

		bannerView.LoadAd (request);

		// The handler is attached after LoadAd and removes itself on the first load, so
		// preloaderBannerLoaded turns true once per preloader request.
		bannerView.AdLoaded += HandleAdLoaded;
	}

	void HandleAdLoaded (object sender, System.EventArgs e) {
		bannerView.AdLoaded -= HandleAdLoaded;
		preloaderBannerLoaded = true;
	}

	public void RequestNewBanner (AdPosition adPos) {
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, adPos);

		dateTime = new System.DateTime (year, month, day);

		request = new AdRequest.Builder ().Build ();

		bannerView.LoadAd (request);
	}

	public void ShowBanner () {
		bannerView.Show ();
	}

	public void HideBanner() {
		bannerView.Hide ();
	}

	public void DestroyBanner() {
		bannerView.Destroy ();
	}

}
