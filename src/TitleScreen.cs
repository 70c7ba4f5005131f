/*
 * Runs the title menu. Start reuses objects found by name (music, ad manager, share object, load
 * screen) or creates them from prefabs, then loads or seeds the saved rating flag and coin total.
 * Each frame it raycasts the first touch against tagged buttons, giving press feedback on touch
 * start and running the action on release. Releasing Play stops input handling and loads the
 * "Upgrades" scene after a short wait. Every coin change is saved to "TotalMoney" right away and
 * shown in the money label, and Escape moves between the coins panel, the exit panel and the main
 * interface.
 */
using UnityEngine;
using System.Collections;

using Facebook.Unity;


public class TitleScreen : MonoBehaviour {

	private bool startHit;
	public GameObject exitScreen;
	private bool exitShown = false;
	private bool canGetInput = true;
	private bool yesHit;
	private bool noHit;
	private bool soundHit;
	private bool getCoinsHit;
	private bool watchHit;
	private bool rateHit;
	private bool buyCoinsHit;
	private bool backHit;
	private GameObject mainMusic;
	public GameObject soundButton;

	public GameObject interfaces;
	public GameObject getCoinsPanel;
	public GameObject rateButton;
	public GameObject moneyText;

	public GameObject clickSound;
	public GameObject releaseSound;
	private float waitTimer;
	private float waitTimerMax = 0.5f;
	private GameObject adManager;
	private GameObject loadScreen;
	private int rated;
	private int totalMoney;
	private bool buyScreenShown;
	public GameObject shop;

