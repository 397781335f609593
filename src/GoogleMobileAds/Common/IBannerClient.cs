namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Client for the BannerView.
    /// </summary>
    internal interface IBannerClient
    {
        /// <summary>
        /// This event is fired when an ad is loaded and is ready to show.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// This event is fired if an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// This event is fired if an ad opens an overlay that covers the screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// This event is fired when an ad that has covered the screen closes.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// This event is fired when an ad is leaving the current application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates a banner view.
        /// </summary>
        /// <param name="adUnitId">The Ad Unit Id.</param>
        /// <param name="adSize">The banner size of the ad.</param>
        /// <param name="position">The position of the banner.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Sends an ad request.
        /// </summary>
        /// <param name="request">An ad request to be sent for loading an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the ad on the view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the ad from the view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
