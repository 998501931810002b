using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This a client interface for a native custom template ad. Each supported platform will provide
    // an implementation for this interface.
    internal interface ICustomNativeTemplateClient
    {
        // Gets the custom native template ad ID.
        string GetTemplateId();

        // Gets an image asset as a byte[].
        byte[] GetImageByteArray(string key);

        // Gets the available asset asset names.
        List<string> GetAvailableAssetNames();

        // Gets a string asset.
        string GetText(string key);

        // Perform a click on an asset.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
