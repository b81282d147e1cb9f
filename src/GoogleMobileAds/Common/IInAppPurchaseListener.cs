using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface to manage the communication from the native SDK to the main thread where the handler
    // is located.  Users of the Google Mobile Ads Plugin must implement IInAppPurchaseHandler and pass
    // it to the constructor of the client with which they are creating.  To avoid threading issues,
    // BannerClient and InterstitialClient should use this construct internally.
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Each method mirrors one IInAppPurchaseHandler member, carrying the call from the native
        /// SDK to that handler.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool FireIsValidPurchase(string sku);
    }
}
