using UnityEngine;

/// <summary>
/// Slides between its in and out positions, local to its parent.
/// </summary>
public class PanelMove : MonoBehaviour {

	public Vector3 inPos;
	public Vector3 outPos;
	public float speed = 40f;
	Vector3 toPos;
	bool moving;

	void Update () {
		if (moving) {
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, toPos, Time.deltaTime * speed);
			moving = transform.localPosition != toPos;
		}
	}

	public void SetMoveIn () {
		toPos = inPos;
		moving = true;
	}

	public void SetMoveOut () {
		toPos = outPos;
		moving = true;
	}

	public bool IsMoving () {
		return moving;
	}
}
