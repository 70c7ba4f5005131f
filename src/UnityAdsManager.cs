/*
 * Greys out the watch button in any frame where no "rewardedVideo" ad is ready. When a shown video
 * plays to the end, it credits coins through the TitleScreen on the title object.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsManager : MonoBehaviour {
	
	public GameObject watchButton;
	public GameObject title;

	// Update is called once per frame
	void Update () {
		if (IsVideoReady () == true) {
			watchButton.GetComponent<SpriteRenderer>().color = Color.white;
		} else {
			watchButton.GetComponent<SpriteRenderer>().color = Color.gray;
		}
	}

	public bool IsVideoReady() {
		if (Advertisement.IsReady ("rewardedVideo")) {
			return true;
		}
		return false;
	}

	public void ShowRewardedAd()
	{
		// Checks readiness again because the ad may have stopped being available since the caller
		// checked.
		if (Advertisement.IsReady("rewardedVideo")) {
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	/// <summary>
	/// Only a finished video pays, through GetWatchCoins (100 coins); a skipped or failed video
	/// only logs a message.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			title.GetComponent<TitleScreen>().GetWatchCoins();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}


	
}
