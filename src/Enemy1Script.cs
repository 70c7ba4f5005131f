/*
 * Drives a melee enemy that, while GameManager reports a running game, hops toward the player,
 * bites on a timer when close, and shows as a blip on the radar. Jump sets up each hop once;
 * DoJump waits waitJumpTimeMax, then plays it out frame by frame and clears jumping on landing so
 * the next Jump can take a new target. GetDamage updates the health bar and, at zero health,
 * spawns death effects, pays money, counts the kill and removes the enemy with its blip.
 */
using UnityEngine;

public class Enemy1Script : MonoBehaviour {

	public float speed = 2f;
	public float rotateSpeed = 0.008f;
	Vector3 currentPos;
	public GameObject skin;
	float currentHealth;
	public float maxHealth = 100f;
	/// <summary>
	/// Starts true, so the enemy acts without a Spawn call; Spawn also refills health and the bar.
	/// </summary>
	bool spawn = true;
	GameObject gameManager;
	GameObject player;
	Vector3 playerPos;
	public bool gameStarted;
	public bool gamePaused;
	public bool gameDone;
	public bool gameOver;
	
	public GameObject healthBar;
	
	public float damageTimer;
	public float damageTimerMax = 0.5f;
	public GameObject damageEffect;

	public GameObject dieEffect;

	public GameObject onRadar;
	Vector3 onRadarPos;
	public GameObject radar;
	float radarLimit;
	float xDist;
	float yDist;

	public float hitDist = 0.35f;
	public bool canDealDamage;
	public GameObject setDamageSound;
	public Transform setDamagePoint;
	public float damageDone = 4f;
	public GameObject dagameEffect;

	public Transform enemyHut;

	public GameObject diePose;
	public GameObject dieSound;

	public int moneyValue = 1;
	public GameObject moneyCollect;

	public bool isSpider;
	public Vector3 jumpPos;
	public Vector3 jumpingScale = Vector3.one;
	public float jumpScaleSpeed = 2f;
	public float jumpSpeed = 2f;	
	bool jumping;
	Vector3 initJumpPos;
	Vector3 initJumpScale;
	public float waitJumpTimeMax = 1.5f;
	float waitJumpTime;

	void Start () {
		gameManager = GameObject.Find ("GameManager");
		player = GameObject.Find ("Player");
		radar = GameObject.Find ("Radar");
		radarLimit = radar.GetComponent<RadarScript> ().outLimit;
		currentHealth = maxHealth;
		// Parenting the blip to the radar makes the localPosition set in CheckRadar relative to
		// the radar.
		onRadar.transform.parent = radar.transform;
		onRadar.SetActive (false);
	}
	
	void Update () {
		if (spawn) {
			GetGameState ();

			if (!gameDone && !gamePaused && gameStarted && !gameOver) {
				healthBar.SetActive (true);				
				// Bites while the player is within hitDist, and jumps at the player while out of reach.
				canDealDamage = Vector3.Distance (transform.position, player.transform.position) < hitDist;
				if (!canDealDamage) {
					// Jump ignores calls while a hop is under way, so the target is taken only at
					// the start of each hop and the enemy lands where the player was then.
					Jump (player.transform.position);
				}
				CheckDealDamage ();
				
				CheckRadar ();

				if (jumping) {
					DoJump ();
				}
			}
			else {
				healthBar.SetActive (false);
			}
		}
	}

	void DoJump ()
	
	{
		// Example: with waitJumpTimeMax 1.5 the enemy holds still about 1.5 seconds after Jump,
		// counting in the else branch, before moving.
		if (waitJumpTime + Time.deltaTime > waitJumpTimeMax) {			
			currentPos = transform.position;
			Vector3 toScale = transform.localScale;		
			// Over the first half of the path the scale eases toward jumpingScale, over the second
			// half back to initJumpScale.
			if (Vector3.Distance (currentPos, initJumpPos) < (Vector3.Distance (initJumpPos, jumpPos) / 2)) {
				toScale = Vector3.Lerp (toScale, jumpingScale, Time.deltaTime * jumpSpeed);
			} else {
				toScale = Vector3.Lerp (toScale, initJumpScale, Time.deltaTime * jumpSpeed);
			}			
			
			// Within 0.05 units it snaps onto the target, restores the exact scale and starts the
			// attack animation, ending the hop.
			if (Vector3.Distance (currentPos, jumpPos) < 0.05f) {
				currentPos = jumpPos;
				jumping = false;
				toScale = initJumpScale;
				skin.GetComponent<Enemy1Skin> ().SetAttack ();
			} else {
				// At jumpSpeed 2 this covers 2 units per second and never passes the target.
				currentPos = Vector3.MoveTowards (currentPos, jumpPos, Time.deltaTime * jumpSpeed);
				
			}
			
			Rotate (jumpPos);
			
			transform.position = currentPos;
			transform.localScale = toScale;
		} else {			
			waitJumpTime += Time.deltaTime;
		}
	}
	
	public void Jump (Vector3 toPos)

	{
		if (!jumping) {
			jumpPos = toPos;
			initJumpPos = transform.position;
			initJumpScale = transform.localScale;
			waitJumpTime = 0;
			jumping = true;
			skin.GetComponent<Enemy1Skin> ().SetStop ();
		}
	}
	
	public void Rotate (Vector3 rot)
	{
		float angle = GetAnglePoints (transform.position, rot);
		// Example: a target straight along +x gives angle 0, so the skin turns toward a z rotation
		// of -270, the same as 90 degrees.
		skin.transform.rotation = Quaternion.Lerp(skin.transform.rotation, 
			Quaternion.Euler(0,0,angle - 270), Time.time * rotateSpeed);
	}
	
