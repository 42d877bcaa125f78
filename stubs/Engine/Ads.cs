/*
 * Stand-in for the two ad SDKs (UnityEngine.Advertisements, GoogleMobileAds.Api): ads are not
 * rebuilt. Unity Ads says it is not supported; an AdMob request builds and an interstitial shows
 * nothing.
 */
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported { get { return false; } }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
    }

    public class InterstitialAd
    {
        public void Show()
        {
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
