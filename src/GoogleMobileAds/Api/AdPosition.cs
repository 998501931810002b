namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad's position on the screen of the device.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// An ad positioned at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// An ad positioned at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// An ad positioned at the top-left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// An ad positioned at the top-right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// An ad positioned at the bottom-left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// An ad positioned at the bottom-right corner of the screen.
        /// </summary>
        BottomRight,
    }
}
