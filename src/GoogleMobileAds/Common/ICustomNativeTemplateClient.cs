using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // An interface for any platform specific native ad implementations to support.
    // This interface corresponds to com.google.android.gms.ads.CustomTemplateAd
    // (Android) and GADCustomNativeAd (iOS). ICustomNativeTemplateClient wraps access
    // common to the CustomTemplateAd and CustomNativeAd.
    //
    // When a INativeAdEventHandler receives a native ad lifecycle event the
    // ICustomNativeTemplateClient must be included so that the event handler may query for
    // the contents of the native ad.
    //
    // ICustomNativeTemplateClient expects to be returned only bytes and strings of text.
    // These types are the Google Mobile Ads SDK limitations on what kinds of
    // assets may be in a native ad and the same limitation is reflected here.
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Id of the template that the loaded ad uses.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Raw image bytes for the asset named key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Names that can be passed as keys to GetText and GetImageByteArray.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// Reports a click on the named asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Reports that the ad has been shown.
        /// </summary>
        void RecordImpression();
    }
}
