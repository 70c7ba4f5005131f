/*
 * Drives the skin shop (Upgrades), the gun shop (UpgradeGun) and LevelSelect through Player, with
 * each test first starting a fresh run with a chosen coin balance, then tapping buttons and
 * checking what is shown and what is saved in PlayerPrefs. Sprite and Tint read a named object's
 * SpriteRenderer, so a test can tell which item is shown and whether a button is greyed out. Prefs
 * that a test sets itself go between Player.Reset and Player.Load, so the scene reads them when it
 * loads.
 */
using UnityEngine;
using Xunit;

public class ShopTests {
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so this throws instead of
	/// returning a name.
	/// </summary>
	static string Sprite (string name) {
		return Player.Find (name).GetComponent<SpriteRenderer> ().sprite.name;
	}

	static Color Tint (string name) {
		return Player.Find (name).GetComponent<SpriteRenderer> ().color;
	}

	[Fact]
	public void NextAndPrevStepOverTheFourSkinsAndWrap () {
		// From skin 1, Prev wraps to skin 4 and Next wraps back to 1; two more Next steps go 1 → 2
		// → 3.
		Player.Start ("Upgrades");
		Player.Do ("tap PrevButton");
		Assert.Equal ("skin 4", Sprite ("Skin"));
		Player.Do ("tap NextButton");
		Assert.Equal ("skin 1", Sprite ("Skin"));
		Player.Do ("tap NextButton", "tap NextButton");
		Assert.Equal ("skin 3", Sprite ("Skin"));
	}

	[Fact]
	public void ALockedSkinShowsItsPriceAndAnOwnedOneTypesAReadyMessage () {
		// 499 coins is one short of the 500 that skin 2 shows, so its buy button is gray.
		Player.Start ("Upgrades", 499);
		Player.Do ("tap NextButton");
		Assert.NotNull (Player.Find ("PadLock"));
		Assert.Null (Player.Find ("CheckIcon"));
		Assert.Null (Player.Find ("PlayButton"));
		Assert.Equal ("500", Player.Text ("Price"));
		Assert.Equal (Color.gray, Tint ("BuyButton"));
		// Skin 1 is owned at the start. The message is typed out over time, so it is checked only
		// as a prefix of either line once the trailing '_' cursor is trimmed.
		Player.Do ("tap PrevButton", "wait 60");
		Assert.NotNull (Player.Find ("CheckIcon"));
		Assert.Null (Player.Find ("BuyButton"));
		string typed = Player.Text ("Message").TrimEnd ('_');
		Assert.True (typed.Length > 0 && ("Suit up".StartsWith (typed) || "Ready for battle".StartsWith (typed)));
	}

