namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender as set by an <see cref="AdRequest"/>.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Constant representing an unknown gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Constant representing a male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Constant representing a female gender.
        /// </summary>
        Female = 2,
    }
}
