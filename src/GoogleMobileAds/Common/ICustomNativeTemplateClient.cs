#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Defines a common background object to be used between different GMA Unity
    ///     platform implementations to create or load a NativeAd.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        ///     Gets the template identifier.
        /// </summary>
        /// <returns>The template Unity identifier.</returns>
        string GetTemplateId();

        // Returns the byte array associated with the given key from the native ad.
        byte[] GetImageByteArray(string key);

        // Returns all the available keys in the custom native template ad.
        List<string> GetAvailableAssetNames();

        // Returns the string text associated with the given key from the native ad.
        string GetText(string key);

        // Records an impression with the backend and invokes the clickhandler that was
        // passed when the NativeAd was constructed.
        void PerformClick(string assetName);

        // Records an impression event with the backend.
        void RecordImpression();
    }
}
