/*
 * Exercises the title scene: banner and interstitial ads, the coin rewards, the exit and
 * free-coins panels, the back key, the sound toggle and a device report over HTTP. Most checks
 * read lines the engine printed, such as "ad:", "sound:" and "url:" entries. The report test runs
 * a one-shot HTTP server on a loopback TcpListener and routes HttpClient through it as a proxy.
 * Static settings that a test changes (the ad prefab's unit id, the default proxy) are put back in
 * finally blocks, since later tests share them.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TitleScreenTests {
	[Fact]
	public void StartShowsTheBannerLoadsOneInterstitialAndLaterScenesReuseTheSharedObjects () {
		Player.Reset (320);
		// Rated is set before the scene loads, so the scene never creates RateButton.
		PlayerPrefs.SetInt ("Rated", 1);
		Player.Load ("TitleScreen");
		Player.Do ("wait 2");
		Assert.True (Player.Printed ("ad: banner shown"));
		Assert.Equal ("320", Player.Text ("Coins"));
		Assert.Null (Player.Find ("RateButton"));
		GameObject ads = Player.Find ("AdManager");
		Player.Do ("tap PlayButton");
		GameObject loadScreen = Player.Find ("LoadScreen");
		// Going to Upgrades and back keeps the same AdManager object and an inactive LoadScreen;
		// over both title loads only one interstitial is loaded.
		Player.Do ("wait 30", "back", "wait 2");
		Assert.Equal ("TitleScreen", Application.loadedLevelName);
		Assert.Same (ads, Player.Find ("AdManager"));
		Assert.True (loadScreen != null && !loadScreen.activeSelf);
		Assert.Equal (1, Player.Count ("ad: interstitial loaded"));
	}

	[Fact]
	public void AFailedInterstitialLoadIsRequestedAgain () {
		Player.Start ("TitleScreen");
		// This edits the prefab from Resources, so instances made afterwards get the empty unit id
		// and fail to load; two or more failures show the load is requested again.
		var template = ((GameObject)Resources.Load ("Prefabs/AdManager")).GetComponent<RequestInterstitial> ();
		template.adUnitId = "";
		try {
			Player.Start ("TitleScreen");
			Player.Do ("wait 3");
			Assert.True (Player.Count ("ad: interstitial failed to load") >= 2);
		} finally {
			template.adUnitId = "interstitial-unit";
		}
	}

	[Fact]
	public async Task TheDeviceIsReportedUntilASuccess () {
		// Port 0 lets the OS choose a free port, which is read back from LocalEndpoint. The task
		// accepts one connection, keeps whatever a single Read returns as the request text, and
		// answers 200 with body "ok".
		var listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		Task<string> request = Task.Run (() => {
			using (TcpClient client = listener.AcceptTcpClient ()) {
				NetworkStream stream = client.GetStream ();
				var buffer = new byte[4096];
				string line = Encoding.ASCII.GetString (buffer, 0, stream.Read (buffer, 0, buffer.Length));
				byte[] answer = Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				stream.Write (answer, 0, answer.Length);
				return line;
			}
		});
		IWebProxy proxy = HttpClient.DefaultProxy;
		try {
			// Through a proxy, the request line carries the full URL, so the query string shows up
			// in the captured text whatever host the game calls.
			HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Player.Start ("TitleScreen");
			// Start leaves LinkedID at 1, so it is cleared and the scene reloaded to make it
			// report. The loop runs up to 500 frames with 10 ms sleeps and stops once LinkedID
			// turns 1.
			PlayerPrefs.SetInt ("LinkedID", 0);
			Engine.LoadScene ("TitleScreen");
			for (int i = 0; i < 500 && PlayerPrefs.GetInt ("LinkedID") == 0; i++) {
				Engine.Frame ();
				System.Threading.Thread.Sleep (10);
			}
			Assert.Equal (1, PlayerPrefs.GetInt ("LinkedID"));
			// The trailing space matches the gap before the protocol in "GET url HTTP/1.1", so
			// deviceid has to be the last parameter.
			Assert.Contains ("game=AlienWar&deviceid=" + SystemInfo.deviceUniqueIdentifier + " ", await request);
			Engine.LoadScene ("TitleScreen");
			Engine.Frame ();
			Assert.Equal (1, PlayerPrefs.GetInt ("LinkedID"));

			// With the listener stopped, the report cannot connect, and after 100 frames LinkedID
			// is still 0.
			listener.Stop ();
			Player.Start ("TitleScreen");
			PlayerPrefs.SetInt ("LinkedID", 0);
			Engine.LoadScene ("TitleScreen");
			for (int i = 0; i < 100; i++) {
				Engine.Frame ();
				System.Threading.Thread.Sleep (5);
			}
			Assert.Equal (0, PlayerPrefs.GetInt ("LinkedID"));
		} finally {
			HttpClient.DefaultProxy = proxy;
			listener.Stop ();
		}
	}

	[Fact]
	public void PlayShowsPressedThenTheLoadScreenAndLoadsUpgradesHalfASecondLater () {
		Player.Start ("TitleScreen");
		// Each Touch is one frame at the button's screen position: Began swaps in the pressed
		// sprite, and Ended shows LoadScreen.
		Touching.Touch ("PlayButton", TouchPhase.Began);
		Assert.Equal ("PlayButton pressed", Player.Find ("PlayButton").GetComponent<SpriteRenderer> ().sprite.name);
		Touching.Touch ("PlayButton", TouchPhase.Ended);
		Assert.True (Player.Find ("LoadScreen").activeSelf);
		// After 25 waits the scene is still the title, and after 33 it is Upgrades.
		Player.Do ("wait 25");
		Assert.Equal ("TitleScreen", Application.loadedLevelName);
		Player.Do ("wait 8");
		Assert.Equal ("Upgrades", Application.loadedLevelName);
	}

	[Fact]
	public void TheSoundButtonTurnsEverySoundOff () {
		Player.Start ("TitleScreen");
		Player.Do ("tap SoundButton");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundOn"));
		Assert.Equal ("sound off", Player.Find ("SoundButton").GetComponent<SpriteRenderer> ().sprite.name);
		// Clearing the log first means that only sound lines printed after muting are checked.
		Engine.printed.Clear ();
		Player.Do ("tap CoinsButton");
		Assert.DoesNotContain (Engine.printed, line => line.StartsWith ("sound:"));
		Player.Do ("wait 20", "tap BackButton", "tap SoundButton");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundOn"));
		Assert.Equal ("sound on", Player.Find ("SoundButton").GetComponent<SpriteRenderer> ().sprite.name);
	}

	/// <summary>
	/// Panels open and close by position: open is (0, 0, -1), and closed is where the panel
	/// started.
	/// </summary>
	static Vector3 Panel (string name) {
		return Player.Find (name).transform.localPosition;
	}

	[Fact]
	public void TheBackKeyOpensTheQuitPanelWhereNoOrBackCloseItAndYesQuits () {
		Player.Start ("TitleScreen");
		Vector3 hidden = Panel ("ExitPanel");
		Player.Do ("back", "wait 20");
		Assert.True (Panel ("ExitPanel") == new Vector3 (0, 0, -1));
		// GameObject.Find skips inactive objects, so a null here means Interfaces is turned off
		// while the panel is open.
		Assert.False (Player.Find ("Interfaces") != null);
		Player.Do ("tap NoButton", "wait 20");
		Assert.True (Panel ("ExitPanel") == hidden);
		// A second back while the panel is open closes it, and Engine.quit turns true only after
		// YesButton.
		Player.Do ("back", "wait 20", "back", "wait 20");
		Assert.True (Panel ("ExitPanel") == hidden);
		Assert.False (Engine.quit);
		Player.Do ("back", "wait 20", "tap YesButton");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void TheFreeCoinsPanelOpensAndClosesWithItsBackButtonOrTheBackKey () {
		Player.Start ("TitleScreen");
		Vector3 hidden = Panel ("CoinsPanel");
		Player.Do ("tap CoinsButton", "wait 20");
		Assert.True (Panel ("CoinsPanel") == new Vector3 (0, 0, -1));
		Player.Do ("tap BackButton", "wait 20");
		Assert.True (Panel ("CoinsPanel") == hidden);
		Player.Do ("tap CoinsButton", "wait 20", "back", "wait 20");
		Assert.True (Panel ("CoinsPanel") == hidden);
		// The coins panel's closed position is reused here, so the back key that closed the coins
		// panel did not open the exit panel.
		Assert.True (Panel ("ExitPanel") == hidden);
	}

	[Fact]
	public void RateOpensTheStorePageAndPaysFiveHundredOnce () {
		Player.Start ("TitleScreen", 10);
		Player.Do ("tap RateButton");
		Assert.True (Player.Printed ("url: market://details?id=com.example.alienwar"));
		// 10 + 500 = 510, and Rated is then saved so the button is removed.
		Assert.Equal ("510", Player.Text ("Coins"));
		Assert.Equal (510, PlayerPrefs.GetInt ("TotalMoney"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Rated"));
		Assert.Null (Player.Find ("RateButton"));
	}

	[Fact]
	public void AFinishedVideoPaysOneHundred () {
		Player.Start ("TitleScreen");
		Player.Do ("tap CoinsButton", "wait 20", "tap WatchButton");
		Assert.Equal ("100", Player.Text ("Coins"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalMoney"));
	}

	[Fact]
	public void TheCoinKitPaysOnlyWhenTheStoreAnswersPaid () {
		Player.Start ("TitleScreen");
		Player.Do ("tap CoinsButton", "wait 20");
		ShopDemo shop = Player.Find ("Shop").GetComponent<ShopDemo> ();
		// Without InAppStore.paid, the tap ends with no payment in progress and no coins; once it
		// is set, the same tap pays 2000.
		Commands.Run ("tap BuyCoinsButton");
		Assert.False (shop._processingPayment);
		Assert.Equal ("0", Player.Text ("Coins"));
		InAppStore.paid = true;
		Player.Do ("tap BuyCoinsButton");
		Assert.False (shop._processingPayment);
		Assert.Equal ("2000", Player.Text ("Coins"));
		Assert.Equal (2000, PlayerPrefs.GetInt ("TotalMoney"));
	}

	[Fact]
	public void ACompletedFacebookSharePaysTwoHundredFifty () {
		Player.Start ("TitleScreen");
		Player.Do ("tap FacebookButton");
		Assert.Equal ("250", Player.Text ("Coins"));
		Assert.Equal (250, PlayerPrefs.GetInt ("TotalMoney"));
	}
}
