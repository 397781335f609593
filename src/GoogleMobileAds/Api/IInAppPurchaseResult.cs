namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a purchase event made using the Google Mobile Ads SDK
    /// dispatched via the default purchase event handler.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the ID of the purchased product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// This method is called to indicate that in-app billing has finished
        /// processing this purchase (this may result in the purchase being
        /// consumed, in which case another purchase for this item may not be
        /// allowed).
        /// </summary>
        void FinishPurchase();
    }
}
