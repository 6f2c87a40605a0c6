using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface for generic interstitial client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Reports whether an ad has loaded, so callers can check this before ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
