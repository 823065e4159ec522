using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Chartboost wrapper; the rest of the game calls ShowInterstitial and ShowRewardBasedVideo, and
/// rewards go through DMAD.Instance.giveRewardToUser.
/// </summary>
public class Ads_Chartboost_Script : MonoBehaviour {

    // Use this for initialization
    void Start () {
		initializeAds();
    }

    #region Initialise


    /// <summary>
    /// Initializing the ChartBoost SDK.
    /// Registering for callBacks.
    /// </summary>
    private void initializeAds()
    {
        // Auto-caching is enabled before the first cache request so the SDK refills its cache
        // after each show as well as on the explicit reloads below.
        Chartboost.setAutoCacheAds(true);
        // Callbacks are registered before caching starts, so didCache and didFailToLoad events
        // from these first requests are not missed.
        RegisterCallBacks();
        LoadInterstitial();
		LoadRewardBasedVideo ();
    }
    #endregion


    /// <summary>
    /// Registering for all the callBacks of Chartboost SDK.
    /// </summary>
    private void RegisterCallBacks()
    {
        // These are static events that are never unsubscribed here, so every extra instance of
        // this script adds handlers and the reward would be granted once per instance.
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    #region Load Ad

    private void LoadInterstitial()
    {
        // Every request uses CBLocation.Default, so hasInterstitial and showInterstitial must use
        // that same location to find this cached ad.
        Chartboost.cacheInterstitial(CBLocation.Default);
        if(DMAD.Instance.isLog){
        	DMAD.Instance.CB_Status.text = "cacheInterstitial";
		}
    }

    /// <summary>
    /// Loading the rewarded video.
    /// </summary>
    private void LoadRewardBasedVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.Default);
        if(DMAD.Instance.isLog){
        	DMAD.Instance.CB_Status.text = "cacheRewardedVideo";
		}
    }


					#endregion
    #region External Calls

    /// <summary>
    ///  [External Call] Show the Chartboost Interstitial Ad.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            return true;
           
        }
        else
        {
            // A false result still starts a new cache request, so a later call can succeed without
            // any other retry logic.
            LoadInterstitial();
            return false;
           
        }
    }

    /// <summary>
    /// [External Call] Show the Chartboost RewardBasedVideo.
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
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

    /*!
    * @abstract Called after a cacheInterstitial call has succeeded.
    */
    void didCacheInterstitial(CBLocation location)
    {
		if(DMAD.Instance.isLog){
        DMAD.Instance.CB_Status.text = "CB didCacheInterstitial";
		}
    }

    /*!
     * @abstract Called after a cacheInterstitial call has failed, or there is no valid Ad available.
     */
    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
		if(DMAD.Instance.isLog){
        // Only the error value is shown; load failures schedule no retry, so the next attempt
        // comes from a failed Show call or a close event.
        DMAD.Instance.CB_Status.text = "" + error;
		}
    }

    /*!
     * @abstract Called after an interstitial has been dismissed.
     */
    void didCloseInterstitial(CBLocation location)
    {
        LoadInterstitial();
    }


    /* didCacheRewardedVideo
     *
     * This method is called when a new rewarded video
     * has been successfully cached.
     */
    void didCacheRewardedVideo(CBLocation location)
    {

		if(DMAD.Instance.isLog){
        DMAD.Instance.CB_Status.text = "CB didCacheRewardedVideo";
		}
		// This flag is only ever set true in this script; nothing here clears it after a show.
		DMAD.Instance.isRV_Loaded = true;
    }

    /*!
     * @abstract Called after a cacheRewardedVideo call has failed, or there is
     * no valid rewarded video ad available.
     */
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
		if(DMAD.Instance.isLog){
        DMAD.Instance.CB_Status.text = "" + error;
		}
    }

    /*!
     * @abstract Called after a rewarded video has been dismissed.
     */
    void didCloseRewardedVideo(CBLocation location)
    {
        LoadRewardBasedVideo();
    }

    /*!
     * @abstract Called after a rewarded video has been viewed completely and user is eligible for reward.
     */
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
		if(DMAD.Instance.isLog){
       	 DMAD.Instance.CB_Status.text = "didCompleteRewardedVideo == ";
		}
        // The reward parameter from the SDK is ignored; the amount granted is decided entirely by
        // giveRewardToUser.
        DMAD.Instance.giveRewardToUser();
    }

    #endregion
}