	public void GetDamage (float value)
	
	{		
		// A second hit in the frame of death finds it already dead, and the death is paid once.
		if (currentHealth <= 0) {
			return;
		}
		currentHealth -= value;
		
		if (currentHealth <= 0) {		
			
			GameObject temp = Instantiate(dieEffect) as GameObject;
			temp.transform.position = transform.position;
			
			// enemyHut is optional; when set, its currentEnemies count drops by one.
			if (enemyHut != null) {				
				enemyHut.GetComponent<EnemyHut>().currentEnemies--;
			}
			
			GameObject temp1 = Instantiate(diePose) as GameObject;
			temp1.transform.position = transform.position;
			
			GameObject temp2 = Instantiate(moneyCollect) as GameObject;
			// Keeps the money prefab's own z, and parenting to the main camera makes it move with
			// the view afterward.
			temp2.transform.position = new Vector3(transform.position.x,transform.position.y,temp2.transform.position.z);
			temp2.transform.parent = Camera.main.transform;
			temp2.GetComponent<MoneyCollect>().isMoney = true;
			temp2.GetComponent<MoneyCollect>().SetMoneyValue(moneyValue);			
			gameManager.GetComponent<GameManager>().GetMoney(moneyValue);

			GameObject dieSound1 = Instantiate(dieSound) as GameObject;
			dieSound1.transform.position = transform.position;
			dieSound1.GetComponent<SoundPlayer>().PlaySound();

			gameManager.GetComponent<GameManager>().enemiesKilled += 1;

			Destroy(onRadar);
			Destroy(gameObject);
		}
		
		SetHealthBar ();
	}
	
	public void GetDamageEffect (Vector3 pos)
	
	{		
		GameObject temp = Instantiate(damageEffect) as GameObject;
		temp.transform.position = pos;
	}
	
	void GetGameState ()
	
	{
		
		gameStarted = gameManager.GetComponent<GameManager>().gameStarted;
		gamePaused = gameManager.GetComponent<GameManager>().gamePaused;
		gameDone = gameManager.GetComponent<GameManager>().gameDone;
		gameOver = gameManager.GetComponent<GameManager>().gameOver;
	}
	
	void CheckDealDamage ()
	
	{
		
		if (canDealDamage) {			
			
			// Example: with damageTimerMax 0.5 at 60 fps a bite lands about every 30 frames in
			// reach; out of reach the timer keeps its count.
			if (damageTimer + Time.deltaTime < damageTimerMax) {
				damageTimer += Time.deltaTime;				
			} 
			
			else {				
				damageTimer = 0;
				setDamageSound.GetComponent<SoundPlayer>().PlaySound();
				player.GetComponent<PlayerScript>().GetDamage(damageDone);	
				
				// Damage and sound come with every bite, but the attack animation and effect start
				// only when none is playing.
				if (!skin.GetComponent<Enemy1Skin>().attack) {					
					skin.GetComponent<Enemy1Skin>().SetAttack ();
					
					GameObject temp = Instantiate(damageEffect) as GameObject;
					temp.transform.position = setDamagePoint.position;
				}

			}
		}

		else {
			// Out of reach the skin returns to idle, which also clears its attack flag.
			skin.GetComponent<Enemy1Skin>().SetIdle ();
		}
		
	}
	
	void CheckRadar ()
	
	{
		
		currentPos = transform.position;
		playerPos = player.transform.position;
		onRadarPos = Vector3.zero;
				
		// Gaps are per axis, so the blip shows only inside a square of half-width radarLimit
		// around the player.
		float xDist = Mathf.Abs (currentPos.x - playerPos.x);
		float yDist = Mathf.Abs (currentPos.y - playerPos.y);
		
		if (xDist < radarLimit && yDist < radarLimit) {
			
			// Example: radarLimit 10, an x gap of 5 and inLimit 2 give 0.25 local units; the sign
			// is set below from which side the enemy is on.
			onRadarPos.x = xDist / radarLimit;
			onRadarPos.y = yDist / radarLimit;
			
			onRadarPos.x /= radar.GetComponent<RadarScript>().inLimit;
			onRadarPos.y /= radar.GetComponent<RadarScript>().inLimit;
			
			if (currentPos.x < playerPos.x) {
				onRadarPos.x = -onRadarPos.x;
			}
			
			if (currentPos.y < playerPos.y) {
				onRadarPos.y = -onRadarPos.y;
			}
			
			onRadar.SetActive (true);
			onRadar.transform.localPosition = onRadarPos;			
		} 
		
		else {
			onRadar.SetActive (false);
		}
	}
	
	public void Spawn ()
	
	{
		currentHealth = maxHealth;
		SetHealthBar ();
		spawn = true;
	}
	
	void SetHealthBar ()
	
	{		
		Vector3 toScale = healthBar.transform.localScale;
		// Example: 30 of 100 health gives the bar an x scale of 0.3.
		toScale.x = currentHealth / maxHealth;
		healthBar.transform.localScale = toScale;		
	}
	
	float GetAnglePoints (Vector3 pos1, Vector3 pos2) {
		float dx = pos2.x - pos1.x;
		float dy = pos2.y - pos1.y;
		// Atan2 gives -π to π, so the result runs from -180 to 180 degrees, 0 meaning pos2 lies
		// along +x from pos1.
		float rad = Mathf.Atan2(dy, dx);		
		float deg = rad *180 / Mathf.PI;
		return deg;
	}

}
