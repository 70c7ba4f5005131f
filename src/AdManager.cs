/*
 * Routes banner and interstitial calls to sibling RequestBanner and RequestInterstitial components
 * on a GameObject kept across scene loads.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	private void Awake() {
		DontDestroyOnLoad (this.gameObject);
	}

	public void ShowBanner() {
		// Only the first call creates and loads a bottom banner; later calls reuse it.
		if (!GetComponent<RequestBanner> ().bannerRequested) {
			GetComponent<RequestBanner> ().RequestNewBanner (GoogleMobileAds.Api.AdPosition.Bottom);
			GetComponent<RequestBanner> ().bannerRequested = true;
		}
		GetComponent<RequestBanner> ().ShowBanner ();
	}

	public void HideBanner() {
		GetComponent<RequestBanner> ().HideBanner ();
	}

	public void LoadInterstitial() {
		GetComponent<RequestInterstitial> ().LoadInterstitial ();
	}

	public void ShowInterstitial() {
		GetComponent<RequestInterstitial> ().ShowInterstitial ();
	}

}
