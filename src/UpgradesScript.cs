/*
 * Runs a body-skin selection screen with four skins, laid out like the gun screen. Start restores
 * money, the saved skin number and the "Skins" and "Guns" ownership arrays from player
 * preferences. Update rotates a random ready message while the checked icon is active and either
 * polls touch input or, after Play is released, waits half a second and loads the UpgradeGun
 * scene. Next and Prev cycle the selection through GetArmor, Buy opens a confirmation panel when
 * the skin is affordable, and Yes runs BuyItem. Buying a skin also marks the gun at the same index
 * as owned and makes both the current skin and current gun that number.
 */
using UnityEngine;

public class UpgradesScript : MonoBehaviour {
	
	bool playHit;
	bool nextHit;
	bool prevHit;
	bool buyHit;
	bool yesHit;
	bool noHit;
	
	GameObject mainMusic;
	float waitTimer;
	public GameObject clickSound;
	public GameObject releaseSound;
	public GameObject showPanelSound;
	public GameObject alertSound;
	
	public GameObject playButton;
	public GameObject nextButton;
	public GameObject prevButton;
	public GameObject armor;
	/// <summary>
	/// skins holds four body-skin flags (1 owned, 0 locked) under "Skins"; guns holds the five gun
	/// flags under "Guns", loaded here so a purchase can also unlock the gun with the same number.
	/// </summary>
	int[] skins;
	int[] guns;
	
	public GameObject buyMenu;
	public GameObject buyPanel;
	int totalMoney;
	public Sprite[] armorSprites;
	
	public string[] readyMessage;
	public GameObject messageText;
	bool messageShown;
	float messageTimer;
	public GameObject checkedIcon;
	public GameObject padLock;
	public GameObject totalMoneyText;
	
	public Color[] armorColor;
	public int[] buyPrice;
	public GameObject priceText;
	public GameObject buyButton;
	/// <summary>
	/// True only when GetArmor shows a locked skin whose price totalMoney covers; gates opening the
	/// confirmation panel.
	/// </summary>
	bool canBuy;
	public GameObject mainPanel;
	public GameObject noButton;
	public GameObject yesButton;
	public GameObject coinSound;
	
	/// <summary>
	/// Cleared when Play is released, handing Update over to GetNextScene.
	/// </summary>
	bool canGetInput = true;
	float waitTimerMax = 0.5f;
	
	GameObject adManager;
    GameObject loadScreen;
	
	/// <summary>
	/// currentSkin is saved as "CurrentSkin"; currentSelectedSkin is the skin being browsed, kept
	/// in 1 to 4, and is committed only on Play.
	/// </summary>
	int currentSkin = 1;
	int currentSelectedSkin = 1;
	
	float messageTimerMax = 8.0f;
	
