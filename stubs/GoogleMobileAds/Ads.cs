// Stand-in for the parts of the Google Mobile Ads SDK that src/ calls but does not hold. No ad is
// fetched or shown: each call prints what it would do (ad init, ad load, ad show) and one shared
// rewarded video keeps whether an ad is loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Engine.Print("ad init " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class RewardBasedVideoAd
    {
        string loadedUnit;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Print("ad load " + adUnitId);
            loadedUnit = adUnitId;
        }

        public bool IsLoaded() => loadedUnit != null;

        public void Show()
        {
            Engine.Print("ad show " + loadedUnit);
            loadedUnit = null;
        }
    }

    /// <summary>The EventArgs that IAdLoaderClient's OnCustomNativeTemplateAdLoaded carries.</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
