// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): interstitials that load at once (none while offline) and show once.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        /// <summary>Cleared by Host.Reset; a test may set it to have loads fail, as on a device offline.</summary>
        public static bool offline { get; set; }
        public void LoadAd(AdRequest request) => loaded = !offline;
        public bool IsLoaded() => loaded;
        public void Show() => loaded = false;
        public void Destroy() => loaded = false;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }
}