	void Start () {
		if (GameObject.Find ("MainMusic") != null) {
			mainMusic = GameObject.Find ("MainMusic");
			mainMusic.transform.position = Camera.main.transform.position;
		}
		
		// Reuses an object named LoadScreen or creates one from the prefab; either way it is
		// centered on the camera and hidden until Play.
		if(GameObject.Find("LoadScreen") == null){
			//oh no, we can't find loadScreen!
			loadScreen = Instantiate(Resources.Load("Prefabs/LoadScreen")) as GameObject;
			loadScreen.transform.position = Camera.main.transform.position;	//puts it in the middle of the screen
			loadScreen.name = "LoadScreen";	// rename it to work with this class (optional?)
			loadScreen.SetActive(false);
		} else {
			loadScreen = GameObject.Find("LoadScreen");
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.SetActive(false);
		}
		
		// Creates and names the ad manager if none exists, starting the interstitial load only
		// then; the banner is shown in both cases.
		if (GameObject.Find ("AdManager") == null) {
			//find it! oh no we can't find adManager!
			adManager = Instantiate(Resources.Load("Prefabs/AdManager")) as GameObject;
			adManager.transform.position = Vector3.zero;
			adManager.name = "AdManager";
			adManager.GetComponent<AdManager>().ShowBanner();	// show the banner at the start
			adManager.GetComponent<AdManager>().LoadInterstitial();	// fire off the load in the background
		} else {
			adManager = GameObject.Find ("AdManager");
			adManager.GetComponent<AdManager>().ShowBanner();

		}			
		
		//load we have for totalMoney
		if (PlayerPrefs.HasKey ("TotalMoney")) {
			// Without a saved balance, the default 0 is written so the key exists.
			totalMoney = PlayerPrefs.GetInt ("TotalMoney");
		} else {
			PlayerPrefs.SetInt("TotalMoney", totalMoney);
		}
		
		//save we have for currentSkin
		if (PlayerPrefs.HasKey ("CurrentSkin")) {
			// Without a saved skin, skin 1 is written as the default.
			currentSkin = PlayerPrefs.GetInt ("CurrentSkin");
		} else {
			PlayerPrefs.SetInt("CurrentSkin", currentSkin);	//always the first skin 
		}
		
		//Save and Load for Body Skins
		if(PlayerPrefsX.GetIntArray("Skins").Length > 0){
			// An empty "Skins" array means no save; the default owns only skin 1.
			skins = new int[4];
			skins = PlayerPrefsX.GetIntArray("Skins");
		} else {	
			skins = new int[4];
			skins[0] = 1; skins[1] = 0;	skins[2] = 0; skins[3] = 0;
			PlayerPrefsX.SetIntArray("Skins", skins);
		}
		
		//Save and Load for Gun Skins
		if(PlayerPrefsX.GetIntArray("Guns").Length > 0){
			// Same default as the gun screen uses: five slots with only gun 1 owned.
			guns = new int[5];
			guns = PlayerPrefsX.GetIntArray("Guns");
		} else {	
			guns = new int[5];
			guns[0] = 1; guns[1] = 0;	guns[2] = 0; guns[3] = 0; guns[4] = 0;
			PlayerPrefsX.SetIntArray("Guns", guns);
		}
		
		//first armor doesnt have to be bought.
		currentSelectedSkin = currentSkin;
		// Browsing starts at the saved skin, drawn owned without checking the array.
		padLock.SetActive(false);
		buyMenu.SetActive(false);
		buyPanel.SetActive(false);
		totalMoneyText.GetComponent<TextMesh>().text = totalMoney.ToString();
		
		// Skin numbers start at 1 and sprites at 0, so skin 2 uses armorSprites[1]; armorColor[1]
		// is the owned tint.
		armor.GetComponent<SpriteRenderer>().sprite = armorSprites[currentSkin-1];
		armor.GetComponent<SpriteRenderer>().color = armorColor[1];
		
		Debug.Log(currentSkin);
	}

	void Update () {
		if (checkedIcon.activeInHierarchy) {
			if (!messageShown) {
				int randNum = Random.Range (0, readyMessage.Length);
				messageText.GetComponent<MessageScript>().SetMessage (readyMessage[randNum]);
				messageShown = true;
			}
			
			// Resetting at messageTimerMax clears messageShown, so a new random message is picked
			// roughly every 8 seconds.
			if (messageTimer + Time.deltaTime < messageTimerMax) {
				messageTimer += Time.deltaTime;
			} else {
				messageTimer = 0.0f;
				messageShown = false;
			}
		}
		
		
		if (canGetInput) {
			CheckForInput ();
		} else {
			GetNextScene();
		}
		
	}
	
	void GetNextScene () {
		// Waits 0.5 s so the load screen shows before UpgradeGun loads.
		if (waitTimer + Time.deltaTime < waitTimerMax) {
			waitTimer += Time.deltaTime;
		} else {
			Application.LoadLevel("UpgradeGun");
		}
	}
	
	/// <summary>
	/// Releases the named button only if an active object with that name exists.
	/// </summary>
	void ReleaseButton (string s) {
		if (GameObject.Find(s) != null) {
			GameObject.Find(s).GetComponent<ButtonScript>().Release();
		}
	}
	
