/*
 * Pulse jumps the scale to pulseScale times the Start scale, and each Update eases it back toward
 * that scale.
 */
using UnityEngine;

public class PulseEffect : MonoBehaviour {

	public float pulseScale = 1.3f;
	public float speed = 8f;
	Vector3 initScale;

	void Start () {
		initScale = transform.localScale;
	}

	void Update () {
		transform.localScale = Vector3.Lerp (transform.localScale, initScale, Time.deltaTime * speed);
	}

	public void Pulse () {
		transform.localScale = initScale * pulseScale;
	}
}
