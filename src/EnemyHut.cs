/*
 * Runs a hut while the game manager reports the game started and not paused, done or over. One
 * timer spawns a copy of enemy at the hut while currentEnemies is below maxEnemies; another fires
 * a hut bullet at the player whenever the player is within fireDist. Start needs objects named
 * GameManager and Player. GetDamage lowers health, rescales the bar and destroys the hut at zero.
 */
using UnityEngine;

/// <summary>
/// During play, spawns enemies at itself up to maxEnemies and fires at the player within fireDist;
/// destroyed when its health runs out.
/// </summary>
public class EnemyHut : MonoBehaviour {

	public float maxHealth = 50f;
	float currentHealth;
	public GameObject healthBar;
	public GameObject damageEffect;
	public GameObject dieEffect;

	public GameObject enemy;
	public int maxEnemies = 2;
	public int currentEnemies;
	public float spawnTimerMax = 2f;
	float spawnTimer;

	public GameObject hutBullet;
	public float fireDist = 1.8f;
	public float fireTimerMax = 1f;
	float fireTimer;

	GameManager gameManager;
	GameObject player;

	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		player = GameObject.Find ("Player");
		currentHealth = maxHealth;
	}

	void Update () {
		if (gameManager.gameStarted && !gameManager.gamePaused && !gameManager.gameDone && !gameManager.gameOver) {
			if (currentEnemies < maxEnemies) {
				// A timer counts only while adding this frame's time keeps it below the maximum;
				// otherwise it resets to 0 and acts, dropping the remainder. With spawnTimerMax 2
				// and frames of 0.5, it reads 0.5, 1 and 1.5, then spawns on the fourth frame.
				if (spawnTimer + Time.deltaTime < spawnTimerMax) {
					spawnTimer += Time.deltaTime;
				} else {
					spawnTimer = 0;
					SpawnEnemy ();
				}
			}

			Vector3 toPlayer = player.transform.position - transform.position;
			if (toPlayer.magnitude < fireDist) {
				if (fireTimer + Time.deltaTime < fireTimerMax) {
					fireTimer += Time.deltaTime;
				} else {
					fireTimer = 0;
					Fire (toPlayer);
				}
			}
		}
	}

	void SpawnEnemy () {
		GameObject temp = Instantiate (enemy) as GameObject;
		temp.name = "Enemy";
		temp.transform.position = transform.position;
		temp.GetComponent<Enemy1Script> ().enemyHut = transform;
		currentEnemies += 1;
	}

	void Fire (Vector3 toPlayer) {
		GameObject temp = Instantiate (hutBullet) as GameObject;
		temp.transform.position = transform.position;
		// HutBullet flies along its right side mirrored in x, so the angle is taken from -x.
		temp.transform.rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (toPlayer.y, -toPlayer.x) * Mathf.Rad2Deg);
		temp.GetComponent<HutBullet> ().Spawn ();
	}

	public void GetDamage (float value) {
		// Destroy takes effect only at the end of the frame, so without this check a second hit in
		// the same frame would spawn a second die effect.
		if (currentHealth <= 0) {
			return;
		}
		currentHealth -= value;

		if (currentHealth <= 0) {
			GameObject temp = Instantiate (dieEffect) as GameObject;
			temp.transform.position = transform.position;
			Destroy (gameObject);
		}

		Vector3 toScale = healthBar.transform.localScale;
		// With maxHealth 50 and 20 damage taken, the bar's x scale becomes 0.6.
		toScale.x = currentHealth / maxHealth;
		healthBar.transform.localScale = toScale;
	}

	public void GetDamageEffect (Vector3 pos) {
		GameObject temp = Instantiate (damageEffect) as GameObject;
		temp.transform.position = pos;
	}
}
