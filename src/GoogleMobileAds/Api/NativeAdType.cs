namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the types of native ads. Currently, the only type of
    /// native ad that is supported is one built using custom templates.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Advanced native ad type built using custom templates
        /// </summary>
        CustomTemplate
    }
}
