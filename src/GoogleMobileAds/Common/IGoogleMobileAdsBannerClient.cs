using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface is the contract that must be fulfilled to create a GoogleMobileAds client.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view.  It is an error to create a banner ad if it already exists.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads a banner ad.
        void LoadAd(AdRequest request);

        // Shows the banner ad.  It is an error to attempt to show a banner view if it hasn't been created.
        void ShowBannerView();

        // Hides the banner ad.  It is an error to attempt to hide a banner view if it hasn't been created.
        void HideBannerView();

        // Destroys the banner ad.  It is an error to attempt to destroy a banner view if it hasn't been created.
        void DestroyBannerView();
    }
}
