using UnityEngine;

/// <summary>
/// AppLovin wrapper; the SDK sends its events by name to this object, so its name must stay
/// unique among active objects. Rewards go through DMAD.Instance.giveRewardToUser.
/// </summary>
public class Ads_Applovin_Script : MonoBehaviour {

    void Awake()
    {
        initializeAds();
    }

    #region Initialise

    /// <summary>
    /// Initializing the AppLovin SDK, making this object the event listener and loading the ads.
    /// </summary>
    private void initializeAds()
    {
        AppLovin.InitializeSdk();
        // The listener is set before loading, so the first LOADED events reach this object.
        AppLovin.SetUnityAdListener(gameObject.name);
        LoadInterstitial();
        LoadRewardBasedVideo();
    }
    #endregion

    #region Load Ad

    private void LoadInterstitial()
    {
        AppLovin.PreloadInterstitial(DMAD.Instance.Applovin_InterID);
    }

    private void LoadRewardBasedVideo()
    {
        AppLovin.LoadRewardedInterstitial(DMAD.Instance.Applovin_RewID);
    }
    #endregion

    #region External Calls

    /// <summary>
    /// [External Call] Show the AppLovin Interstitial Ad; reloads it when none is ready.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (AppLovin.HasPreloadedInterstitial(DMAD.Instance.Applovin_InterID))
        {
            if(DMAD.Instance.isLog){
            DMAD.Instance.AL_Status.text = "Applovin ShowInterstitial";
            }
            AppLovin.ShowInterstitial(DMAD.Instance.Applovin_InterID);
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }

    /// <summary>
    /// [External Call] Show the AppLovin rewarded video; reloads it when none is ready.
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
        if (AppLovin.IsIncentInterstitialReady(DMAD.Instance.Applovin_RewID))
        {
            if(DMAD.Instance.isLog){
            DMAD.Instance.AL_Status.text = "Applovin ShowRewardBasedVideo";
            }
            AppLovin.ShowRewardedInterstitial(DMAD.Instance.Applovin_RewID);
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

    /// <summary>
    /// Every AppLovin event arrives here by SendMessage; a reward event carries its details
    /// after a '|'.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if(DMAD.Instance.isLog){
        DMAD.Instance.AL_Status.text = "Applovin " + ev;
        }
        if (ev.Contains("LOADEDREWARDED"))
        {
            DMAD.Instance.isRV_Loaded = true;
        }
        else if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            DMAD.Instance.giveRewardToUser();
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            LoadInterstitial();
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            LoadRewardBasedVideo();
        }
    }
    #endregion
}