	/// <summary>
	/// Only the first touch is read. A hit of up to 20 units on a tagged button sets its flag,
	/// which stays set until the ray misses or touches stop; a miss clears all flags and releases
	/// all buttons. Began presses a flagged button and Ended releases it and runs its action.
	/// </summary>
	void CheckForInput () {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			Ray ray = Camera.main.ScreenPointToRay (touch.position);
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, 20.0f)) {
					
				//play button
				if (hit.transform.tag == "playButton") {
					playHit = true;
				} 
				//next button
				if (hit.transform.tag == "nextButton") {
					nextHit = true;
				}
				
				//prev
				if (hit.transform.tag == "prevButton") {
					prevHit = true;
				}
				
				//yes/no
				if (hit.transform.tag == "yesButton") {
					yesHit = true;
				}				
				
				//yes/no
				if (hit.transform.tag == "noButton") {
					noHit = true;
				}
				
				//buy
				if (hit.transform.tag == "buyButton") {
					buyHit = true;
				}
				
			} else {
				playHit = false;
				nextHit = false;
				prevHit = false;
				yesHit = false;
				noHit = false;
				buyHit = false;
				
				ReleaseButton ("PlayButton");
				ReleaseButton ("NextButton");
				ReleaseButton ("PrevButton");
				ReleaseButton ("BuyButton");
				ReleaseButton ("YesButton");
				ReleaseButton ("NoButton");
			}
			
			//play
			if (playHit) {
				switch (touch.phase) {
					case TouchPhase.Began:
						clickSound.GetComponent<SoundPlayer>().PlaySound();
						GameObject.Find ("PlayButton").GetComponent<ButtonScript>().Press();
						break;
					
					case TouchPhase.Ended:
						releaseSound.GetComponent<SoundPlayer>().PlaySound();
						
						//save for the future
						currentSkin = currentSelectedSkin;
						// Commits and saves the browsed skin before switching scenes.
						PlayerPrefs.SetInt("CurrentSkin", currentSkin);
						Debug.Log (PlayerPrefs.GetInt("CurrentSkin") + " skin");
						
						loadScreen.transform.position = Camera.main.transform.position;
						loadScreen.SetActive(true);
						canGetInput = false;
						break;
				}
			}
			
			
			//Skin choice
			if (nextHit) {
				switch (touch.phase) {
					case TouchPhase.Began:
						clickSound.GetComponent<SoundPlayer>().PlaySound();
						nextButton.GetComponent<ButtonScript>().Press();
						break;
					
					case TouchPhase.Ended:
						releaseSound.GetComponent<SoundPlayer>().PlaySound();
						nextButton.GetComponent<ButtonScript>().Release();
						GetArmor(1);
						break;
				}
			}
			
			if (prevHit) {
				switch (touch.phase) {
					case TouchPhase.Began:
						clickSound.GetComponent<SoundPlayer>().PlaySound();
						prevButton.GetComponent<ButtonScript>().Press();
						break;
					
					case TouchPhase.Ended:
						releaseSound.GetComponent<SoundPlayer>().PlaySound();
						prevButton.GetComponent<ButtonScript>().Release();
						GetArmor(-1);
						break;
				}
			}
			
			//buy choice
			if (buyHit) {
			
				// An unaffordable skin only plays the alert on touch-down.
				if (canBuy) {
					switch (touch.phase) {
						
						case TouchPhase.Began:
							clickSound.GetComponent<SoundPlayer>().PlaySound();
							buyButton.GetComponent<ButtonScript>().Press();
							break;
						
						case TouchPhase.Ended:
							releaseSound.GetComponent<SoundPlayer>().PlaySound();
							buyButton.GetComponent<ButtonScript>().Release();
							showPanelSound.GetComponent<SoundPlayer>().PlaySound();
							ShowBuyPanel();
							break;
					}
				} else if (touch.phase == TouchPhase.Began) {
					alertSound.GetComponent<SoundPlayer>().PlaySound();
				}					
				
			}
			
			
			//NO Choice
			if (noHit) {
				switch (touch.phase) {
					
					case TouchPhase.Began:
						clickSound.GetComponent<SoundPlayer>().PlaySound();
						noButton.GetComponent<ButtonScript>().Press();
						break;
					
					case TouchPhase.Ended:
						releaseSound.GetComponent<SoundPlayer>().PlaySound();
						noButton.GetComponent<ButtonScript>().Release();
						showPanelSound.GetComponent<SoundPlayer>().PlaySound();
						HideBuyPanel();
						break;
				}
			}
			
			
			//YEs Choice
			if (yesHit) {
				switch (touch.phase) {
					
					case TouchPhase.Began:
						clickSound.GetComponent<SoundPlayer>().PlaySound();
						yesButton.GetComponent<ButtonScript>().Press();
						break;
					
					case TouchPhase.Ended:
						releaseSound.GetComponent<SoundPlayer>().PlaySound();
						yesButton.GetComponent<ButtonScript>().Release();
						coinSound.GetComponent<SoundPlayer>().PlaySound();
						BuyItem();
						break;
				}
			}
			
		
		} else {
			// No touch clears every flag so a new touch starts fresh.
			playHit = false;
			nextHit = false;
			prevHit = false;
			yesHit = false;
			noHit = false;
			buyHit = false;
		}
		
		
		
		// Escape returns to the TitleScreen scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("TitleScreen");	
		}
	}
	
	/// <summary>
	/// Runs on Yes release. It deducts the price, marks the skin and the same-numbered gun as
	/// owned, saves both arrays, both current choices and the balance, then redraws through
	/// GetArmor(0). Example: buying skin 3 sets skins[2] and guns[2] to 1 and saves 3 as both
	/// CurrentSkin and CurrentGun; gun 5 is never unlocked here since skins stop at 4.
	/// </summary>
	void BuyItem () {
		HideBuyPanel();
		
		totalMoney -= buyPrice[currentSelectedSkin-1];
		totalMoneyText.GetComponent<TextMesh>().text = totalMoney.ToString();
		
		skins[currentSelectedSkin-1] = 1;
		PlayerPrefsX.SetIntArray("Skins", skins);
		guns[currentSelectedSkin-1] = 1;
		PlayerPrefsX.SetIntArray("Guns", guns);
		PlayerPrefs.SetInt("CurrentGun", currentSelectedSkin);
		PlayerPrefs.SetInt("CurrentSkin", currentSelectedSkin);
		PlayerPrefs.SetInt("TotalMoney", totalMoney);
		
		GetArmor(0);
	}
	
	/// <summary>
	/// Closes the confirmation panel and restores the main panel.
	/// </summary>
	void HideBuyPanel () {
		buyMenu.SetActive(false);	// the cost money thing
		
		mainPanel.SetActive(true);
	}
	
	void ShowBuyPanel () {
		buyMenu.SetActive(true);	//the main 'buy' menu
		
		mainPanel.SetActive(false);
	}
	
	/// <summary>
	/// Adds value (-1, 0 or 1) and wraps into 1 to 4: 0 becomes 4 and 5 becomes 1. Larger steps
	/// would pass these two checks and leave the range.
	/// </summary>
	void GetArmor (int value) {
		currentSelectedSkin = currentSelectedSkin + value;
		
		if (currentSelectedSkin == 0) {
			currentSelectedSkin = 4;	//do not go less then 1
		}
		
		if (currentSelectedSkin == 5) {	
			currentSelectedSkin = 1;	//do not go more then the skin number
		}
		
		armor.GetComponent<SpriteRenderer>().sprite = armorSprites[currentSelectedSkin-1];
		
		// Locked: dims the skin, shows padlock, price and buy panel, stops the message and hides
		// Play; canBuy and the Buy tint follow whether totalMoney reaches the price, e.g. 250
		// against 200 gives true.
		if (skins [currentSelectedSkin - 1]== 0) {
			armor.GetComponent<SpriteRenderer>().color = armorColor[0];
			padLock.SetActive(true);
			buyPanel.SetActive(true);
			
			messageText.GetComponent<MessageScript>().StopMessage();
			
			checkedIcon.SetActive(false);
			priceText.GetComponent<TextMesh>().text = buyPrice[currentSelectedSkin-1].ToString();
			playButton.SetActive(false);
			
			if (totalMoney >= buyPrice[currentSelectedSkin-1]) {
				buyButton.GetComponent<SpriteRenderer>().color = armorColor[1];
				canBuy = true;
			} else {
				buyButton.GetComponent<SpriteRenderer>().color = armorColor[0];
				canBuy = false;
			}
			
		} else {
			// Owned: full tint, Play shown, and the message state reset so Update shows a fresh
			// ready message next frame.
			armor.GetComponent<SpriteRenderer>().color = armorColor[1];
			padLock.SetActive(false);
			buyPanel.SetActive(false);
			
			checkedIcon.SetActive(true);
			messageTimer = 0.0f;
			messageShown = false;
			
			playButton.SetActive(true);
		}
	}
}
