// Stand-in for the Chartboost SDK (ChartboostSDK): cache fills the location, show runs the SDK's events.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBImpressionError { Internal = 0, InternetUnavailable = 1, NoAdFound = 6, SessionNotStarted = 7 }

    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation> didCacheInterstitial, didCloseInterstitial, didCacheRewardedVideo, didCloseRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static bool autoCache = true;
        static readonly HashSet<string> interstitials = new HashSet<string>();
        static readonly HashSet<string> videos = new HashSet<string>();

        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }

        public static void cacheInterstitial(CBLocation location)
        {
            // Caching always succeeds at once here; the SDK fetches over the network and may raise
            // didFailToLoadInterstitial instead.
            interstitials.Add(location.ToString());
            didCacheInterstitial?.Invoke(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            videos.Add(location.ToString());
            didCacheRewardedVideo?.Invoke(location);
        }

        public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location.ToString()); }

        public static bool hasRewardedVideo(CBLocation location) { return videos.Contains(location.ToString()); }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Remove(location.ToString()))
            {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Console.WriteLine("[Chartboost] interstitial shown at " + location);
            // Close follows at once in this stub with nothing shown; the SDK raises it when the
            // player dismisses the ad.
            didCloseInterstitial?.Invoke(location);
            if (autoCache && !hasInterstitial(location)) cacheInterstitial(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!videos.Remove(location.ToString()))
            {
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Console.WriteLine("[Chartboost] rewarded video shown at " + location);
            didCompleteRewardedVideo?.Invoke(location, 1);
            didCloseRewardedVideo?.Invoke(location);
            if (autoCache && !hasRewardedVideo(location)) cacheRewardedVideo(location);
        }

        internal static void Reset()
        {
            StubEvents.Clear(typeof(Chartboost));
            autoCache = true;
            interstitials.Clear();
            videos.Clear();
        }
    }
}
