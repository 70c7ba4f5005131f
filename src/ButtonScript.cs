/*
 * Swaps a button's sprite between normal and pressed looks on Press and Release; a sound button
 * first asks SoundButtonState to CheckState and picks the on or off pair from its state, where 0
 * selects the off sprites.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	public Sprite initSprite;
	public Sprite pressedSprite;
	public Sprite soundOn;
	public Sprite soundOnPress;
	public Sprite soundOff;
	public Sprite soundOffPress;
	public bool isSoundButton;	
	
	void Start () {
		
	}
	
	void Update () {
	
	}
		
	public void Release()
	{
		if (!isSoundButton) 
		{
			GetComponent<SpriteRenderer>().sprite = initSprite;
		} 
		
		else 
		{			
			GetComponent<SoundButtonState>().CheckState();
			
			if (GetComponent<SoundButtonState>().state == 0) {
				GetComponent<SpriteRenderer>().sprite = soundOff;
			} else {
				GetComponent<SpriteRenderer>().sprite = soundOn;
			}
			
		}
	}
	
	public void Press()
	{
		// Sound buttons overwrite this just below, so pressedSprite is seen only on ordinary
		// buttons.
		GetComponent<SpriteRenderer>().sprite = pressedSprite;
		
		if (isSoundButton) 
		{			
			GetComponent<SoundButtonState>().CheckState();
			
			if (GetComponent<SoundButtonState>().state == 0) {
				GetComponent<SpriteRenderer>().sprite = soundOffPress;
			} else {
				GetComponent<SpriteRenderer>().sprite = soundOnPress;
			}
			
		}
	}	
}
