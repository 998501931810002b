namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Represents an in-app purchase. Used to share purchase-related information between
  /// an <c>UnityEngine.UI.Button</c> and an <c>ICustomInAppPurchaseProcessor</c>.
  /// </summary>
  public interface ICustomInAppPurchase
  {
    /// <summary>
    /// Gets the purchase's product ID.
    /// </summary>
    /// <value>The product identifier.</value>
    string ProductId { get; }

    /// <summary>
    /// Records whether a purchase was successful by resolving the in-app purchase.
    /// </summary>
    /// <param name="resolution">Whether the purchase was successful.</param>
    void RecordResolution(PurchaseResolutionType resolution);
  }
}
