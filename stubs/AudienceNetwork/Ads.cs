// Stand-in for the Facebook Audience Network SDK (AudienceNetwork): loading fills the ad, showing runs the network's callbacks.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardData
    {
        public string UserId { get; set; }
        public string Currency { get; set; }
    }

    public abstract class AdBase
    {
        GameObject handler;
        protected bool loaded;

        /// <summary>Callbacks reach the game only while the registered object lives.</summary>
        public void Register(GameObject gameObject) { handler = gameObject; }

        protected bool Live { get { return handler; } }

        public virtual void Dispose() { loaded = false; }
    }

    public class AdView : AdBase
    {
        public FBAdViewBridgeCallback AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        readonly AdSize size;

        /// <summary>
        /// placementId is ignored in this stub, while the SDK loads ads for the given placement.
        /// </summary>
        public AdView(string placementId, AdSize size) { this.size = size; }

        public void LoadAd()
        {
            // LoadAd always succeeds at once here and never raises a fail-with-error callback; the
            // SDK loads over the network and may fail.
            loaded = true;
            if (Live) AdViewDidLoad?.Invoke();
        }

        public bool Show(AdPosition position) { return Show(position.ToString()); }

        public bool Show(double y) { return Show("y=" + y); }

        bool Show(string where)
        {
            if (!loaded) return false;
            Console.WriteLine("[AudienceNetwork] banner shown at " + where + " (" + size + ")");
            if (Live) AdViewWillLogImpression?.Invoke();
            return true;
        }

        public override void Dispose()
        {
            base.Dispose();
            Console.WriteLine("[AudienceNetwork] banner disposed");
        }
    }

    public class InterstitialAd : AdBase
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose, interstitialAdActivityDestroyed;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) { }

        public void LoadAd()
        {
            loaded = true;
            if (Live) InterstitialAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("[AudienceNetwork] interstitial shown");
            if (Live) InterstitialAdWillLogImpression?.Invoke();
            // Close fires at once here with nothing on screen; the SDK fires it when the player
            // dismisses the ad.
            if (Live) interstitialAdDidClose?.Invoke();
            return true;
        }
    }

    public class RewardedVideoAd : AdBase
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick, RewardedVideoAdDidSucceed, RewardedVideoAdDidFail, RewardedVideoAdDidClose, rewardedVideoAdActivityDestroyed;
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId, RewardData rewardData = null) { }

        public void LoadAd()
        {
            loaded = true;
            if (Live) RewardedVideoAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("[AudienceNetwork] rewarded video shown");
            if (Live) RewardedVideoAdWillLogImpression?.Invoke();
            if (Live) RewardedVideoAdDidSucceed?.Invoke();
            if (Live) RewardedVideoAdDidClose?.Invoke();
            return true;
        }
    }
}
