using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    // Allows new native ad formats from Play Services SDK to be supported in the
    // plugin. This interface corresponds to
    // com.google.android.gms.ads.formats.AdLoader (Android) and GADAdLoader
    // (iOS). IAdLoaderClient handles the creation of native ads and
    // relaying of the pertinent native ad lifecycle events.
    //
    // When the plugin is initialized, an existing native ad is being displayed, or
    // an ad is loading an IAdLoaderClient should be in place to receive any native
    // ad lifecycle events.
    //
    // Event handlers are expected to choose between the protocols supported by
    // themselves and the AdLoaderClient and use the abstractions of those clients.
    // The primary reason for existence of this CustomNativeTemplateClient interface is
    // to cleanly support the single CustomNativeTemaplate event handler without having a
    // mix between abstract types and the platform specific CustomNativeTemplateAd
    // implementations.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a LoadAd request fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom template ad is ready. The event args carry the ad to query.
        /// </summary>
        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// The result arrives only through one of the two events above, not as a return value.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
