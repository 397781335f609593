using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event arguments passed when an <c>IAd</c> fails to load.
    /// To learn more about <c>IAd</c> fail to load events,
    /// see <a href="https://developers.google.com/mobile-ads-sdk/docs/admob/ios/banner#receiving_ad_callbacks">
    /// Receiving Ad Callbacks</a>.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a message describing the problem that occurred.
        /// </summary>
        public string Message { get; set; }
    }
}
