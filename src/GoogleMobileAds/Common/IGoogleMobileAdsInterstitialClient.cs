using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface is the contract that must be fulfilled to create a GoogleMobileAds client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial ad. It is an error to create an interstitial before
        // the previous one is destroyed.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns whether an ad has loaded.
        bool IsLoaded();

        // Shows the interstitial ad.
        void ShowInterstitial();

        // Destroys an interstitial ad.
        void DestroyInterstitial();

        // If the client supports in app purchases.  An In App Purchase Handler and public key must be set
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
