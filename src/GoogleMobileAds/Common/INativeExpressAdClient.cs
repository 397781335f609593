namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Represents a client class for NativeExpressAdView.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// This event is fired when an ad is loaded successfully and it's ready to show.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// This event is fired when an ad fails to load.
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
        /// Creates a native express ad view.
        /// </summary>
        ///
        /// <param name="adUnitId">The Ad Unit Id.</param>
        ///
        /// <param name="adSize">The banner size of the ad.</param>
        ///
        /// <param name="position">The position of the ad.</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Sends an ad request on the view.
        /// </summary>
        /// <param name="request">An <see cref="AdRequest"/> to load an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the Native Express Ad on the view.
        /// </summary>
        void ShowNativeExpressAdView();
        /// <summary>
        /// Hides the Native Express Ad on the view.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the Native Express Ad view.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
