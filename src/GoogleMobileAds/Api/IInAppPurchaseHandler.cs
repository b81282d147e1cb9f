using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Represents an in-app purchase callback handler.
    public interface IInAppPurchaseHandler
    {
        // Fires when an in-app purchase request is completed.  A completed in-app
        // purchase callback may have been either a cache hit or a network hit.
        // This callback must return quickly (<30ms) to avoid dropping the game thread
        // below 30 FPS.
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        // Checks if purchase is valid.
        // This callback must be called on the main Unity thread since it uses the PlayerPrefs
        // class to get local data.
        bool IsValidPurchase(string sku);

        // Gets the in-app pre-purchase base-64 encoded public key that may have been set on distribution site.
        // A public key is optional and may be empty.
        string AndroidPublicKey
        {
            // Only a getter is required. The key is passed along with the listener to
            // SetInAppPurchaseParams on the interstitial client.
            get;
        }
    }
}
