using UnityEngine;

namespace GoogleMobileAds.Common
{
    // This interface is implemented by a mediator that will communicate with either the iOS or
    // Android native SDK.  It will send signals to the main Unity thread.
    internal interface IAdListener
    {
        // Fires when an ad finishes loading successfully.
        void FireAdLoaded();

        // Fires when an ad is failed to load with an error message.
        void FireAdFailedToLoad(string message);

        // Fires when ad is shown from an opened state.
        void FireAdOpened();

        // Fires when an ad is closing.
        void FireAdClosing();

        // Fires when ad is shown from a closing state.
        void FireAdClosed();

        // Fires when a click causes the user to leave the game (ie. when the user is about to return to the game
        // after viewing an ad's destination URL).
        void FireAdLeftApplication();
    }
}
