using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface INativeExpressAdClient
    {
        // Ad event fired when the native express ad has loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when the native express ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when the native express ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when the native express ad exits after a click.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the native express ad causes the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Places the view at a fixed anchor. The next overload takes x and y coordinates instead.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
        /// <summary>
        /// Takes no unit id or size. Those come from CreateNativeExpressAdView, so the view must be
        /// created before this call.
        /// </summary>
        void LoadAd(AdRequest request);
        void ShowNativeExpressAdView();
        void HideNativeExpressAdView();
        void DestroyNativeExpressAdView();
    }
}
