/*
 * Keeps the player's health, skin and shooting. Start finds GameManager, GetDamage shrinks the
 * health bar and sets gameOver at zero, and Shoot spends bullets through GameManager.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public float maxHealth = 100f;
	float currentHealth;
	public GameObject healthBar;
	public GameObject bullet;
	public Transform gunPoint;
	public GameObject shotSound;
	public Sprite[] skins;
	GameManager gameManager;

	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		currentHealth = maxHealth;
		// CurrentSkin is 1-based and defaults to 1, so a saved 3 selects skins[2].
		GetComponent<SpriteRenderer> ().sprite = skins [PlayerPrefs.GetInt ("CurrentSkin", 1) - 1];
	}

	public void GetDamage (float value) {
		currentHealth -= value;
		if (currentHealth <= 0) {
			// Clamping at 0 keeps the bar's scale from going negative.
			currentHealth = 0;
			gameManager.gameOver = true;
		}
		Vector3 toScale = healthBar.transform.localScale;
		toScale.x = currentHealth / maxHealth;
		healthBar.transform.localScale = toScale;
	}

	/// <summary>
	/// Fires one bullet along the player's facing, or pulses the ammo counter when none are left.
	/// </summary>
	public void Shoot () {
		if (gameManager.currentBullets > 0) {
			GameObject temp = Instantiate (bullet) as GameObject;
			temp.transform.position = gunPoint.position;
			temp.transform.rotation = transform.rotation;
			temp.GetComponent<BulletScript> ().Spawn ();
			gameManager.ConsumeBullets (1);
			shotSound.GetComponent<SoundPlayer> ().PlaySound ();
		} else {
			gameManager.PulseBullets ();
		}
	}
}
