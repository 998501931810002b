namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// These are the native ad types that the SDK should request from the primary ad network
    /// when mediation is configured in the AdMob or the Ad Manager console.
    /// For more detailed mediation guides, please check AdMob/Ad Manager documentation.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Set to true if you would like to support receving Custom Template Ads in Unity.
        /// <seealso cref="CustomNativeTemplate"/>
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// Reserved for future use.
        /// </summary>
        public bool AppInstallAd;

        /// <summary>
        /// Reserved for future use.
        /// </summary>
        public bool ContentAd;
    };
}
