using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface for generic banner client.
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates the view for one ad unit at a given size and screen position.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
