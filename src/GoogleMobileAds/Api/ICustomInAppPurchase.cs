namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a purcahse that occurs during a custom native template ad.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The identifier for the product involved in this in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the in-app purchase resolution
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
