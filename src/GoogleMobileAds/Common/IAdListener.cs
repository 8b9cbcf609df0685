/*
 * Callbacks raised as an ad loads, fails with a message, opens, closes or leaves the app.
 */
namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        // Callbacks for IAdListener
        void FireAdLoaded ();
        void FireAdFailedToLoad (string message);
        void FireAdOpened ();
        void FireAdClosing ();
        void FireAdClosed ();
        void FireAdLeftApplication ();
    }
}
