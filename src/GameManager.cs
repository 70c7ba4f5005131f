/*
 * Runs one level's state flow each frame: during live play it checks whether the level is cleared
 * and reads touch controls, and once the level is won or lost it banks the earned money a single
 * time, slides in the result panel, then waits for a button press that picks the next scene. Other
 * scripts change money and bullet counts through the public methods, and each change is mirrored
 * into a TextMesh label. Start must run first, since it loads saved progress from PlayerPrefs and
 * finds or creates the AdManager and LoadScreen objects that every scene change uses.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Update does nothing while gameStarted is false. The other flags are tested in the order
	/// done, paused, over, so only one branch runs per frame.
	/// </summary>
	public bool gameStarted = true;
	public bool gamePaused;
	public bool gameDone;
	public bool gameOver;
	public GameObject player;

	public GameObject throttleCont;
	public GameObject throttleIn;
	/// <summary>
	/// Set when a move-button touch drives the throttle, so the throttle base no longer follows new
	/// touches until every finger lifts.
	/// </summary>
	bool gotThrottleInput;

	bool moveButtonHit;
	bool shootButtonHit;

	int currentMoney;
	public int currentBullets = 20;
	/// <summary>
	/// Used as a per-gun step in Start rather than as a cap; GetBullets can push the count above
	/// it.
	/// </summary>
	int maxBullets = 125;

	public GameObject ammoObj;
	public GameObject moneyObj;

	public GameObject ammoText;
	public GameObject moneyText;


	public GameObject endPanel;
	bool endPanelShown;
	public GameObject interfaces;
	public GameObject pausePanel;
	bool pauseShown;
	bool restartHit;
	bool menuHit;
	bool shareHit;
	bool soundHit;
	bool closeHit;
	public GameObject collectBulletSound;

	int currentLevel = 1;
	int currentSkin = 1;
	int currentGun = 1;

	public GameObject[] huts;
	bool gameDoneShown;

	public GameObject winPanel;
	int totalMoney;

	public GameObject loseCMoney;
	public GameObject loseTMoney;
	public GameObject winCMoney;
	public GameObject winTMoney;

	public GameObject clickSound;
	public GameObject releaseSound;
	public GameObject panelSound;

	public string nextScene = string.Empty;
	/// <summary>
	/// Cleared when a result-panel button chooses nextScene; from then on Update calls GetNextScene
	/// each frame instead of reading touches.
	/// </summary>
	bool _canGetInput = true;
	/// <summary>
	/// Accumulates frame time toward _waitTimerMax (0.5 s) before the scene is loaded.
	/// </summary>
	float _waitTimer=0;
	float _waitTimerMax=0.5f;

	public int enemiesKilled;

	public GameObject bonusLoseText;
	public GameObject bonusWinText;

	public GameObject coincollectSound;
	public GameObject healthCollectSound;

	/// <summary>
	/// Both are looked up by name, or created from Resources prefabs, in Start.
	/// </summary>
	GameObject _adManager;
	GameObject loadScreen;

	// Use this for initialization
	void Start ()
	{
		// Each key is read only if it exists, so the field defaults stand on a first run.
		if (PlayerPrefs.HasKey ("CurrentLevel"))
			currentLevel = PlayerPrefs.GetInt ("CurrentLevel");

		if (PlayerPrefs.HasKey ("CurrentSkin"))
			currentSkin = PlayerPrefs.GetInt ("CurrentSkin");

		if (PlayerPrefs.HasKey ("CurrentGun"))
			currentGun = PlayerPrefs.GetInt ("CurrentGun");

		if (PlayerPrefs.HasKey ("TotalMoney"))
			totalMoney = PlayerPrefs.GetInt ("TotalMoney");

		// Starting ammo grows with the gun: gun 1 gives 125 + 125 * 1 = 250, and gun 2 gives 375.
		// This overwrites the inspector value of currentBullets.
		currentBullets = maxBullets + maxBullets * currentGun;

		ammoText.GetComponent<TextMesh> ().text = currentBullets.ToString ();
		moneyText.GetComponent<TextMesh> ().text = currentMoney.ToString ();

		// The banner and interstitial load are requested only when the ad manager is created here,
		// not when one is already in the scene.
		if (GameObject.Find ("AdManager") == null) {
			_adManager = Instantiate (Resources.Load ("Prefabs/AdManager")) as GameObject;
			_adManager.transform.position = Vector3.zero;
			_adManager.name = "AdManager";

			_adManager.GetComponent<AdManager> ().ShowBanner ();
			_adManager.GetComponent<AdManager> ().LoadInterstitial ();
		} else {
			_adManager = GameObject.Find ("AdManager");
		}

		// The load screen is placed at the camera but kept inactive, so a scene change only has to
		// switch it on.
		if (GameObject.Find ("LoadScreen") == null) {
			loadScreen = Instantiate (Resources.Load ("Prefabs/LoadScreen")) as GameObject;
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.name = "LoadScreen";
			loadScreen.SetActive (false);
		} else {
			loadScreen = GameObject.Find ("LoadScreen");
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameStarted) {

			if (!gameDone && !gamePaused && !gameOver) {

				CheckGameDone ();
				CheckForPlayerInput ();
			} else if (gameDone) {


				// Runs once, latched by gameDoneShown, so the money is not added again on later
				// frames. Kills pay 2 each: 5 kills and 30 coins add 10 + 30 = 40 to totalMoney,
				// which is saved immediately.
				if (!gameDoneShown) {

					int tmEnemy = enemiesKilled*2;
					bonusWinText.GetComponent<TextMesh> ().text = tmEnemy.ToString ();

					totalMoney += currentMoney + tmEnemy;
					PlayerPrefs.SetInt ("TotalMoney", totalMoney);
					winCMoney.GetComponent<TextMesh> ().text = currentMoney.ToString ();
					winTMoney.GetComponent<TextMesh> ().text = totalMoney.ToString ();
					winPanel.GetComponent<PanelMove> ().SetMoveIn ();
					interfaces.SetActive (false);

					gameDoneShown = true;
				} else {
					// After a button clears _canGetInput, input stops and the scene change counts
					// down.
					if (_canGetInput) {
						CheckForDoneInput ();
					} else {
						GetNextScene (nextScene);
					}
				}

				

			} else if (gamePaused) {

				CheckForPausedInput ();

			} else if (gameOver) {

				// Same banking as a win, latched by endPanelShown so the money is added only once.
				if (!endPanelShown) {
					int tmEnemy = enemiesKilled*2;
					bonusLoseText.GetComponent<TextMesh> ().text = tmEnemy.ToString ();
					totalMoney += currentMoney + tmEnemy;
					PlayerPrefs.SetInt ("TotalMoney", totalMoney);
					loseCMoney.GetComponent<TextMesh> ().text = currentMoney.ToString ();
					loseTMoney.GetComponent<TextMesh> ().text = totalMoney.ToString ();
					endPanel.GetComponent<PanelMove> ().SetMoveIn ();
					interfaces.SetActive (false);
					endPanelShown = true;
				} else {
					if (_canGetInput) {
						CheckForEndInput ();
					} else {
						GetNextScene (nextScene);
					}
				}
			}

		}
			
	}

	/// <summary>
	/// Called every frame until the load happens. Time is added only while the sum stays under 0.5
	/// s; at about 0.0167 s per frame, roughly 30 frames pass before the interstitial is shown and
	/// scene s loads behind the load screen.
	/// </summary>
	void GetNextScene (string s)
	{
		if (_waitTimer + Time.deltaTime< _waitTimerMax) {
			_waitTimer += Time.deltaTime;
		} else {
			_adManager.GetComponent<AdManager> ().ShowInterstitial ();
			loadScreen.transform.position = Camera.main.transform.position;
			loadScreen.SetActive (true);
			Application.LoadLevel (s);
		}
	}
		

	/// <summary>
	/// The level counts as done when every huts entry is null (destroyed) and no object named
	/// exactly "Enemy" exists. With an empty huts array, the result rests on enemies alone.
	/// </summary>
	void CheckGameDone ()
	{
		bool foundHut = false;
		for (int i = 0; i < huts.Length; i++) {
			if (huts [i] != null)
				foundHut = true;
		}

		// Scans every active GameObject each frame; inactive objects are not returned, so a
		// disabled Enemy does not block completion.
		GameObject[] allObjects = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		foreach (GameObject go in allObjects) {
			if (go.name == "Enemy")
				foundHut = true;
		}

		if (!foundHut) {
						gameDone = true;
		}

	}

	/// <summary>
	/// No clamping: a negative value lowers the level's money.
	/// </summary>
	public void GetMoney (int value)
	{
		currentMoney += value;
		moneyText.GetComponent<TextMesh> ().text = currentMoney.ToString ();
		moneyObj.GetComponent<PulseEffect> ().Pulse ();
		coincollectSound.GetComponent<SoundPlayer> ().PlaySound ();
	}

	/// <summary>
	/// Clamps at zero: with 3 left, consuming 5 leaves 0.
	/// </summary>
	public void ConsumeBullets (int value)
	{
		currentBullets -= value;

		if (currentBullets < 0)
			currentBullets = 0;

		ammoText.GetComponent<TextMesh> ().text = currentBullets.ToString ();



	}

		
	public void PulseBullets ()
	{
		ammoObj.GetComponent<PulseEffect> ().Pulse ();
	}

	/// <summary>
	/// No upper limit is applied to the count.
	/// </summary>
	public void GetBullets (int value)
	{
		currentBullets += value;
		ammoText.GetComponent<TextMesh> ().text = currentBullets.ToString ();
		ammoObj.GetComponent<PulseEffect> ().Pulse ();
		collectBulletSound.GetComponent<SoundPlayer> ().PlaySound ();
	}

	/// <summary>
	/// Only the first touch is read. A button flag set by the raycast (up to 20 units) stays set
	/// while the finger is held, and its action fires only on the frame the touch ends.
	/// </summary>
	void CheckForDoneInput ()
	{
		
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			//Convert the touch position into a world location
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, Camera.main.nearClipPlane));
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 20)) {
				if (hit.transform.tag == "menuButton")
					menuHit = true;
				if (hit.transform.tag == "shareButton")
					shareHit = true;
			} else {
				menuHit = false;
				shareHit = false;
				ReleaseButtons ();
			}

			// Presses are ignored while the win panel is still sliding.
			if (winPanel.GetComponent<PanelMove> ().IsMoving ()) {
				menuHit = false;
				shareHit = false;
			}


			if (menuHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();
				_canGetInput = false;
				nextScene = "Upgrades";
			}

			// Sharing leaves _canGetInput set, so the panel stays up. The shared amount equals
			// what was banked this level.
			if (shareHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();
				GameObject.Find ("Share").GetComponent<Share> ().ShareGame (currentMoney + enemiesKilled * 2);
			}
		} else {
			menuHit = false;
			shareHit = false;
		}
	}

	/// <summary>
	/// Same press-and-release pattern as CheckForDoneInput, for the lose panel. Restart reloads the
	/// current level by name.
	/// </summary>
	void CheckForEndInput ()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			//Convert the touch position into a world location
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, Camera.main.nearClipPlane));
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 20)) {
				if (hit.transform.tag == "menuButton")
					menuHit = true;
				if (hit.transform.tag == "restartButton")
					restartHit = true;
			} else {
				menuHit = false;
				restartHit = false;
				ReleaseButtons ();
			}

			if (endPanel.GetComponent<PanelMove> ().IsMoving ()) {
				menuHit = false;
				restartHit = false;
			}
				

			if (menuHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();
				_canGetInput = false;
				nextScene= "Upgrades";

			
			}

			if (restartHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();

				_canGetInput = false;
				nextScene = Application.loadedLevelName;
			}
		} else {
			menuHit = false;
			restartHit = false;
		}
	}

	/// <summary>
	/// Expects all six named buttons to be in the scene. It plays the release sound each time a
	/// touch misses every button.
	/// </summary>
	void ReleaseButtons ()
	{
		GameObject.Find ("MenuLostButton").GetComponent<ButtonScript> ().Release ();
		GameObject.Find ("RestartLoseButton").GetComponent<ButtonScript> ().Release ();
		GameObject.Find ("ClosePauseButton").GetComponent<ButtonScript> ().Release ();
		GameObject.Find ("MenuPauseButton").GetComponent<ButtonScript> ().Release ();
		GameObject.Find ("MenuWinButton").GetComponent<ButtonScript> ().Release ();
		GameObject.Find ("ShareWinButton").GetComponent<ButtonScript> ().Release ();
		releaseSound.GetComponent<SoundPlayer> ().PlaySound ();
	}


	/// <summary>
	/// Same first-touch pattern for the pause panel. The menu button loads TitleScreen at once,
	/// without the GetNextScene wait.
	/// </summary>
	void CheckForPausedInput ()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			//Convert the touch position into a world location
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, Camera.main.nearClipPlane));
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 20)) {
				if (hit.transform.tag == "menuButton")
					menuHit = true;
				if (hit.transform.tag == "closeButton")
					closeHit = true;
				if (hit.transform.tag == "soundButton")
					soundHit = true;
			} else {
				menuHit = false;
				closeHit = false;
				soundHit = false;
				ReleaseButtons ();
			} 

			if (pausePanel.GetComponent<PanelMove> ().IsMoving ()) {
				menuHit = false;
				soundHit = false;
				closeHit = false;
			}


			if (menuHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();

				loadScreen.transform.position = Camera.main.transform.position;
				loadScreen.SetActive (true);

				_adManager.GetComponent<AdManager> ().ShowInterstitial ();

				Application.LoadLevel ("TitleScreen");
			}
			// The sound toggle plays no click sound.
			if (soundHit && touch.phase == TouchPhase.Ended) {

				GameObject.Find ("PauseSoundButton").GetComponent<SoundButtonState> ().ChangeState ();
			}
			if (closeHit && touch.phase == TouchPhase.Ended) {
				clickSound.GetComponent<SoundPlayer> ().PlaySound ();
				panelSound.GetComponent<SoundPlayer> ().PlaySound ();
		

				pausePanel.GetComponent<PanelMove> ().SetMoveOut ();
				pauseShown = false;
				gamePaused = false;
				interfaces.SetActive (true);
			}
		} else {
			menuHit = false;
			closeHit = false;
			soundHit = false;
		}

		// Escape only closes the pause panel here; opening it is handled in CheckForPlayerInput.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (pauseShown) {
				pausePanel.GetComponent<PanelMove> ().SetMoveOut ();
				pauseShown = false;
				gamePaused = false;
				interfaces.SetActive (true);
				panelSound.GetComponent<SoundPlayer> ().PlaySound ();
			}
		}
	}

	/// <summary>
	/// Loops over all touches so moving and shooting can happen together. The two button flags are
	/// shared across the loop, so a touch whose ray hits nothing clears both flags for the touches
	/// after it.
	/// </summary>
	void CheckForPlayerInput ()
	{
		if (Input.touchCount > 0) {

			for (int i = 0; i < Input.touchCount; i++) {

			
			
				Touch touch = Input.GetTouch (i);


				//Convert the touch position into a world location
				Ray ray = Camera.main.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, Camera.main.nearClipPlane));
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, 20)) {
					if (hit.transform.gameObject.tag == "moveButton")
						moveButtonHit = true;
					if (hit.transform.gameObject.tag == "shootButton")
						shootButtonHit = true;
				} else {
					moveButtonHit = false;
					shootButtonHit = false;
					throttleIn.GetComponent<ThrottleScript> ().EndMove ();
				}


				Vector2 touches = touch.position;
				int screenWidth = Screen.width;
				int screenHeight = Screen.height;
				// A touch in the lower-left area moves the throttle base under the finger until
				// throttle input is taken. Screen y starts at the bottom, so on 1920x1080 this is
				// x < 768 and y < 594.
				if (touches.x < screenWidth * 0.4f && touches.y < screenHeight * 0.55f && !gotThrottleInput) {

					// Converts the touch at 9 units from the camera, keeping the base's own z.
					Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (touches.x, touches.y, 9.0f));
					pos.z = throttleCont.transform.position.z;
					throttleCont.transform.position = pos;

					throttleCont.GetComponent<SpriteScript> ().Show ();
					throttleIn.GetComponent<SpriteScript> ().Show ();
				}


				if (moveButtonHit) {
					if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
						// Screen.width / 2 is integer division, so only the left half of the
						// screen steers.
						if (touch.position.x < Screen.width / 2) {
							Vector3 worldPos = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 9.0f));
							throttleIn.GetComponent<ThrottleScript> ().MoveThrottle (worldPos);
							gotThrottleInput = true;
						}
					}
				}
				if (shootButtonHit) {
					
					// Fires only on Began, giving one shot per tap rather than per held frame.
					if (touch.phase == TouchPhase.Began)
						player.GetComponent<PlayerScript> ().Shoot ();
				}
			}
		} else {
			// With no fingers down, every control resets and the throttle sprites hide.
			moveButtonHit = false;
			shootButtonHit = false;

			gotThrottleInput = false;
			throttleIn.GetComponent<ThrottleScript> ().EndMove ();
			throttleCont.GetComponent<SpriteScript> ().Hide ();
			throttleIn.GetComponent<SpriteScript> ().Hide ();
		}

		// Escape toggles pause during play and plays the panel sound only when opening.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!pauseShown) {
				pausePanel.GetComponent<PanelMove> ().SetMoveIn ();
				pauseShown = true;
				gamePaused = true;
				interfaces.SetActive (false);

				panelSound.GetComponent<SoundPlayer> ().PlaySound ();
			} else {
				pausePanel.GetComponent<PanelMove> ().SetMoveOut ();
				pauseShown = false;
				gamePaused = false;
				interfaces.SetActive (true);
			}
		}


	}



}
