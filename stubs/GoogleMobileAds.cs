// Stand-in for the banner and interstitial ad service (GoogleMobileAds.Api): no ads are fetched; an
// ad loads on a later frame, as the service's events arrive, and showing or hiding one is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }

	public enum Gender { Unknown, Male, Female }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
		public static readonly AdSize MediumRectangle = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public Builder SetGender (Gender gender) {
				return this;
			}

			public Builder SetBirthday (DateTime birthday) {
				return this;
			}

			public Builder TagForChildDirectedTreatment (bool tag) {
				return this;
			}

			public Builder AddExtra (string key, string value) {
				return this;
			}

			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class BannerView {
		public event EventHandler<EventArgs> AdLoaded;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
		}

		public void LoadAd (AdRequest request) {
			Engine.Later (() => AdLoaded?.Invoke (this, EventArgs.Empty));
		}

		public void Show () {
			Engine.Print ("ad: banner shown");
		}

		public void Hide () {
			Engine.Print ("ad: banner hidden");
		}

		public void Destroy () {
			Engine.Print ("ad: banner destroyed");
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		// A request without an ad unit fails, as the service's would.
		public void LoadAd (AdRequest request) {
			Engine.Later (() => {
				loaded = !string.IsNullOrEmpty (adUnitId);
				Engine.Print (loaded ? "ad: interstitial loaded" : "ad: interstitial failed to load");
				if (!loaded)
					AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "no ad unit" });
			});
		}

		public bool IsLoaded () {
			return loaded;
		}

		// A destroyed ad raises no more events.
		public void Destroy () {
			AdClosed = null;
			AdFailedToLoad = null;
		}

		// The player closes a shown ad on a later frame.
		public void Show () {
			loaded = false;
			Engine.Print ("ad: interstitial shown");
			Engine.Later (() => AdClosed?.Invoke (this, EventArgs.Empty));
		}
	}
}
