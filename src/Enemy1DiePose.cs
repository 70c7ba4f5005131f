/*
 * Fades its sprite by speed alpha per second and destroys the object before alpha would reach
 * zero; at 0.5 from full opacity that takes about two seconds.
 */
using UnityEngine;

public class Enemy1DiePose : MonoBehaviour {
	
	Color thisColor;
	public float speed = 0.5f;
	
	void Start () {
		thisColor = GetComponent<SpriteRenderer>().color;
	}
	
	void Update () {
		if (thisColor.a - Time.deltaTime * speed > 0) 			
		{			
			thisColor.a -= Time.deltaTime * speed;	
			GetComponent<SpriteRenderer>().color = thisColor;
		} 
		else 
		{
			Destroy(gameObject);
		}
	}

}
