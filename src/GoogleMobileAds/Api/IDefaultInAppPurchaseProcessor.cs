/*
 * Declares what a processor of completed in-app purchases must supply: a handler for each finished
 * result, a yes-or-no check that a product ID names a valid product, and a read-only licence key
 * string. The interface holds no state of its own, so each implementer decides which IDs are valid
 * and what to do with a finished purchase.
 */
namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Represents an in-app purchase processor for inapp purchases that are initiated on the remote
  /// device.
  /// </summary>
  public interface IDefaultInAppPurchaseProcessor
  {
    /// <summary>
    /// Process the result of a successful in-app purchase using the Unity Purchasing API
    /// (https://docs.unity3d.com/Manual/UnityIAP.html).
    /// </summary>
    /// <param name="result">An in-app purchase result that was initiated on the remote device.
    /// </param>
    void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

    /// <summary>
    /// Returns true if the in-app purchase ID corresponds to a valid product.
    /// </summary>
    /// <param name="sku">In-app purchase ID.</param>
    /// <returns><c>true</c>, if in-app purchase ID corresponds to a valid product, <c>false</c>
    /// otherwise.</returns>
    bool IsValidPurchase(string sku);

    /// <summary>
    /// Base64 encoded Google Play licence key.
    /// Only needed for Google Play receipt validation (https://developer.android.com/google/play/billing/billing_library_overview.html#ReceiptValidation).
    /// </summary>
    string AndroidPublicKey {
      // Get-only, so callers can read the key but can never set it through this interface.
      get;
    }
  }
}