	[Fact]
	public void BuyingASkinTakesItsPriceAndOwnsTheSkinAndTheGunOfItsNumber () {
		Player.Start ("Upgrades", 600);
		Player.Do ("tap NextButton");
		Assert.Equal (Color.white, Tint ("BuyButton"));
		// BuyButton only opens a Yes/No dialog, and No closes it without charging, so the balance
		// stays 600.
		Player.Do ("tap BuyButton");
		Assert.NotNull (Player.Find ("YesButton"));
		Player.Do ("tap NoButton");
		Assert.Null (Player.Find ("YesButton"));
		Assert.Equal ("600", Player.Text ("Coins"));
		Player.Do ("tap BuyButton", "tap YesButton");
		// 600 − 500 = 100, and both the label and the saved TotalMoney show it.
		Assert.Equal ("100", Player.Text ("Coins"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalMoney"));
		// Skin 2 sets index 1 in Skins, and Guns index 1 is set with it.
		Assert.Equal (new[] { 1, 1, 0, 0 }, PlayerPrefsX.GetIntArray ("Skins"));
		Assert.Equal (new[] { 1, 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray ("Guns"));
		Assert.NotNull (Player.Find ("PlayButton"));
	}

	[Fact]
	public void BuyingASkinWithTooFewCoinsPlaysTheAlert () {
		// Too few coins plays the alert and skips the dialog, leaving Skins as a fresh run has it.
		Player.Start ("Upgrades", 499);
		Player.Do ("tap NextButton", "tap BuyButton");
		Assert.True (Player.Printed ("sound: AlertSound"));
		Assert.Null (Player.Find ("YesButton"));
		Assert.Equal (new[] { 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray ("Skins"));
	}

	[Fact]
	public void PlaySavesTheSkinAndLoadsTheGunsAndBackLoadsTheTitle () {
		Player.Reset ();
		// Owning skins 1 and 3 lets two Next taps land on an owned skin 3, so PlayButton is there;
		// the saved CurrentSkin is that 1-based number.
		PlayerPrefsX.SetIntArray ("Skins", new[] { 1, 0, 1, 0 });
		Player.Load ("Upgrades");
		Player.Do ("tap NextButton", "tap NextButton", "tap PlayButton", "wait 20");
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentSkin"));
		Assert.Equal ("Upgrades", Application.loadedLevelName);
		// The scene is still Upgrades after 20 waits and UpgradeGun only after 15 more, so the
		// load is delayed.
		Player.Do ("wait 15");
		Assert.Equal ("UpgradeGun", Application.loadedLevelName);
		Player.Load ("Upgrades");
		Player.Do ("back");
		Assert.Equal ("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void TheGunShopWrapsOverFiveGunsBuysThemAndPlaysIntoTheLevels () {
		Player.Start ("UpgradeGun", 300);
		Player.Do ("tap PrevButton");
		Assert.Equal ("gun 5", Sprite ("Gun"));
		// Prev wraps to gun 5, then two Next go 5 → 1 → 2; gun 2 costs the whole 300, so Coins
		// reaches 0.
		Player.Do ("tap NextButton", "tap NextButton", "tap BuyButton", "tap YesButton");
		Assert.Equal ("0", Player.Text ("Coins"));
		Assert.Equal (new[] { 1, 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray ("Guns"));
		Player.Do ("tap PlayButton", "wait 35");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentGun"));
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		// The back key walks the shops backwards: UpgradeGun goes to Upgrades, and Upgrades goes
		// to TitleScreen.
		Player.Load ("UpgradeGun");
		Player.Do ("back");
		Assert.Equal ("Upgrades", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyTheFirstLevelIsOpenAtFirst () {
		Player.Start ("LevelSelect", 600);
		Assert.NotNull (Player.Find ("Check1"));
		Assert.Null (Player.Find ("BuyButton1"));
		Assert.Equal (Color.gray, Tint ("Level2"));
		// At 600 coins, level 2's buy button is white and level 3's at 1000 is gray.
		Assert.Equal ("1000", Player.Text ("Price3"));
		Assert.Equal (Color.white, Tint ("BuyButton2"));
		Assert.Equal (Color.gray, Tint ("BuyButton3"));
	}

	[Fact]
	public void BuyingALevelAsksFirstThenTakesItsPriceAndUnlocksIt () {
		Player.Start ("LevelSelect", 600);
		Player.Do ("tap BuyButton3");
		Assert.True (Player.Printed ("sound: AlertSound"));
		Assert.Null (Player.Find ("YesButton"));
		Player.Do ("tap BuyButton2", "tap NoButton");
		Assert.Null (Player.Find ("YesButton"));
		// Level 2 costs 500: 600 → 100, and Levels index 1 is set.
		Player.Do ("tap BuyButton2", "tap YesButton");
		Assert.Equal ("100", Player.Text ("Coins"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalMoney"));
		Assert.Equal (new[] { 1, 1, 0, 0 }, PlayerPrefsX.GetIntArray ("Levels"));
		Assert.Equal (Color.white, Tint ("Level2"));
		Assert.Null (Player.Find ("BuyButton2"));
	}

	[Fact]
	public void AnOpenLevelLoadsHalfASecondLaterAndALockedOneAlerts () {
		Player.Reset ();
		// Levels 1 and 2 are open, so tapping Level3 alerts and stays, while Level2 moves the
		// check mark and shows LoadScreen.
		PlayerPrefsX.SetIntArray ("Levels", new[] { 1, 1, 0, 0 });
		Player.Load ("LevelSelect");
		Player.Do ("tap Level3");
		Assert.True (Player.Printed ("sound: AlertSound"));
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		Player.Do ("tap Level2");
		Assert.NotNull (Player.Find ("Check2"));
		Assert.Null (Player.Find ("Check1"));
		Assert.NotNull (Player.Find ("LoadScreen"));
		// The banner is hidden only when the delayed load happens, not on the tap.
		Assert.False (Player.Printed ("ad: banner hidden"));
		Player.Do ("wait 30");
		Assert.True (Player.Printed ("ad: banner hidden"));
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Player.Load ("LevelSelect");
		Player.Do ("back");
		Assert.Equal ("Upgrades", Application.loadedLevelName);
	}
}