	/// <summary>
	/// Stays 0 until one web request succeeds; 1 is then saved under "LinkedID" so later launches
	/// skip the request.
	/// </summary>
	private int linkCalled = 0;
	private GameObject shareFB;
	private bool shareFbHit;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.HasKey("LinkedID"))
		{
			linkCalled = PlayerPrefs.GetInt("LinkedID");
		}
		else{
			PlayerPrefs.SetInt("LinkedID",linkCalled);
		}
		
		
		// Sends the device's unique identifier in a web request; a failed request leaves
		// linkCalled at 0, so the request is tried again on the next Start.
		if (linkCalled == 0)
		{
			var UniqueDeviceId = SystemInfo.deviceUniqueIdentifier;
			
			string sendLink = "http://www.gamestudio.example/data/insertdata.php?game=AlienWar&deviceid=" + UniqueDeviceId;
			
			WWW www = new WWW (sendLink);
			StartCoroutine(WaitForRequest(www));
		}




		// Looks these objects up by name so ones that survived an earlier scene are reused and not
		// duplicated; each new instance is renamed to match the lookup.
		if(GameObject.Find("MainMusic") == null)
		{
			mainMusic = Instantiate(Resources.Load("Prefabs/MainMusic")) as GameObject;
			mainMusic.name = "MainMusic";
			mainMusic.transform.position = Camera.main.transform.position;
		}
		else{
			mainMusic = GameObject.Find("MainMusic");
			mainMusic.transform.position = Camera.main.transform.position;
		}

		//AD MANAGER
		if (GameObject.Find ("AdManager") == null) {
			adManager = Instantiate(Resources.Load("Prefabs/AdManager")) as GameObject;
			adManager.transform.position = Vector3.zero;
			adManager.name = "AdManager";

			// Only a newly created ad manager loads an interstitial; an existing one just shows
			// its banner again.
			adManager.GetComponent<AdManager>().ShowBanner();
			adManager.GetComponent<AdManager>().LoadInterstitial();

		} else {
			adManager = GameObject.Find("AdManager");
			adManager.GetComponent<AdManager>().ShowBanner();
		}

		if (GameObject.Find ("ShareFB") == null) {
			shareFB = Instantiate(Resources.Load("Prefabs/FaceShare")) as GameObject;
			shareFB.name = "ShareFB";
		}else{
			shareFB = GameObject.Find  ("ShareFB");
		}

		if (GameObject.Find ("LoadScreen") == null) {
			loadScreen = Instantiate(Resources.Load("Prefabs/LoadScreen")) as GameObject;
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.name = "LoadScreen";
			// Kept hidden until Play is released; it is placed at the camera so it covers the view
			// when shown.
			loadScreen.SetActive(false);
		} else {
			loadScreen = GameObject.Find("LoadScreen");
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.SetActive(false);
		}

		//GET RATED
		if (PlayerPrefs.HasKey ("Rated")) {
			rated = PlayerPrefs.GetInt ("Rated");
		}else{
			PlayerPrefs.SetInt("Rated",rated);
		}

		//Hide RateButton
		if (rated == 1) {
			rateButton.SetActive(false);
		}

		//GET Total Money
		if (PlayerPrefs.HasKey ("TotalMoney")) {
			totalMoney = PlayerPrefs.GetInt("TotalMoney");
		} else {
			PlayerPrefs.SetInt("TotalMoney",totalMoney);
		}

		moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
	}

	/// <summary>
	/// Waits for the request to finish; only an error-free response marks the link as done.
	/// </summary>
	IEnumerator WaitForRequest(WWW www) 
	{
		yield return www;
		
		if(www.error == null)
		{
			linkCalled = 1;
			PlayerPrefs.SetInt("LinkedID",linkCalled);
			Debug.Log("Link Called Succes");
		}
	}

	// Update is called once per frame
	void Update () {
		// Input and scene loading never run in the same frame, and nothing here sets canGetInput
		// back to true, so the menu stays frozen until the scene changes.
		if (canGetInput) {
			CheckForInput ();
		}else{
			GetNextScene ();
		}
	}

	/// <summary>
	/// Each reward method adds its amount, saves the total and refreshes the label; for example,
	/// 1200 coins becomes 3200 here.
	/// </summary>
	public void GetPurchaseCoins()
	{
		totalMoney += 2000;
		PlayerPrefs.SetInt ("TotalMoney", totalMoney);
		moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
	}

	public void GetShareCoins()
	{
		totalMoney += 250;
		PlayerPrefs.SetInt ("TotalMoney", totalMoney);
		moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
	}

	private void GetNextScene()
	{
		// With the 0.5 s maximum at 30 fps, the scene starts loading after about 15 frames.
		if (waitTimer + Time.deltaTime < waitTimerMax) {
			waitTimer += Time.deltaTime;
		} else {
			Application.LoadLevel("Upgrades");
		}
	}

	private void ReleaseButton(string s)
	{
		// Names that are not found are skipped, so a missing button does nothing.
		if (GameObject.Find (s) != null) {
			GameObject.Find(s).GetComponent<ButtonScript>().Release();
		}
	}

	private void RateGame()
	{
		// The rating reward of 500 coins is paid as soon as the store page is opened, and the
		// saved flag keeps the button hidden from then on.
		Application.OpenURL("market://details?id=com.example.alienwar");
		rated = 1;
		PlayerPrefs.SetInt ("Rated", rated);
		totalMoney += 500;
		PlayerPrefs.SetInt("TotalMoney",totalMoney);
		moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
		rateButton.SetActive (false);
	}

	public void GetWatchCoins()
	{
		totalMoney += 100;
		PlayerPrefs.SetInt ("TotalMoney", totalMoney);
		moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
	}

	private void CheckForInput()
	{
		// Only the first touch counts. A hit only sets a flag and never clears another one, so a
		// flag set at the start of a touch stays set until the touch misses every collider or no
		// finger is down.
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(t.position);
			RaycastHit hit;

			// The ray reaches at most 20 units from the camera.
			if (Physics.Raycast(ray,out hit,20))
			{
				if(hit.transform.tag == "playButton")
				{
					startHit = true;
				}
				if(hit.transform.tag == "yesButton")
				{
					yesHit = true;
				}
				if(hit.transform.tag == "noButton")
				{
					noHit = true;
				}
				if(hit.transform.tag == "soundButton")
				{
					soundHit = true;
				}
				if(hit.transform.tag == "coinButton")
				{
					getCoinsHit = true;
				}
				if(hit.transform.tag == "rateButton")
				{
					rateHit = true;
				}
				if(hit.transform.tag == "watchButton")
				{
					watchHit = true;
				}
				if(hit.transform.tag == "backButton")
				{
					backHit = true;
				}

				if(hit.transform.tag == "buyCoinsButton")
				{
					buyCoinsHit = true;
				}

				if(hit.transform.tag == "facebookButton"){
					shareFbHit = true;
				}

			}else{
				// Missing every collider clears all flags and releases the four buttons, so
				// dragging off a button cancels it.
				startHit = false;
				yesHit = false;
				noHit = false;
				soundHit = false;
				getCoinsHit = false;
				watchHit = false;
				rateHit = false;
				buyCoinsHit = false;
				backHit = false;
				buyCoinsHit = false;
				shareFbHit = false;
				ReleaseButton("PlayButton");
				ReleaseButton("SoundButton");
				ReleaseButton("YesButton");
				ReleaseButton("NoButton");
			}
			//Sound Button
			if (soundHit && t.phase == TouchPhase.Began) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("SoundButton").GetComponent<ButtonScript>().Press();
			}
			//Pres Play Button
			if (startHit && t.phase == TouchPhase.Began) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("PlayButton").GetComponent<ButtonScript>().Press();
			}
			//Release Sound Button
			if (soundHit && t.phase == TouchPhase.Ended) {
				releaseSound.GetComponent<SoundPlayer>().PlaySound();
				soundButton.GetComponent<SoundButtonState>().ChangeState();

			}

			//Release Play Button
			if (startHit && t.phase == TouchPhase.Ended) {
				GameObject.Find("PlayButton").GetComponent<ButtonScript>().Release();
				releaseSound.GetComponent<SoundPlayer>().PlaySound();
				//Show Load Screen and then change scenes
				loadScreen.transform.position = Camera.main.transform.position;
				loadScreen.SetActive(true);
				// From the next frame on, Update calls GetNextScene instead of reading input.
				canGetInput = false;
				
			}

			//Press Yes Button
			if (yesHit && t.phase == TouchPhase.Began) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("YesButton").GetComponent<ButtonScript>().Press();
			}

			//Release Yes Button
			if (yesHit && t.phase == TouchPhase.Ended) {
				releaseSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("YesButton").GetComponent<ButtonScript>().Release();
				Application.Quit();
			}

			//Press No Button
			if (noHit && t.phase == TouchPhase.Began) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("NoButton").GetComponent<ButtonScript>().Press();
			}

			//Release No Button
			if (noHit && t.phase == TouchPhase.Ended) {
				// Does the same as the Escape branch that closes the exit panel.
				exitShown = false;
				interfaces.SetActive(true);
				exitScreen.GetComponent<PanelMove>().SetMoveOut();
				releaseSound.GetComponent<SoundPlayer>().PlaySound();
				GameObject.Find("ShowPanelSound").GetComponent<SoundPlayer>().PlaySound();
			}

			//Release Free Coins Button
			if (getCoinsHit && t.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				interfaces.SetActive(false);
				getCoinsPanel.GetComponent<PanelMove>().SetMoveIn();
				// Lets Escape close the coins panel before it acts on the exit panel.
				buyScreenShown = true;
			}


			if (backHit && t.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				interfaces.SetActive(true);
				moneyText.GetComponent<TextMesh> ().text = totalMoney.ToString ();
				getCoinsPanel.GetComponent<PanelMove>().SetMoveOut();
				buyScreenShown = false;
			}

			if (rateHit && t.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				RateGame();
			}

			if (watchHit && t.phase == TouchPhase.Ended) {
				// If no rewarded video is ready, the tap only plays the release sound; coins from
				// a video come later through UnityAdsManager's result callback.
				if (getCoinsPanel.GetComponent<UnityAdsManager>().IsVideoReady() == true) {
					clickSound.GetComponent<SoundPlayer>().PlaySound();
					getCoinsPanel.GetComponent<UnityAdsManager>().ShowRewardedAd();
				} else {
					releaseSound.GetComponent<SoundPlayer>().PlaySound();
				}

			}

			if (buyCoinsHit && t.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				// Skips the purchase while one is already being processed, so repeated taps do not
				// start another.
				if (!shop.GetComponent<ShopDemo>()._processingPayment) {
					shop.GetComponent<ShopDemo>().PurchaseKit();
				}
			}

			if (shareFbHit && t.phase == TouchPhase.Ended) {
				shareFB.GetComponent<Facebook.Unity.Example.ShareFacebook>().InitFB();
			}
		}
		else
		{
			// With no finger down, every flag is cleared so nothing carries over to the next
			// touch.
			startHit = false;
			yesHit = false;
			noHit = false;
			soundHit = false;
			getCoinsHit = false;
			watchHit = false;
			rateHit = false;
			buyCoinsHit = false;
			backHit = false;
			buyCoinsHit = false;
			shareFbHit = false;
		}

		//Back Key Android

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape closes the coins panel first; otherwise it toggles the exit panel and hides
			// or shows the main interface to match.
			if(buyScreenShown)
			{//Buy Coin is showing
				clickSound.GetComponent<SoundPlayer>().PlaySound();
				interfaces.SetActive(true);
				getCoinsPanel.GetComponent<PanelMove>().SetMoveOut();
				buyScreenShown = false;
			}else if(!exitShown)
			{//Quit panel not shown
				exitShown = true;
				interfaces.SetActive(false);
				exitScreen.GetComponent<PanelMove>().SetMoveIn();
				GameObject.Find("ShowPanelSound").GetComponent<SoundPlayer>().PlaySound();
			}else{//Quit panel is shown
				exitShown = false;
				interfaces.SetActive(true);
				exitScreen.GetComponent<PanelMove>().SetMoveOut();
				GameObject.Find("ShowPanelSound").GetComponent<SoundPlayer>().PlaySound();
			}


		}
	}


}
