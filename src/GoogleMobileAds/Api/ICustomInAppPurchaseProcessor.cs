namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface that gets a callback when a purchase is made inside a custom native template ad.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// This method is called when an in-app purchase occurs in a custom native
        /// template ad.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
