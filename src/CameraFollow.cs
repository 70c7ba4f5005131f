/*
 * Eases the camera toward the player each frame while GameManager reports a started game that is
 * not paused, done or over.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public GameObject player;
	public float speed = 2;
	Vector3 currentPos;
	Vector3 initPos;	
	GameObject gameManager;
	bool gameStarted;
	bool gamePaused;
	bool gameDone;
	bool gameOver;							

	void Start () {
		gameManager = GameObject.Find("GameManager");
		initPos = transform.position;
	}

	void GetGameState () {
		
		gameStarted = gameManager.GetComponent<GameManager>().gameStarted;
		gamePaused = gameManager.GetComponent<GameManager>().gamePaused;
		gameDone = gameManager.GetComponent<GameManager>().gameDone;
		gameOver = gameManager.GetComponent<GameManager>().gameOver;
	}
	
	void Update () {
		GetGameState ();
		
		if (gameStarted && !gameDone && !gamePaused && !gameOver) {
			Follow ();
		}		
	}

	void Follow () {
		currentPos = transform.position;
		Vector3 toPos = player.transform.position;
		// Keeps the camera's own starting depth instead of the player's z.
		toPos.z = initPos.z;
		// At speed 2 and 60 fps each frame closes about 3% of the gap, so the camera trails and
		// slows as it nears the player.
		currentPos = Vector3.Lerp(currentPos, toPos, Time.deltaTime * speed);
  	transform.position = currentPos;
	}


}
