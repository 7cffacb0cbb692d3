using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInterstitialClient
    {
        // Ad event fired when the interstitial ad has loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when the interstitial ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when the interstitial ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when the interstitial ad exits after a click.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the interstitial ad causes the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// LoadAd takes only the request. The ad unit id must therefore be given here, before
        /// loading.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);
        /// <summary>
        /// Lets callers check that an ad has loaded before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
