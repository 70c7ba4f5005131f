namespace Facebook.Unity.Example
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Initialises the SDK once, shares the game's link, and pays the share coins when the share
    /// completes.
    /// </summary>
    public class ShareFacebook : MonoBehaviour
    {
        public string shareLink = "https://play.google.com/store/apps/details?id=com.example.alienwar";

        public void InitFB()
        {
            if (FB.IsInitialized)
            {
                this.ShareLink();
            }
            else
            {
                FB.Init(this.ShareLink);
            }
        }

        private void ShareLink()
        {
            FB.ShareLink(new Uri(this.shareLink), callback: this.HandleResult);
        }

        private void HandleResult(IShareResult result)
        {
            if (result.Error == null && !result.Cancelled)
            {
                GameObject.Find("TitleScreen").GetComponent<TitleScreen>().GetShareCoins();
            }
        }
    }
}
