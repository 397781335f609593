namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Custom native template client.
    /// </summary>
    ///
    /// This is the interface that our SDK implement so that the Unity plugin
    /// can use.
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template identifier of the ad.
        /// </summary>
        /// <returns>The template identifier of the ad.</returns>
        string GetTemplateId();

        /// <summary>
        /// Returns an image asset for a given key represented as a byte array.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of available asset names.
        /// </summary>
        /// <returns>A list of available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the specified text asset, represented as a string.
        /// </summary>
        /// <returns>The text asset.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Notifies the server of a JavaScript click event (i.e. a click inside
        /// a WebView ad).
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Notifies the server of an impression.
        /// </summary>
        void RecordImpression();
    }
}
