namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Represents an in-app purchase processor for in-app purchases that are initiated on Unity
  /// <c>UnityEngine.UI.Button</c> and <c>ICustomNativeTemplateAd</c> instances.
  /// </summary>
  public interface ICustomInAppPurchaseProcessor
  {
    /// <summary>
    /// Process the result of an in-app purchase using the Unity Purchasing API
    /// (https://docs.unity3d.com/Manual/UnityIAP.html).
    /// </summary>
    /// <param name="purchase">In-app purchase that was initiated on
    /// <c>UnityEngine.UI.Button</c> or <c>ICustomNativeTemplateAd</c> instance.</param>
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }
}
