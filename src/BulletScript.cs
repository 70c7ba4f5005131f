/*
 * Flies a projectile along its right axis once Spawn is called, and removes it beyond maxLifeDist
 * or on touching ground, an enemy or a hut; enemies and huts take damageDone through their own
 * GetDamage and GetDamageEffect.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	public float speed = 20f;
	private Vector3 initPos;
	public float maxLifeDist = 1.5f;
	public float damageDone = 10f;
	public bool spawned;
	public GameObject destroyPart;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Call this after the bullet is placed: until then Update neither moves nor range-checks it,
	/// and initPos is the point the range is measured from.
	/// </summary>
	public void Spawn ()
	
	{		
		initPos = transform.position;	
		spawned = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (spawned) {
			Move ();
			// Example: speed 20 and maxLifeDist 1.5 remove the bullet after about 0.075 seconds of
			// flight.
			if (Vector3.Distance (initPos, transform.position) > maxLifeDist) {
				Destroy (gameObject);
			}
		}
	}
	
	void Move ()
	
	{
		transform.Translate (transform.right * (Time.deltaTime * speed), Space.World);
	}
	
	void OnTriggerEnter2D (Collider2D other)
  {

		if (other.transform.gameObject.tag == "ground" || other.transform.gameObject.tag == "ground1") {
			GameObject temp = Instantiate (destroyPart) as GameObject;
			temp.transform.position = transform.position;
			Destroy (gameObject);

		}
		
		if (other.transform.gameObject.tag == "enemy1") {
			other.GetComponent<Enemy1Script> ().GetDamage (damageDone);
			other.GetComponent<Enemy1Script> ().GetDamageEffect (transform.position);
			GameObject.Find ("bulletSound").GetComponent<SoundPlayer> ().PlaySound ();
			Destroy (gameObject);
		}
		
		if (other.transform.gameObject.tag == "alienHut") {
			other.GetComponent<EnemyHut> ().GetDamage (damageDone);
			other.GetComponent<EnemyHut> ().GetDamageEffect (transform.position);
			Destroy (gameObject);
		}
  }
}
