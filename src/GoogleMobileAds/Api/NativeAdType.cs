namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The type of native ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom template native ad.
        /// </summary>
        CustomTemplate
    }
}
