using UnityEngine;

/// <summary>
/// Buys the coin kit; _processingPayment stays true until the store answers.
/// </summary>
public class ShopDemo : MonoBehaviour {

	public GameObject title;
	public string kitId = "coin_kit";
	public bool _processingPayment;

	public void PurchaseKit () {
		_processingPayment = true;
		InAppStore.Purchase (kitId, OnPurchase);
	}

	void OnPurchase (bool paid) {
		_processingPayment = false;
		if (paid) {
			title.GetComponent<TitleScreen> ().GetPurchaseCoins ();
		}
	}
}
