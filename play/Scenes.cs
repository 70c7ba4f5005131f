/*
 * Builds every scene and shared prefab in code. Register stores one builder per scene name with
 * Engine.AddScene, and Engine.LoadScene runs it later; Register also builds the ad, load-screen,
 * music and share objects at once and files them under Resources paths. Each helper adds one layer
 * to the one before it: Obj places an object, Image gives it a sprite, Box a tag and collider,
 * Button a ButtonScript, and SoundButton the sound sprites. Objects that scripts copy with
 * Instantiate go through Engine.Template, so only their copies run.
 */
using Facebook.Unity.Example;
using UnityEngine;

/// <summary>
/// The scenes and prefabs that the game loads, each holding only the objects, names, tags and
/// field values that the scripts look up or read. Art is a blank sprite named for what it shows.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Only delegates are stored, so no scene object exists until its name is loaded, and Register
	/// must come before the first LoadScene. Level1 gets one hut at (2, 0), and each later level
	/// repeats the earlier positions and adds one more.
	/// </summary>
	public static void Register () {
		Engine.AddScene ("TitleScreen", Title);
		Engine.AddScene ("Upgrades", () => Shop (true));
		Engine.AddScene ("UpgradeGun", () => Shop (false));
		Engine.AddScene ("LevelSelect", Levels);
		Engine.AddScene ("Level1", () => Level (new Vector3 (2, 0)));
		Engine.AddScene ("Level2", () => Level (new Vector3 (2, 0), new Vector3 (-3, 4)));
		Engine.AddScene ("Level3", () => Level (new Vector3 (2, 0), new Vector3 (-3, 4), new Vector3 (4, -5)));
		Engine.AddScene ("Level4", () => Level (new Vector3 (2, 0), new Vector3 (-3, 4), new Vector3 (4, -5), new Vector3 (-6, -3)));

		GameObject ads = Obj ("AdManager");
		RequestBanner banner = ads.AddComponent<RequestBanner> ();
		banner.adUnitId = "banner-unit";
		banner.year = 2000;
		banner.month = banner.day = 1;
		RequestInterstitial interstitial = ads.AddComponent<RequestInterstitial> ();
		interstitial.adUnitId = "interstitial-unit";
		interstitial.adUnitIdVideo = "video-unit";
		interstitial.year = 2000;
		interstitial.month = interstitial.day = 1;
		ads.AddComponent<AdManager> ();
		Resources.Add ("Prefabs/AdManager", ads);
		GameObject loadScreen = Image ("LoadScreen");
		loadScreen.AddComponent<LoadScreen> ();
		Resources.Add ("Prefabs/LoadScreen", loadScreen);
		Resources.Add ("Prefabs/MainMusic", Sound ("MainMusic"));
		GameObject faceShare = Obj ("FaceShare");
		faceShare.AddComponent<ShareFacebook> ();
		Resources.Add ("Prefabs/FaceShare", faceShare);
	}

	static Sprite Art (string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// Names are numbered from 1, so Arts("skin", 4) gives skin 1 to skin 4, and index i holds
	/// number i + 1. PlayerScript looks up CurrentSkin minus 1, which relies on that offset.
	/// </summary>
	static Sprite[] Arts (string name, int count) {
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++) {
			sprites [i] = Art (name + " " + (i + 1));
		}
		return sprites;
	}

	/// <summary>
	/// The position is set after parenting, so x and y are local to the parent and z is always 0.
	/// With no parent, they are world coordinates.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0) {
		var go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static GameObject Image (string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = Obj (name, parent, x, y);
		go.AddComponent<SpriteRenderer> ().sprite = Art (name);
		return go;
	}

	// Something to touch: a box that rays hit.
	static GameObject Box (string name, string tag, GameObject parent, float x, float y, float width = 1.5f, float height = 0.8f) {
		// The collider is 1.5 by 0.8 unless a size is passed. Tags repeat freely; for instance,
		// every Yes button in every scene is tagged yesButton.
		GameObject go = Image (name, parent, x, y);
		go.tag = tag;
		go.AddComponent<BoxCollider> ().size = new Vector2 (width, height);
		return go;
	}

	static GameObject Button (string name, string tag, GameObject parent, float x, float y) {
		GameObject go = Box (name, tag, parent, x, y);
		ButtonScript b = go.AddComponent<ButtonScript> ();
		b.initSprite = go.GetComponent<SpriteRenderer> ().sprite;
		b.pressedSprite = Art (name + " pressed");
		return go;
	}

	static GameObject SoundButton (string name, GameObject parent, float x, float y) {
		GameObject go = Button (name, "soundButton", parent, x, y);
		ButtonScript b = go.GetComponent<ButtonScript> ();
		b.isSoundButton = true;
		b.soundOn = Art ("sound on");
		b.soundOff = Art ("sound off");
		b.soundOnPress = Art ("sound on pressed");
		b.soundOffPress = Art ("sound off pressed");
		// SoundButtonState gets the same two sprite objects as ButtonScript, not separate ones.
		SoundButtonState state = go.AddComponent<SoundButtonState> ();
		state.soundOn = b.soundOn;
		state.soundOff = b.soundOff;
		return go;
	}

	/// <summary>
	/// Text defaults to empty, and Commands.Show lists only non-empty texts. Counters built here
	/// stay out of show until a script fills them.
	/// </summary>
	static GameObject Text (string name, GameObject parent, float x, float y, string text = "") {
		GameObject go = Obj (name, parent, x, y);
		go.AddComponent<TextMesh> ().text = text;
		return go;
	}

	static GameObject Sound (string name, GameObject parent = null) {
		GameObject go = Obj (name, parent);
		go.AddComponent<AudioSource> ();
		go.AddComponent<SoundPlayer> ().canReplay = true;
		return go;
	}

	// Waits above the screen until it slides in.
	static GameObject Panel (string name, GameObject parent) {
		GameObject go = Obj (name, parent);
		PanelMove move = go.AddComponent<PanelMove> ();
		move.inPos = new Vector3 (0, 0, -1);
		// One statement sets both outPos and the start position to (0, 12, -1). A panel and its
		// children therefore wait above their parent until SetMoveIn drives them to inPos at (0,
		// 0, -1).
		move.outPos = go.transform.localPosition = new Vector3 (0, 12, -1);
		return go;
	}

	static GameObject Camera () {
		GameObject go = Obj ("Main Camera");
		// Unity's Camera.main finds the camera by the MainCamera tag, and Commands uses it to turn
		// world positions into screen points. At z -10, the camera sits 10 units from objects at z
		// 0.
		go.tag = "MainCamera";
		go.transform.position = new Vector3 (0, 0, -10);
		go.AddComponent<Camera> ();
		return go;
	}

	static void Title () {
		Camera ();
		// This root must keep the name TitleScreen, because ShareFacebook finds it with
		// GameObject.Find. UnityAdsManager and ShopDemo get it through their title fields instead.
		GameObject title = Obj ("TitleScreen");
		TitleScreen t = title.AddComponent<TitleScreen> ();
		t.interfaces = Obj ("Interfaces");
		Button ("PlayButton", "playButton", t.interfaces, 0, 0);
		t.soundButton = SoundButton ("SoundButton", t.interfaces, -2, -4);
		Button ("CoinsButton", "coinButton", t.interfaces, 2, -4);
		t.rateButton = Button ("RateButton", "rateButton", t.interfaces, 0, -2);
		Button ("FacebookButton", "facebookButton", t.interfaces, 0, -3);
		t.moneyText = Text ("Coins", null, 0, 4);
		t.exitScreen = Panel ("ExitPanel", null);
		Text ("ExitQuestion", t.exitScreen, 0, 1, "Quit the game?");
		Button ("YesButton", "yesButton", t.exitScreen, -1, 0);
		Button ("NoButton", "noButton", t.exitScreen, 1, 0);
		t.getCoinsPanel = Panel ("CoinsPanel", null);
		UnityAdsManager video = t.getCoinsPanel.AddComponent<UnityAdsManager> ();
		video.watchButton = Button ("WatchButton", "watchButton", t.getCoinsPanel, 0, 1);
		video.title = title;
		Button ("BuyCoinsButton", "buyCoinsButton", t.getCoinsPanel, 0, 0);
		Button ("BackButton", "backButton", t.getCoinsPanel, 0, -1);
		t.clickSound = Sound ("ClickSound");
		t.releaseSound = Sound ("ReleaseSound");
		Sound ("ShowPanelSound");
		t.shop = Obj ("Shop");
		t.shop.AddComponent<ShopDemo> ().title = title;
	}

	// The skin shop (Upgrades) or the gun shop (UpgradeGun): the two scripts share their fields.
	static void Shop (bool skins) {
		Camera ();
		GameObject go = Obj (skins ? "Upgrades" : "UpgradeGun");
		// The cast to Component gives both branches of the conditional one type. Because s is
		// dynamic, each field below is bound by name at run time, so UpgradesScript and
		// UpgradeGunScript both need every field; a missing one throws at that assignment rather
		// than failing to compile.
		dynamic s = skins ? (Component)go.AddComponent<UpgradesScript> () : go.AddComponent<UpgradeGunScript> ();
		GameObject main = Obj ("MainPanel");
		GameObject buyPanel = Obj ("BuyPanel", main);
		GameObject buyMenu = Obj ("BuyMenu");
		GameObject message = Text ("Message", null, 0, 3);
		MessageScript typing = message.AddComponent<MessageScript> ();
		typing.keySound = Sound ("KeySound");
		typing.alertSound = Sound ("MessageSound");
		Text ("BuyQuestion", buyMenu, 0, 1, "Buy it?");
		s.mainPanel = main;
		s.buyPanel = buyPanel;
		s.buyMenu = buyMenu;
		s.messageText = message;
		s.playButton = Button ("PlayButton", "playButton", main, 0, -3);
		s.nextButton = Button ("NextButton", "nextButton", main, 2, 0);
		s.prevButton = Button ("PrevButton", "prevButton", main, -2, 0);
		s.buyButton = Button ("BuyButton", "buyButton", buyPanel, 0, -3);
		s.priceText = Text ("Price", buyPanel, 0, -2);
		s.yesButton = Button ("YesButton", "yesButton", buyMenu, -1, 0);
		s.noButton = Button ("NoButton", "noButton", buyMenu, 1, 0);
		s.armor = Image (skins ? "Skin" : "Gun", null, 0, 1);
		// Sprites and prices are parallel arrays of equal length: four skins at 0, 500, 1000 and
		// 2000, or five guns at 0, 300, 600, 1200 and 2400.
		s.armorSprites = Arts (skins ? "skin" : "gun", skins ? 4 : 5);
		s.armorColor = new Color[] { Color.gray, Color.white };
		s.buyPrice = skins ? new int[] { 0, 500, 1000, 2000 } : new int[] { 0, 300, 600, 1200, 2400 };
		s.padLock = Image ("PadLock", null, 0, 1);
		s.checkedIcon = Image ("CheckIcon", null, 1, 2);
		s.totalMoneyText = Text ("Coins", null, 0, 4);
		s.readyMessage = skins ? new string[] { "Suit up", "Ready for battle" } : new string[] { "Locked and loaded", "Ready to fire" };
		s.clickSound = Sound ("ClickSound");
		s.releaseSound = Sound ("ReleaseSound");
		s.showPanelSound = Sound ("ShowPanelSound");
		s.alertSound = Sound ("AlertSound");
		s.coinSound = Sound ("CoinSound");
	}

	static void Levels () {
		Camera ();
		LevelSelect ls = Obj ("LevelSelect").AddComponent<LevelSelect> ();
		ls.panel = Obj ("Panel");
		ls.prices = new int[] { 0, 500, 1000, 1500 };
		ls.levelButtons = new GameObject[4];
		ls.buyButtons = new GameObject[4];
		// Four 2 by 1.5 level boxes stand at x -1 and y = 3 - 2i, that is, 3, 1, -1 and -3. Their
		// children carry the numbers 1 to 4, so each name is unique.
		for (int i = 0; i < 4; i++) {
			string n = (i + 1).ToString ();
			GameObject level = ls.levelButtons [i] = Box ("Level" + n, "levelButton", ls.panel, -1, 3 - 2 * i, 2, 1.5f);
			LevelButtonScript b = level.AddComponent<LevelButtonScript> ();
			b.checkIcon = Image ("Check" + n, level, 0.8f, 0.5f);
			b.lockIcon = Image ("Lock" + n, level);
			b.buyPanel = Obj ("BuyPanel" + n, level);
			b.priceText = Text ("Price" + n, b.buyPanel, 2, 0.4f);
			// Each buy button is stored both in LevelSelect.buyButtons and in its own
			// LevelButtonScript at the same index. The price is copied from ls.prices, so the two
			// values must be kept in step.
			b.buyButton = ls.buyButtons [i] = Button ("BuyButton" + n, "buyButton", b.buyPanel, 2, -0.2f);
			b.price = ls.prices [i];
		}
		ls.moneyText = Text ("Coins", null, 0, 4.5f);
		ls.buyMenu = Obj ("BuyMenu");
		Text ("BuyQuestion", ls.buyMenu, 0, 1, "Unlock this level?");
		ls.yesButton = Button ("YesButton", "yesButton", ls.buyMenu, -1, 0);
		ls.noButton = Button ("NoButton", "noButton", ls.buyMenu, 1, 0);
		ls.clickSound = Sound ("ClickSound");
		ls.releaseSound = Sound ("ReleaseSound");
		ls.alertSound = Sound ("AlertSound");
		ls.showPanelSound = Sound ("ShowPanelSound");
		ls.coinSound = Sound ("CoinSound");
	}

	// A sprite that fades and goes away: the effects and the die pose.
	static GameObject Fading (string name) {
		// The sprite becomes a template at once. Engine.Template marks it and its children and
		// takes them out of the live list, so the original never wakes or updates, and only its
		// Instantiate copies run.
		GameObject go = Image (name);
		go.AddComponent<Enemy1DiePose> ();
		return Engine.Template (go);
	}

	static GameObject Enemy () {
		GameObject effect = Fading ("Effect");
		GameObject e = Obj ("Enemy1");
		e.tag = "enemy1";
		e.AddComponent<Collider2D> ().radius = 0.3f;
		Enemy1Script es = e.AddComponent<Enemy1Script> ();
		es.maxHealth = 30;
		es.skin = Image ("EnemySkin", e);
		es.skin.AddComponent<Animator> ();
		es.skin.AddComponent<Enemy1Skin> ();
		es.healthBar = Image ("EnemyHealth", e, 0, 0.5f);
		es.onRadar = Image ("RadarMarker", e);
		es.setDamagePoint = Obj ("DamagePoint", e, 0, 0.3f).transform;
		es.setDamageSound = Sound ("BiteSound", e);
		es.damageEffect = es.dieEffect = effect;
		es.diePose = Fading ("EnemyDiePose");
		es.dieSound = Engine.Template (Sound ("EnemyDieSound"));
		es.dieSound.GetComponent<SoundPlayer> ().canDestroy = true;
		es.moneyCollect = Text ("MoneyCollect", null, 0, 0);
		es.moneyCollect.AddComponent<MoneyCollect> ();
		Engine.Template (es.moneyCollect);
		// Templating at the end is enough: the builder runs inside LoadScene before any Frame
		// wakes new objects, and Template recurses into the skin, bars, marker and damage point.
		return Engine.Template (e);
	}

	static void Level (params Vector3[] huts) {
		GameObject cam = Camera ();
		// Player and GameManager must keep these names, because EnemyHut and PlayerScript find
		// them with GameObject.Find. The four skin sprites match the skin shop's four.
		GameObject player = Image ("Player");
		player.tag = "Player";
		player.AddComponent<Collider2D> ().radius = 0.3f;
		PlayerScript ps = player.AddComponent<PlayerScript> ();
		ps.healthBar = Image ("PlayerHealth", player, 0, 0.5f);
		ps.gunPoint = Obj ("GunPoint", player, 0.4f, 0).transform;
		ps.shotSound = Sound ("ShotSound");
		ps.skins = Arts ("skin", 4);
		ps.bullet = Image ("Bullet");
		ps.bullet.tag = "bullet";
		ps.bullet.AddComponent<Collider2D> ().radius = 0.15f;
		ps.bullet.AddComponent<BulletScript> ();
		Engine.Template (ps.bullet);
		cam.AddComponent<CameraFollow> ().player = player;

		GameManager gm = Obj ("GameManager").AddComponent<GameManager> ();
		gm.player = player;
		GameObject ui = Obj ("UI", cam);
		// The UI hangs under the camera at local z 5. With the camera at z -10, it sits at world z
		// -5 and moves with the camera.
		ui.transform.localPosition = new Vector3 (0, 0, 5);
		GameObject hud = gm.interfaces = Obj ("Interfaces", ui);
		Box ("MoveButton", "moveButton", hud, -1.69f, -2.25f, 2.25f, 5.5f);
		Box ("ShootButton", "shootButton", hud, 2, -4, 1.2f, 1.2f);
		gm.ammoObj = Obj ("Ammo", hud, -2, 4.5f);
		gm.ammoObj.AddComponent<PulseEffect> ();
		gm.ammoText = Text ("AmmoText", gm.ammoObj, 0.5f, 0);
		gm.moneyObj = Obj ("Money", hud, 0.5f, 4.5f);
		gm.moneyObj.AddComponent<PulseEffect> ();
		gm.moneyText = Text ("MoneyText", gm.moneyObj, 0.5f, 0);
		RadarScript radar = Image ("Radar", hud, 2, 3).AddComponent<RadarScript> ();
		// Only inLimit changes from the RadarScript default, from 1 to 1.25; outLimit stays at 6.
		radar.inLimit = 1.25f;
		gm.throttleCont = Image ("ThrottleBase", hud);
		gm.throttleCont.AddComponent<SpriteScript> ();
		gm.throttleIn = Image ("ThrottleStick", hud);
		gm.throttleIn.AddComponent<SpriteScript> ();
		// The base and the stick both start at the HUD origin, so the stick's offset from the base
		// is zero until MoveThrottle moves the stick.
		ThrottleScript stick = gm.throttleIn.AddComponent<ThrottleScript> ();
		stick.player = player;
		stick.throttleCont = gm.throttleCont;

		gm.endPanel = Panel ("EndPanel", ui);
		gm.loseCMoney = Text ("LoseMoney", gm.endPanel, 0, 2);
		gm.bonusLoseText = Text ("LoseBonus", gm.endPanel, 0, 1.5f);
		gm.loseTMoney = Text ("LoseTotal", gm.endPanel, 0, 1);
		Button ("MenuLostButton", "menuButton", gm.endPanel, -1, -1);
		Button ("RestartLoseButton", "restartButton", gm.endPanel, 1, -1);
		gm.winPanel = Panel ("WinPanel", ui);
		gm.winCMoney = Text ("WinMoney", gm.winPanel, 0, 2);
		gm.bonusWinText = Text ("WinBonus", gm.winPanel, 0, 1.5f);
		gm.winTMoney = Text ("WinTotal", gm.winPanel, 0, 1);
		Button ("MenuWinButton", "menuButton", gm.winPanel, -1, -1);
		Button ("ShareWinButton", "shareButton", gm.winPanel, 1, -1);
		gm.pausePanel = Panel ("PausePanel", ui);
		Button ("MenuPauseButton", "menuButton", gm.pausePanel, -1, -1);
		Button ("ClosePauseButton", "closeButton", gm.pausePanel, 1, -1);
		SoundButton ("PauseSoundButton", gm.pausePanel, 0, 1);

		gm.clickSound = Sound ("ClickSound");
		gm.releaseSound = Sound ("ReleaseSound");
		gm.panelSound = Sound ("PanelSound");
		gm.coincollectSound = Sound ("CoinCollectSound");
		gm.collectBulletSound = Sound ("CollectBulletSound");
		gm.healthCollectSound = Sound ("HealthCollectSound");
		Sound ("bulletSound");
		Obj ("Share").AddComponent<Share> ();

		// All huts share one enemy template, one hut bullet template and one effect, and each
		// hut's Instantiate calls make its own copies.
		GameObject enemy = Enemy ();
		GameObject effect = Fading ("HutEffect");
		GameObject hutBullet = Image ("HutBullet");
		hutBullet.AddComponent<Collider2D> ().radius = 0.1f;
		hutBullet.AddComponent<HutBullet> ();
		Engine.Template (hutBullet);
		gm.huts = new GameObject[huts.Length];
		for (int i = 0; i < huts.Length; i++) {
			GameObject hut = gm.huts [i] = Image ("Hut" + (i + 1), null, huts [i].x, huts [i].y);
			hut.tag = "alienHut";
			hut.AddComponent<Collider2D> ();
			EnemyHut h = hut.AddComponent<EnemyHut> ();
			h.healthBar = Image ("HutHealth", hut, 0, 0.7f);
			h.damageEffect = h.dieEffect = effect;
			h.enemy = enemy;
			h.hutBullet = hutBullet;
		}
	}
}
