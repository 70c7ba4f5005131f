using UnityEngine;

/// <summary>
/// Kept across scene loads, so the level-select screen finds it by name instead of creating
/// another.
/// </summary>
public class LoadScreen : MonoBehaviour {

	// Use this for initialization
	private void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}

	private void Start () {
	
	}
}
