// Stand-in for the ad network's helper: the banner's shown/hidden state is kept and printed, and an
// interstitial is ready after createIsAd until showIsAd uses it up. No ad is fetched or drawn.
using System;
using Android.Content;
using Android.Views;

namespace MelraRel.Android.GameFramework.XNA.Ad.Helpers
{
    public static class AdmobHelper
    {
        const int BannerHeight = 50;
        static bool interstitialReady;

        public static bool BannerVisible { get; private set; }

        public static void show(View adView) { BannerVisible = true; Console.WriteLine("[ad] banner shown"); }
        public static void hide(View adView) { BannerVisible = false; Console.WriteLine("[ad] banner hidden"); }
        public static void Refresh(View adView) { }
        public static int GetAdHeight(View adView) => BannerHeight;

        public static void createIsAd(Context context, string publisherId) => interstitialReady = true;
        public static bool IsAdIsReady() => interstitialReady;

        public static void showIsAd()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Console.WriteLine("[ad] interstitial shown");
        }
    }
}
