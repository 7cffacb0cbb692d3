using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Assets are read by string key, and GetAvailableAssetNames lists the valid keys.
    /// GetImageByteArray and GetText return null when the key names an asset of the other type.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {

        // GetTemplateId returns the template id associated with this custom
        // native template ad.
        string GetTemplateId();

        // GetImageByteArray returns the image asset with the provided key. If the
        // key does not correspond to an image asset, null will be returned. Any
        // image returned from this method will be stored in memory.
        byte[] GetImageByteArray(string key);

        // Returns the valid asset keys handled by the GoogleMobileAds SDK.
        List<string> GetAvailableAssetNames();

        // GetText returns a string value which is mapped to the string asset
        // with the provided key. If the key does not correspond to a string
        // asset, null will be returned.
        string GetText(string key);

        // PerformClick performs a click on the view associated with the
        // key provided.
        void PerformClick(string assetName);

        // RecordImpression notifies the GoogleMobileAds SDK that an impression
        // has occurred for this custom native ad.
        void RecordImpression();
    }
}
