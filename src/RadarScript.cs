using UnityEngine;

/// <summary>
/// Enemies farther than outLimit on either axis stay off the radar; inLimit scales the marker's
/// 0..1 offset down to the radar's size.
/// </summary>
public class RadarScript : MonoBehaviour {

	public float outLimit = 6f;
	public float inLimit = 1f;
}
