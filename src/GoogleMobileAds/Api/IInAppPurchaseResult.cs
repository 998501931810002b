namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Represents the result of an in-app purchase.
  /// </summary>
  public interface IInAppPurchaseResult
  {
    /// <summary>
    /// Gets the in-app purchase's product ID.
    /// </summary>
    /// <value>The product identifier.</value>
    string ProductId { get; }

    /// <summary>
    /// Signals that the item's purchase was finished for non-consumables. Used to make
    /// <c>InAppPurchaseResults</c> compatible with Unity Purchasing API
    /// (https://docs.unity3d.com/Manual/UnityIAP.html)
    /// </summary>
    void FinishPurchase();
  }
}
