using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class LevelSelect : MonoBehaviour {

	private bool playHit, buyHit, yesHit, noHit;
	private bool canGetInput = true;
	private GameObject mainMusic;
	private float waitTimer;
	
	// Sounds
	public GameObject clickSound, releaseSound, alertSound, showPanelSound;

	// Level data
	private int[] levels;
	public GameObject[] levelButtons;
	private float waitTimerMax = 0.5f;
	private int currentLevel = 1;
	private int currentSelectedLevel = 1;
	public GameObject[] buyButtons;
	public int[] prices;
	public int totalMoney;
	private int currentBuyItem = 1;
	public GameObject moneyText;
	public GameObject buyMenu;
	public GameObject panel, noButton, yesButton;
	public GameObject coinSound;

	// Ad system
	private GameObject adManager;

	// Load screen
	private GameObject loadScreen;

	// Use this for initialization
	private void Start () {
		// Find Main Music
		if (GameObject.Find("MainMusic") != null) {
			mainMusic = GameObject.Find("MainMusic");
			mainMusic.transform.position = Camera.main.transform.position;
		}

		// Create ad manager
		if (GameObject.Find("AdManager") == null) {
			adManager = Instantiate(Resources.Load("Prefabs/AdManager")) as GameObject;
			adManager.transform.position = Vector3.zero;
			adManager.name = "AdManager";
			adManager.GetComponent<AdManager>().ShowBanner();
			adManager.GetComponent<AdManager>().LoadInterstitial();
		} else {
			adManager = GameObject.Find("AdManager");
			adManager.GetComponent<AdManager>().ShowBanner();
		}

		// Create load screen
		if (GameObject.Find("LoadScreen") == null) {
			loadScreen = Instantiate(Resources.Load("Prefabs/LoadScreen")) as GameObject;
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.name = "LoadScreen";
			loadScreen.SetActive(false);
		} else {
			loadScreen = GameObject.Find("LoadScreen");
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.SetActive(false);
		}

		// Check total money
		if (PlayerPrefs.HasKey("TotalMoney")) {
			totalMoney = PlayerPrefs.GetInt("TotalMoney");
		} else {
			PlayerPrefs.SetInt("TotalMoney", totalMoney);
		}

		// Check level unlocks
		if (PlayerPrefs.HasKey("CurrentLevel")) {
			currentLevel = PlayerPrefs.GetInt("CurrentLevel");
		} else {
			PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		}

		if (PlayerPrefsX.GetIntArray("Levels").Length > 0) {
			levels = new int[4];
			levels = PlayerPrefsX.GetIntArray("Levels");
		} else {
			levels = new int[4];
			levels[0] = 1;
			levels[1] = 0;
			levels[2] = 0;
			levels[3] = 0;
			PlayerPrefsX.SetIntArray("Levels",levels);
		}

		// Set current level
		currentSelectedLevel = currentLevel;
	
		// Update total money
		moneyText.GetComponent<TextMesh>().text = totalMoney.ToString();
	
		// Turn off buy menu
		buyMenu.SetActive(false);
	
	
		// Set up level buttons
		CheckLevelButtons();
	
	}
	
	private void CheckLevelButtons () {
		for (int i = 0 ; i < levels.Length ; i++) {
			// Set locked button
			if (levels[i] == 0) {
				levelButtons[i].GetComponent<LevelButtonScript>().SetLocked();
				levelButtons[i].GetComponent<LevelButtonScript>().priceText.GetComponent<TextMesh>().text = prices[i].ToString();
				if (totalMoney >= prices[i]) {
					buyButtons[i].GetComponent<SpriteRenderer>().color = Color.white;
				} else {
					buyButtons[i].GetComponent<SpriteRenderer>().color = Color.gray;
				}
			} else {
				levelButtons[i].GetComponent<LevelButtonScript>().SetUnlocked();
			}
		}
		levelButtons[currentSelectedLevel - 1].GetComponent<LevelButtonScript>().SetChecked();
	}
	
	// Update is called once per frame
	private void Update () {
		// Check for input if true
		if (canGetInput) {
			CheckForInput();
		} else {
			GetNextScene();
		}
	}
	
	private void GetNextScene () {
		if (waitTimer + Time.deltaTime < waitTimerMax) {
			waitTimer += Time.deltaTime;
		} else {
			string s = "Level" + currentLevel.ToString();
			PlayerPrefs.SetInt("CurrentLevel", currentLevel);
			adManager.GetComponent<AdManager>().HideBanner();
			Application.LoadLevel(s);
		}
	}
	
	private void ReleaseButton (string s) {
		if (GameObject.Find(s) != null) {
			GameObject.Find(s).GetComponent<ButtonScript>().Release();
		}
	}

	private void CheckForInput () {
		// Check for touch
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			// For objects touched
			if (Physics.Raycast(ray, out hit, 20.0f)) {
				// Checks if clicked on level button
				if (hit.transform.tag == "levelButton") {
					playHit = true;
				}
				
				// Checks if clicked on buy button
				if (hit.transform.tag == "buyButton") {
					buyHit = true;
				}
				
				// Checks if clicked on yes
				if (hit.transform.tag == "yesButton") {
					yesHit = true;
				}
				
				// Checks if clicked on no
				if (hit.transform.tag == "noButton") {
					noHit = true;
				}
			} else {
				playHit = false;
				buyHit = false;
				noHit = false;
				yesHit = false;
				noButton.GetComponent<ButtonScript>().Release();
				yesButton.GetComponent<ButtonScript>().Release();
			}
			
			// Check for play hit
			if (playHit && touch.phase == TouchPhase.Ended) {
				// Get name of level
				string s = string.Empty;
				int i = 1;
				for (int j = 1 ; j <= 4 ; j++) {
					s = "Level" + j.ToString();
					if (hit.transform.name == s) {
						i = j;
					}
				}
				
				// Load level
				if (levels[i - 1] == 1) {
					levelButtons[i - 1].GetComponent<LevelButtonScript>().SetChecked();
					releaseSound.GetComponent<SoundPlayer>().PlaySound();
					currentLevel = i;
					for (int j = 0 ; j < levelButtons.Length ; j++) {
						levelButtons[j].GetComponent<LevelButtonScript>().SetUnchecked();
					}
					levelButtons[i - 1].GetComponent<LevelButtonScript>().SetChecked();
					loadScreen.transform.position = Camera.main.transform.position;
					loadScreen.SetActive(true);
					canGetInput = false;
				} else {
					alertSound.GetComponent<SoundPlayer>().PlaySound();
				}
			}
			
			// Check for buy hit
			if (buyHit && touch.phase == TouchPhase.Ended) {
				// Get name of level to unlock
				string s = string.Empty;
				int i = 1;
				for (int j = 1 ; j <= 4 ; j++) {
					s = "BuyButton" + j.ToString();
					if (hit.transform.name == s) {
						i = j;
					}
				}
				
				// Open buy menu if the level is affordable
				if (totalMoney >= prices[i-1]) {
					panel.SetActive(false);
					buyMenu.SetActive(true);
					showPanelSound.GetComponent<SoundPlayer>().PlaySound();
					currentBuyItem = i - 1;
				} else {
					alertSound.GetComponent<SoundPlayer>().PlaySound();
				}
			}
			
			// Check yes hit
			if (yesHit) {
				switch (touch.phase) {
				case TouchPhase.Began:
					yesButton.GetComponent<ButtonScript>().Press();
					clickSound.GetComponent<SoundPlayer>().PlaySound();
					break;
				case TouchPhase.Ended:
					yesButton.GetComponent<ButtonScript>().Release();
					totalMoney -= prices[currentBuyItem];
					moneyText.GetComponent<TextMesh>().text = totalMoney.ToString();
					PlayerPrefs.SetInt("TotalMoney", totalMoney);
					buyMenu.SetActive(false);
					panel.SetActive(true);
					coinSound.GetComponent<SoundPlayer>().PlaySound();
					levels[currentBuyItem] = 1;
					PlayerPrefsX.SetIntArray("Levels", levels);
					CheckLevelButtons();
					break;
				}
			}
			
			// Check no hit
			if (noHit) {
				switch (touch.phase) {
				case TouchPhase.Began:
					noButton.GetComponent<ButtonScript>().Press();
					clickSound.GetComponent<SoundPlayer>().PlaySound();
					break;
				case TouchPhase.Ended:
					buyMenu.SetActive(false);
					panel.SetActive(true);
					noButton.GetComponent<ButtonScript>().Release();
					showPanelSound.GetComponent<SoundPlayer>().PlaySound();
					break;
				}
			}
		} else {
			playHit = false;
			buyHit = false;
			noHit = false;
			yesHit = false;
		}

		// Check back button for menu
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Upgrades");	
		}
	}

}
