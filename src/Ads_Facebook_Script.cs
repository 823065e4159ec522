using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Facebook Audience Network wrapper. Each Load call builds a new ad object and replaces the field,
/// so callbacks always refer to the current instance.
/// </summary>
public class Ads_Facebook_Script : MonoBehaviour {

    AdView adView;
    AdPosition currentAdViewPosition;
    InterstitialAd interstitialAd;
    private bool isLoaded;
    private bool didClose;

    private RewardedVideoAd rewardedVideoAd;
    private bool RV_isLoaded;
    private bool RV_didClose;

    void Awake()
    {
        initializeAds();
    }

    #region Initialise

    /// <summary>
    /// Loading the interstitial and rewarded video ads.
    /// </summary>
    private void initializeAds()
    {
        LoadInterstitial();
        LoadRewardBasedVideo();
    }
    #endregion

    #region Horizontal banner
    /// <summary>
    /// Loads the banner.
    /// </summary>
    public void LoadBanner()
    {
        // The existing banner is disposed first, because the field is about to be overwritten and
        // the old view could not be reached again.
        HideBanner();
        adView = new AdView(DMAD.Instance.FB_BannerID, AdSize.BANNER_HEIGHT_50);
        adView.Register(this.gameObject);

        //Changes as per our advertize Banner Position
        switch (DMAD.Instance.FBbannerPosition)
        {
            case AdPosition.TOP:
                adView.Show(AdPosition.TOP);
                currentAdViewPosition = AdPosition.TOP;
                break;
            case AdPosition.BOTTOM:
                adView.Show(AdPosition.BOTTOM);
                currentAdViewPosition = AdPosition.BOTTOM;
                break;
            case AdPosition.CUSTOM:
                // The CUSTOM position places the banner at a fixed y value of 100.
                adView.Show(100);
                currentAdViewPosition = AdPosition.CUSTOM;
                break;
            default:
                break;

        }

        // Set delegates to get notified on results.
        // Triggered when the ad is loaded.
        adView.AdViewDidLoad = delegate
        {
            // After loading, the banner is shown at the position the switch chose.
            if (currentAdViewPosition == AdPosition.CUSTOM)
                adView.Show(100);
            else
                adView.Show(currentAdViewPosition);
            DMAD.Instance.isBannerLoaded = true;
        };
        // Triggered when an ad failed to load.
        adView.AdViewDidFailWithError = delegate (string error)
        {
            DMAD.Instance.isBannerLoaded = false;
        };
        // Triggered when the ad started to log an impression.
        adView.AdViewWillLogImpression = delegate
        {
        };

        // Triggered when the ad is clicked.
        adView.AdViewDidClick = delegate
        {
        };

        // Delegates are assigned before LoadAd so the load result is delivered to them.
        adView.LoadAd();
    }

    /// <summary>
    /// Disposes the currently available BannerAd
    /// Disposing is necessary if we want to load a new Ad. [Because only one Ad can be shown at a time]
    /// </summary>
    public void HideBanner()
    {

        if (adView != null)
        {
            adView.Dispose();
            adView = null;
        }
    }

    /// <summary>
    /// Shows Banner.
    /// </summary>
    public void ShowBanner()
    {
        // ShowBanner only creates a banner when none exists; calling it again with a live banner
        // does nothing.
        if (adView == null)
        {
            LoadBanner();
        }
    }


    #endregion

    #region Interstitial Ad

    /// <summary>
    /// Loading the  FBInterstitialAd, this includes Instaiating the object,
    /// Registering all the Callbacks to it, that we require.
    /// </summary>
    private void LoadInterstitial()
    {
        // Any earlier interstitial object is disposed before it is replaced.
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        interstitialAd = new InterstitialAd(DMAD.Instance.FB_InterstitialID);
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on results.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            // isLoaded is the only readiness signal ShowInterstitial checks; a failed load leaves
            // it false, so the next show request reloads.
            isLoaded = true;
            didClose = false;
		
			if(DMAD.Instance.isLog){
            DMAD.Instance.FB_Status.text = "FB Ad loaded. Click show to present!";
			}
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
        };
        interstitialAd.InterstitialAdDidClick = delegate ()
        {
        };


        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.interstitialAdDidClose = delegate ()
        {
            // The close handler disposes the ad but does not reload it; a fresh ad is requested by
            // the next ShowInterstitial call that finds isLoaded false.
            didClose = true;
            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }
        };
        interstitialAd.interstitialAdActivityDestroyed = delegate ()
        {
        };

        interstitialAd.LoadAd();
    }


    #endregion

    #region Rewarded Video
    /// <summary>
    /// Loading  the FBRewardedVideAd, this includes Instaiating the object,
    /// Registering all the Callbacks to it, that we require.
    /// </summary>
    private void LoadRewardBasedVideo()
    {

        // Any earlier rewarded object is disposed before it is replaced by one with rewardData.
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
        RewardData rewardData = new RewardData();
        rewardData.UserId = "USER_ID";
        rewardData.Currency = "REWARD_ID";
        rewardedVideoAd = new RewardedVideoAd(DMAD.Instance.FB_RewardedID, rewardData);

        rewardedVideoAd.Register(this.gameObject);

        // Set delegates to get notified on results.
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
        {
            RV_isLoaded = true;
            RV_didClose = false;
            // This sets the shared flag that the other networks also write.
            DMAD.Instance.isRV_Loaded = true;
            if(DMAD.Instance.isLog){
            DMAD.Instance.FB_Status.text = "Ad loaded. Click show to present!";
			}
		
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
        };
        rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate ()
        {
			if(DMAD.Instance.isLog){
            DMAD.Instance.FB_Status.text = "FB Rewarded video ad loaded";
			}
		
        };
        rewardedVideoAd.RewardedVideoAdDidClick = delegate ()
        {
        };
        rewardedVideoAd.RewardedVideoAdDidSucceed = delegate ()
        {
            // The reward is granted on the success callback, not on close, so closing without
            // success grants nothing.
            DMAD.Instance.giveRewardToUser();
        };
        rewardedVideoAd.RewardedVideoAdDidFail = delegate ()
        {
        };

        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidClose = delegate ()
        {
            RV_didClose = true;
            if (rewardedVideoAd != null)
            {
                // As with interstitials, nothing reloads after close; ShowRewardBasedVideo reloads
                // when RV_isLoaded is false.
                rewardedVideoAd.Dispose();
            }
        };
        rewardedVideoAd.rewardedVideoAdActivityDestroyed = delegate ()
        {
        };

        rewardedVideoAd.LoadAd();
    }




    /// <summary>
    /// Shows the Facebook Interstitial ad. Need to load the Ad before that.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // The flag is cleared right after Show, so a second call before the next load returns
            // false and starts a reload instead of showing the used ad again.
            isLoaded = false;
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }

    /// <summary>
    /// [External Call] Show the Rewarded Ad.
    /// If the video is not loaded, just loads it.
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
        if (RV_isLoaded)
        {
            rewardedVideoAd.Show();
            RV_isLoaded = false;
            return true;
        }
        else
        {
            LoadRewardBasedVideo();
            return false;
        }
    }



    void OnDestroy()
    {
    }

    #endregion
}
