/*
 * Switches a level button between a locked look (buy panel, lock icon, gray tint, price) and an
 * unlocked look, with a separate check icon to mark a selection.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour
{

	public GameObject buyPanel;
	public GameObject checkIcon;
	public GameObject lockIcon;
	public GameObject priceText;
	public GameObject buyButton;
	public int price;
	GameObject levelSelect;

	// Use this for initialization
	void Start ()
	{
		levelSelect = GameObject.Find ("LevelSelect");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetLocked ()
	{
		buyPanel.SetActive (true);
		checkIcon.SetActive (false);
		lockIcon.SetActive (true);
		GetComponent<SpriteRenderer> ().color = Color.gray;
		priceText.GetComponent<TextMesh> ().text = price.ToString ();
	}

	public void SetUnlocked ()
	{
		buyPanel.SetActive (false);
		checkIcon.SetActive (false);
		// Unlocking also hides the check icon, so SetChecked must come after SetUnlocked.
		lockIcon.SetActive (false);
		GetComponent<SpriteRenderer> ().color = Color.white;
	}

	public void SetUnchecked ()
	{
		checkIcon.SetActive (false);
	}

	public void SetChecked ()
	{
		checkIcon.SetActive (true);
	}
}
