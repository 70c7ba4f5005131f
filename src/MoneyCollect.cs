using UnityEngine;

/// <summary>
/// Flies to the money counter, or to the ammo counter unless isMoney, and then goes away.
/// </summary>
public class MoneyCollect : MonoBehaviour {

	public bool isMoney;
	public float speed = 8f;
	GameObject target;

	void Start () {
		GameManager gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		target = isMoney ? gameManager.moneyObj : gameManager.ammoObj;
	}

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.transform.position, Time.deltaTime * speed);
		if (Vector3.Distance (transform.position, target.transform.position) < 0.05f) {
			Destroy (gameObject);
		}
	}

	public void SetMoneyValue (int value) {
		GetComponent<TextMesh> ().text = "+" + value.ToString ();
	}
}
