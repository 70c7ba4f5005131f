using UnityEngine;

/// <summary>
/// The stick of the on-screen throttle. While it is out of its base, the player moves along stick
/// minus base and turns its right side that way.
/// </summary>
public class ThrottleScript : MonoBehaviour {

	public GameObject player;
	public GameObject throttleCont;
	public float radius = 0.6f;
	public float speed = 2f;
	bool moving;

	void Update () {
		if (moving) {
			Vector3 dir = transform.position - throttleCont.transform.position;
			dir.z = 0;
			if (dir.magnitude > 0) {
				player.transform.Translate (dir * (speed / radius * Time.deltaTime), Space.World);
				player.transform.rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg);
			}
		}
	}

	public void MoveThrottle (Vector3 worldPos) {
		Vector3 offset = worldPos - throttleCont.transform.position;
		offset.z = 0;
		transform.position = throttleCont.transform.position + Vector3.ClampMagnitude (offset, radius);
		moving = true;
	}

	public void EndMove () {
		transform.position = throttleCont.transform.position;
		moving = false;
	}
}
