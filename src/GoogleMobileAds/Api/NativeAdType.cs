namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Alias for anything that can be used for Native ads. For now this is only custom native
    /// ads, but it may contain app install or content ads in the future.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom format native ad. Corresponds to a format ID defined in the AdMob UI.
        /// </summary>
        CustomTemplate
    }
}
