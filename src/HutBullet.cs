/*
 * Moves a projectile only after Spawn records its start point. Each frame it travels along its
 * mirrored right axis and is destroyed once it has gone farther than maxLifeDist, or when it hits
 * the player (dealing damageDone) or ground.
 */
using UnityEngine;

public class HutBullet : MonoBehaviour
{

	public float speed = 20f;
	public float maxLifeDist = 1.5f;
	public bool spawned;
	Vector3 initPos;
	public float damageDone=10;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void Spawn ()
	{
		initPos = transform.position;
		spawned = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (spawned) {
			Move ();

			if (Vector3.Distance (initPos, transform.position) > maxLifeDist) {
				Destroy (gameObject);	
			}
		}
	}

	void Move ()
	{
		Vector3 targetDirectionRight = transform.right;
		// Negating x reverses horizontal travel: with no rotation it moves toward -x at speed
		// world units per second.
		targetDirectionRight.x *= -1;
		transform.Translate (targetDirectionRight * Time.deltaTime * speed,Space.World);
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.transform.gameObject.tag == "Player") {
			// Damage goes to the object found by the name "Player", not to the collider that was
			// hit.
			GameObject.Find ("Player").GetComponent<PlayerScript> ().GetDamage (damageDone);
			Destroy (this.gameObject);
		}

		if (other.transform.gameObject.tag == "ground" || other.transform.gameObject.tag == "ground1") {
			Destroy (gameObject);
		}
	}
}
