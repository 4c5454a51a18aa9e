namespace GoogleMobileAds.Common
{
    // Provides an interface for interacting with the platform specific
    // MobileAds and MobileAdsSettings classes.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes this application's ad app id.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Volume from 0 (silent) to 1 (full).
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Has effect only on iOS.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
