using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob wrapper; rewards go through DMAD.Instance.giveRewardToUser.
/// </summary>
public class Ads_Admob_Script : MonoBehaviour {

    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    void Awake()
    {
        initializeAds();
    }

    #region Initialise

    // The iOS ids are used on an iPhone, the Android (Google Play) ids everywhere else.
    bool isIOS { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }
    string AppId { get { return isIOS ? DMAD.Instance.iOSAppId : DMAD.Instance.GP_AppId; } }
    string BannerID { get { return isIOS ? DMAD.Instance.iOSBannerID : DMAD.Instance.gPBannerID; } }
    string InterstitialID { get { return isIOS ? DMAD.Instance.iOSInterstitialID : DMAD.Instance.gPInterstitialID; } }
    string RewardedID { get { return isIOS ? DMAD.Instance.iOSRewardedID : DMAD.Instance.gPRewardedID; } }

    /// <summary>
    /// Initializing the Google Mobile Ads SDK and loading the interstitial and rewarded video.
    /// </summary>
    private void initializeAds()
    {
        MobileAds.Initialize(AppId);

        // The rewarded video is a singleton shared by the whole game, so its handlers are removed
        // again in OnDestroy.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        LoadInterstitial();
        LoadRewardBasedVideo();
    }

    AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    #endregion

    #region Banner

    /// <summary>
    /// [External Call] Loads a banner of DMAD's BannerType at DMAD's bannerPosition.
    /// </summary>
    public void LoadBanner()
    {
        // Only one banner at a time: the old one is destroyed before the field is replaced.
        HideBanner();
        bannerView = new BannerView(BannerID, GetBannerSize(), DMAD.Instance.bannerPosition);
        bannerView.OnAdLoaded += HandleBannerLoaded;
        bannerView.OnAdFailedToLoad += HandleBannerFailedToLoad;
        bannerView.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// [External Call] Destroys the current banner, if any.
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    AdSize GetBannerSize()
    {
        switch (DMAD.Instance.BannerType)
        {
            case BannerType.BANNER:
                return AdSize.Banner;
            case BannerType.MEDIUM_RECTANGLE:
                return AdSize.MediumRectangle;
            case BannerType.IAB_BANNER:
                return AdSize.IABBanner;
            case BannerType.LEADERBOARD:
                return AdSize.Leaderboard;
            default:
                return AdSize.SmartBanner;
        }
    }
    #endregion

    #region Load Ad

    private void LoadInterstitial()
    {
        // An AdMob interstitial shows once, so every load builds a new one.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(InterstitialID);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(CreateAdRequest());
    }

    private void LoadRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(CreateAdRequest(), RewardedID);
    }
    #endregion

    #region External Calls

    /// <summary>
    /// [External Call] Show the AdMob Interstitial Ad; reloads it when none is ready.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            if(DMAD.Instance.isLog){
            DMAD.Instance.AM_Status.text = "Admob ShowInterstitial";
            }
            interstitial.Show();
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }

    /// <summary>
    /// [External Call] Show the AdMob RewardBasedVideo; reloads it when none is ready.
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            if(DMAD.Instance.isLog){
            DMAD.Instance.AM_Status.text = "Admob ShowRewardBasedVideo";
            }
            rewardBasedVideo.Show();
            return true;
        }
        else
        {
            LoadRewardBasedVideo();
            return false;
        }
    }
    #endregion

    #region All CallBacks Registered

    void HandleBannerLoaded(object sender, EventArgs args)
    {
        DMAD.Instance.isBannerLoaded = true;
        if(DMAD.Instance.isLog){
        DMAD.Instance.AM_Status.text = "Admob banner loaded";
        }
    }

    void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        DMAD.Instance.isBannerLoaded = false;
        if(DMAD.Instance.isLog){
        DMAD.Instance.AM_Status.text = "Admob banner failed: " + args.Message;
        }
    }

    void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        if(DMAD.Instance.isLog){
        DMAD.Instance.AM_Status.text = "Admob interstitial loaded";
        }
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        LoadInterstitial();
    }

    void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        DMAD.Instance.isRV_Loaded = true;
        if(DMAD.Instance.isLog){
        DMAD.Instance.AM_Status.text = "Admob rewarded video loaded";
        }
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if(DMAD.Instance.isLog){
        DMAD.Instance.AM_Status.text = "Admob rewarded " + args.Amount + " " + args.Type;
        }
        DMAD.Instance.giveRewardToUser();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        LoadRewardBasedVideo();
    }

    void OnDestroy()
    {
        if (rewardBasedVideo != null)
        {
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        }
    }
    #endregion
}
