namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Client for the AdLoader.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// This event is fired when an Ad was load successfully by the AdLoader object.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// This event is fired when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Sends a request to Google to load an AdLoader.
        /// </summary>
        /// <param name="request">A <see cref="AdRequest" />
        /// from where the AdLoader parameters are set.</param>
        void LoadAd(AdRequest request);
    }
}
