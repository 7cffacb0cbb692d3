using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Events follow the banner from loading through opening, closing or leaving the app.
    /// </summary>
    internal interface IBannerClient
    {
        // Ad event fired when the banner ad has loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when the banner ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when the banner ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when the banner ad exits after a click.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the banner ad causes the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        /// <summary>
        /// Places the banner at explicit x and y coordinates instead of an AdPosition anchor.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
