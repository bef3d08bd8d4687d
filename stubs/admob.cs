// Stand-in for the AdMob ad plug-in, which can't be had here: not the plug-in's code, only the members that
// Admanager calls. It fetches no ads; it prints what it would show.
using System;

namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_LEFT }

    public class Admob
    {
        static Admob instance;
        string bannerId, videoId;
        bool interstitialReady;

        public static Admob Instance() => instance ?? (instance = new Admob());

        public void initAdmob(string bannerId, string videoId)
        {
            this.bannerId = bannerId;
            this.videoId = videoId;
            Console.WriteLine("ad: ready with banner id " + bannerId + " and video id " + videoId);
        }

        /// <summary>An interstitial is ready once loaded and used up when shown.</summary>
        public void loadInterstitial()
        {
            interstitialReady = true;
            Console.WriteLine("ad: interstitial " + videoId + " loaded");
        }

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            interstitialReady = false;
            Console.WriteLine("ad: interstitial " + videoId + " shown");
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            Console.WriteLine("ad: banner " + instanceName + " (" + bannerId + ", " + size + ") shown at " + position + ", margin " + marginY);
        }
    }
}
