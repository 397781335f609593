namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the types of in-app purchase resolutions.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// An unsuccessful purchase.
        /// </summary>
        Failure,

        /// <summary>
        /// A successful purchase. Always verify purchases before granting access to any app features.
        /// </summary>
        Success,

        /// <summary>
        /// A purchase that was cancelled by the player.
        /// </summary>
        Cancelled,

        /// <summary>
        /// An unsuccessful purchase made for an invalid SKU.
        /// </summary>
        InvalidProduct
    }
}
