namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Interface for setting up a default handler for in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This method is called when in-app billing has finished processing
        /// a purchase. The result will contain a complete success or a failure for any reason.
        /// </summary>
        /// <param name="result">Represents a purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        
        /// <summary>
        /// This method is called to determine whether the given product is a valid
        /// purchase to be made using the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="sku">Denotes a unique product.</param>
        /// <returns>true if the current purchase can be made.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key. This key can be found on the
        /// "Services &amp; APIs" page of the Google Play Developer Console, and is used by the SDK
        /// to verify that purchases were made and signed by Google
        /// (https://developer.android.com/distribute/best-practices/launch/transactions-signing.html).
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
