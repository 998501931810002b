/*
 * Internal contract that each platform's banner must fulfil. The view is created with an ad unit
 * ID, a size and a screen position, and is then loaded, shown, hidden and finally destroyed.
 * Results of loading and of the user's interaction with the ad are reported through its events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is a basic internal interface for the ads.  Each platform will provide its own
    // implementation in <Platform>Client.cs.
    internal interface IBannerClient
    {
        /// <summary>
        /// These events pass plain EventArgs with no data; only the failure event has its own
        /// argument type.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a new BannerView, specifying the ad unit ID, size and position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads a new Ad. 
        void LoadAd(AdRequest request);

        // Show the ad.
        void ShowBannerView();

        // Hide the ad.
        void HideBannerView();

        // Destroy the ad and free resources.
        void DestroyBannerView();

    }

}
