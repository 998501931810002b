namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Possible resolution types for an in-app purchase.
  /// </summary>
  public enum PurchaseResolutionType
  {
    /// <summary>
    /// The purchase failed to resolve.
    /// </summary>
    Failure,

    /// <summary>
    /// The purchase was successful.
    /// </summary>
    Success,

    /// <summary>
    /// The purchase was cancelled.
    /// </summary>
    Cancelled,

    /// <summary>
    /// The product is invalid (no corresponding product found).
    /// </summary>
    InvalidProduct
  }
}
