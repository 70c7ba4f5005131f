/*
 * End-to-end tests that play the game's levels through scripted taps, touches, drags, waits and
 * back presses, then check the loaded scene, on-screen texts, saved prefs and printed output.
 * Small helpers read the game manager, a bar's fill and the number of enemies. Two more build a
 * Level1 start with ten saved coins that ends with the first enemy killed, and the lose and win
 * tests both begin from it.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// Looked up on each use rather than cached, because the tests start levels again and each
	/// start puts new objects in the scene.
	/// </summary>
	static GameManager Game {
		get { return Player.Find ("GameManager").GetComponent<GameManager> (); }
	}

	/// <summary>
	/// A bar's fill is its x scale, with 1 meaning full. One bullet leaves the hut's bar at 0.8
	/// below.
	/// </summary>
	static float Bar (string name) {
		return Player.Find (name).transform.localScale.x;
	}

	static int Enemies () {
		int count = 0;
		// The cast works because the stub's FindObjectsOfType builds its array with the requested
		// element type. The count matches the exact name, so an object named Enemy(Clone) would
		// not be counted.
		foreach (GameObject go in Object.FindObjectsOfType (typeof(GameObject)) as GameObject[])
			count += go.name == "Enemy" ? 1 : 0;
		return count;
	}

	// Kills the enemy that has jumped at the player: three shots.
	static void KillTheEnemyAtThePlayer () {
		Player.Do ("tap ShootButton", "tap ShootButton", "tap ShootButton");
	}

	// Level1 with ten coins saved: the hut's first enemy jumps at the player and is killed.
	static void StartWithTenCoinsAndKillTheFirstEnemy () {
		Player.Start ("Level1", 10);
		Player.Do ("wait 300");
		KillTheEnemyAtThePlayer ();
	}

	[Fact]
	public void StartGivesAmmoByTheGunAndReusesTheAdManagerAndLoadScreen () {
		Player.Reset ();
		PlayerPrefs.SetInt ("CurrentGun", 3);
		PlayerPrefs.SetInt ("CurrentSkin", 2);
		PlayerPrefsX.SetIntArray ("Levels", new[] { 1, 1, 1, 0 });
		Player.Load ("LevelSelect");
		// Taken before the tap so that Assert.Same can later prove the very same object is still
		// there in Level3, not a new one.
		GameObject ads = Player.Find ("AdManager");
		Player.Do ("tap Level3");
		GameObject loadScreen = Player.Find ("LoadScreen");
		Player.Do ("wait 35");
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.Equal ("500", Player.Text ("AmmoText"));
		Assert.Equal ("0", Player.Text ("MoneyText"));
		Assert.Equal ("skin 2", Player.Find ("Player").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Same (ads, Player.Find ("AdManager"));
		// The != uses the engine's null rule, so a destroyed load screen fails this check just as
		// a missing one does.
		Assert.True (loadScreen != null && !loadScreen.activeSelf);
	}

	[Fact]
	public void DraggingInTheLowerLeftMovesAndTurnsThePlayerAndTheCameraFollows () {
		Player.Start ("Level1");
		Commands.Touch (new Vector2 (200, 400), TouchPhase.Began);
		GameObject throttle = Player.Find ("ThrottleBase");
		Assert.True (throttle.GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Vector3.Distance (new Vector2 (200, 400), (Vector2)Camera.main.WorldToScreenPoint (throttle.transform.position)) < 1);
		// Thirty moves of 5 px up and to the right end at (350, 550). That is a 45° drag, so the
		// player's x and y grow alike and its right axis points at (cos 45°, sin 45°) ≈ (0.707,
		// 0.707).
		for (int i = 1; i <= 30; i++)
			Commands.Touch (new Vector2 (200 + 5 * i, 400 + 5 * i), TouchPhase.Moved);
		Vector3 moved = Player.Find ("Player").transform.position;
		Assert.True (moved.x > 0.3f && Mathf.Abs (moved.x - moved.y) < 0.01f);
		Vector3 facing = Player.Find ("Player").transform.right;
		Assert.True (Mathf.Abs (facing.x - 0.707f) < 0.01f && Mathf.Abs (facing.y - 0.707f) < 0.01f);
		Assert.True (Camera.main.transform.position.x > 0.05f);
		Player.Do ("wait 1");
		Assert.False (throttle.GetComponent<SpriteRenderer> ().enabled);
		// This == allows a 1e-5 tolerance, so the stick must be back on the base within that
		// distance.
		Assert.True (Player.Find ("ThrottleStick").transform.position == throttle.transform.position);
		Player.Do ("wait 10");
		Assert.True (Player.Find ("Player").transform.position == moved);
	}

	[Fact]
	public void EachTapFiresOneBulletUntilTheAmmoRunsOut () {
		Player.Start ("Level1");
		Game.currentBullets = 1;
		Player.Do ("tap ShootButton");
		Assert.Equal (1, Player.Count ("sound: ShotSound"));
		Assert.Equal ("0", Player.Text ("AmmoText"));
		// With ammo at 0, a Began touch must spawn no Bullet(Clone) and must not play a second
		// ShotSound. The Ammo icon's x scale going past 1.2 is the only sign that the tap was
		// taken.
		Touching.Touch ("ShootButton", TouchPhase.Began);
		Assert.True (Player.Find ("Ammo").transform.localScale.x > 1.2f);
		Assert.Null (Player.Find ("Bullet(Clone)"));
		Assert.Equal (1, Player.Count ("sound: ShotSound"));
	}

	[Fact]
	public void BulletsHurtHutsAndEnemiesAndAKilledEnemyPaysAndFreesItsPlace () {
		Player.Start ("Level1");
		Player.Do ("tap ShootButton", "wait 3");
		// A fifth of the hut's bar per bullet, so five bullets destroy it, which is what the win
		// test relies on.
		Assert.Equal (0.8f, Bar ("HutHealth"), 3);
		Assert.Null (Player.Find ("Bullet(Clone)"));
		Player.Do ("wait 300", "tap ShootButton", "wait 3");
		// A third of the enemy's bar per bullet, so three bullets kill it, the count the kill
		// helper taps.
		Assert.Equal (2 / 3f, Bar ("EnemyHealth"), 3);
		Assert.Null (Player.Find ("Bullet(Clone)"));
		EnemyHut hut = Player.Find ("Hut1").GetComponent<EnemyHut> ();
		int enemies = hut.currentEnemies;
		// The last two bullets hit in one frame: the enemy dies once.
		Player.Do ("tap ShootButton");
		PlayerScript shooter = Player.Find ("Player").GetComponent<PlayerScript> ();
		for (int i = 0; i < 2; i++)
			(Object.Instantiate (shooter.bullet) as GameObject).transform.position = shooter.gunPoint.position;
		Player.Do ("wait 1");
		Assert.NotNull (Player.Find ("EnemyDiePose(Clone)"));
		Assert.Equal ("+1", Player.Text ("MoneyCollect(Clone)"));
		Assert.Equal ("1", Player.Text ("MoneyText"));
		// Exactly one kill and one freed place despite the surplus bullets. Counting the death
		// twice would show 2 kills and enemies - 2.
		Assert.Equal (1, Game.enemiesKilled);
		Assert.Equal (enemies - 1, hut.currentEnemies);
		Player.Do ("wait 60");
		Assert.Null (Player.Find ("MoneyCollect(Clone)"));
	}

	[Fact]
	public void HutsSendEnemiesThatBiteAndFireAtThePlayerInRange () {
		Player.Start ("Level1");
		Player.Do ("drag 200 400 400 400 30", "wait 70");
		// Driven toward the hut, the player is hurt while no enemy is out yet, and no hut bullet
		// is left flying after the 70 frames.
		Assert.Equal (0, Enemies ());
		Assert.True (Bar ("PlayerHealth") < 1);
		Assert.Null (Player.Find ("HutBullet(Clone)"));

		// A fresh start, so nothing from the drag above carries over. Enemies are counted at frame
		// 125 and again at frame 450.
		Player.Start ("Level1");
		Player.Do ("wait 125");
		Assert.Equal (1, Enemies ());
		GameObject marker = Player.Find ("RadarMarker");
		Assert.Equal (2 / 6f / 1.25f, marker.transform.localPosition.x, 3);
		Assert.Same (Player.Find ("Radar").transform, marker.transform.parent);
		Player.Do ("wait 200");
		Assert.True (Player.Printed ("sound: BiteSound"));
		Assert.True (Bar ("PlayerHealth") < 1);
		Player.Do ("wait 125");
		Assert.Equal (2, Enemies ());
	}

	[Fact]
	public void LosingShowsTheMoneyAndKillBonusSavesOnceAndRestartsOrGoesToTheMenu () {
		StartWithTenCoinsAndKillTheFirstEnemy ();
		Player.Do ("wait 1500");
		Assert.True (Game.gameOver);
		Assert.Equal ("1", Player.Text ("LoseMoney"));
		Assert.Equal ("2", Player.Text ("LoseBonus"));
		Assert.Equal ("13", Player.Text ("LoseTotal"));
		// 13 = the 10 saved coins + 1 for the kill + the bonus of 2. Saving the same result a
		// second time would give 16.
		Assert.Equal (13, PlayerPrefs.GetInt ("TotalMoney"));
		Player.Do ("tap RestartLoseButton", "wait 25");
		Assert.False (Player.Printed ("ad: interstitial shown"));
		Player.Do ("wait 10");
		// The interstitial comes after 25 to 35 frames from the restart tap, not at once.
		Assert.True (Player.Printed ("ad: interstitial shown"));
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal ("250", Player.Text ("AmmoText"));
		Player.Do ("wait 1800", "tap MenuLostButton", "wait 35");
		Assert.Equal ("Upgrades", Application.loadedLevelName);
		// The second game took no coins, so the saved total is still 13.
		Assert.Equal (13, PlayerPrefs.GetInt ("TotalMoney"));
	}

	[Fact]
	public void DestroyingEveryHutAndEnemyWinsAndSharesTheMoneyWithTheBonus () {
		StartWithTenCoinsAndKillTheFirstEnemy ();
		for (int i = 0; i < 5; i++)
			Player.Do ("tap ShootButton");
		Player.Do ("wait 2");
		Assert.Null (Player.Find ("Hut1"));
		Assert.False (Game.gameDone);
		Player.Do ("wait 90");
		KillTheEnemyAtThePlayer ();
		Player.Do ("wait 2");
		Assert.True (Game.gameDone);
		Assert.Equal ("2", Player.Text ("WinMoney"));
		// 16 = 10 saved + 2 coins for two kills + a bonus of 4. The shared message below counts
		// only this game's 2 + 4 = 6 coins.
		Assert.Equal ("4", Player.Text ("WinBonus"));
		Assert.Equal ("16", Player.Text ("WinTotal"));
		Player.Do ("wait 20", "tap ShareWinButton");
		Assert.True (Player.Printed ("url: http://www.gamestudio.example/share.php?text=I%20collected%206%20coins.%20Can%20you%20beat%20that%3F"));
		Player.Do ("tap MenuWinButton", "wait 35");
		Assert.Equal ("Upgrades", Application.loadedLevelName);
		Assert.Equal (16, PlayerPrefs.GetInt ("TotalMoney"));
	}

	[Fact]
	public void TheBackKeyPausesPlayUntilCloseOrBackAndTheMenuLeavesForTheTitle () {
		Player.Start ("Level1");
		Player.Do ("back", "wait 200");
		Assert.True (Player.Find ("PausePanel").transform.localPosition == new Vector3 (0, 0, -1));
		Assert.Null (Player.Find ("Interfaces"));
		// Unpaused, an enemy is out by frame 125, as the hut test shows. None after 200 paused
		// frames means the huts were stopped.
		Assert.Equal (0, Enemies ());
		Player.Do ("tap PauseSoundButton");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundOn"));
		Player.Do ("tap ClosePauseButton");
		Assert.False (Game.gamePaused);
		Assert.NotNull (Player.Find ("Interfaces"));
		// The second back closes the pause that the first one opened.
		Player.Do ("back", "wait 20", "back");
		Assert.False (Game.gamePaused);
		Player.Do ("wait 20", "back", "wait 20", "tap MenuPauseButton");
		Assert.True (Player.Printed ("ad: interstitial shown"));
		Assert.Equal ("TitleScreen", Application.loadedLevelName);
	}
}
