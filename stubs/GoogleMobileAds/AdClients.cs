// Stand-in for the ad network's SDK (not the SDK itself): the platform clients behind BannerView
// and InterstitialAd, and the factory that hands them on. Each call prints one line.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
    internal static class GoogleMobileAdsClientFactory
    {
        public static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient()
        {
            return new BannerClient();
        }

        public static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient()
        {
            return new InterstitialClient();
        }
    }

    internal class BannerClient : IGoogleMobileAdsBannerClient
    {
        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            System.Console.WriteLine("[ads] banner created at " + position);
        }

        public void LoadAd(AdRequest request)
        {
            System.Console.WriteLine("[ads] banner loaded");
        }

        public void ShowBannerView()
        {
            System.Console.WriteLine("[ads] banner shown");
        }

        public void HideBannerView()
        {
            System.Console.WriteLine("[ads] banner hidden");
        }

        public void DestroyBannerView()
        {
            System.Console.WriteLine("[ads] banner destroyed");
        }
    }

    internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        // Loaded from LoadAd until the ad is shown or destroyed.
        private bool loaded = false;

        public void CreateInterstitialAd(string adUnitId)
        {
            System.Console.WriteLine("[ads] interstitial created");
        }

        public void LoadAd(AdRequest request)
        {
            // The ad counts as loaded at once in this stub, whereas in the real SDK LoadAd starts
            // a network request and IsLoaded turns true only once an ad has arrived.
            loaded = true;
            System.Console.WriteLine("[ads] interstitial loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            loaded = false;
            System.Console.WriteLine("[ads] interstitial shown");
        }

        public void DestroyInterstitial()
        {
            loaded = false;
            System.Console.WriteLine("[ads] interstitial destroyed");
        }
    }
}
