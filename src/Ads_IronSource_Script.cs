/*
 * Starts the IronSource SDK for the rewarded video and interstitial units using the app key from
 * DMAD.Instance, subscribes this component's handlers to the static IronSourceEvents, and asks for
 * the first interstitial. ShowInterstitial and ShowRewardBasedVideo return true only when the SDK
 * reports an ad ready and it is shown. A missing interstitial triggers a new load request, and
 * closing one requests the next. Rewarded availability is copied into DMAD.Instance.isRV_Loaded by
 * the availability event, and the reward is granted only from the rewarded event. Status text is
 * written only while DMAD.Instance.isLog is set.
 */
using UnityEngine;

public class Ads_IronSource_Script : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        initializeAds();
    }

    #region Initialise
    /// <summary>
    /// Initialises the IronSource SDK.
    /// </summary>
    private void initializeAds()
    {

        // Each ad unit is initialised by its own call. Rewarded video has no explicit load call
        // anywhere in this class, so its readiness is known only through
        // RewardedVideoAvailabilityChangedEvent.
        IronSource.Agent.init(DMAD.Instance.IronSource_AppKey, IronSourceAdUnits.REWARDED_VIDEO);

        IronSource.Agent.init(DMAD.Instance.IronSource_AppKey, IronSourceAdUnits.INTERSTITIAL);

        // Handlers are subscribed before the first load request, so the ready or failed event that
        // this request produces has a listener.
        RegisterCallBacks();
        LoadInterstitial();
    }
    #endregion

    #region IronSource Callbacks
    /// <summary>
    /// Registering for the event, the Unity needs to do.
    /// </summary>
    private void RegisterCallBacks()
    {
        //Interstitial
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        // Subscriptions use +=, so each call adds another copy of every handler. RegisterCallBacks
        // runs once per Awake, which means each instance of this component adds one full set.
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;


        //Rewarded Video
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
    }

    #endregion

    private void LoadInterstitial()
    {
        IronSource.Agent.loadInterstitial();
    }

    #region External calls [Showing the Ads]

    /// <summary>
    /// Shows the interstitial.[Need to load the Ad before that]
    /// </summary>
    public bool ShowInterstitial()
    {
        // When Agent is null, the method returns false without trying to load an ad.
        if (IronSource.Agent != null)
        {
            if (IronSource.Agent.isInterstitialReady())
            {
				if(DMAD.Instance.isLog){
                DMAD.Instance.IS_Status.text = "IronSource ShowInterstitial";
				}
                IronSource.Agent.showInterstitial();
                return true;
               
            }
            else
            {
                LoadInterstitial();
                return false;
               
            }
        }
        else
        {
            return false;
           
        }
    }

    /// <summary>
    /// Shows the rewarded video. [Need to load the Ad before that]
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
       
        // Unlike ShowInterstitial, this path does not check Agent for null and sends no load
        // request on a miss. A false result only reports that no video is available right now.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
			if(DMAD.Instance.isLog){
            DMAD.Instance.IS_Status.text = "IronSource ShowREWInterstitial";
			}
            // The string is the placement name handed to the SDK for this show.
            IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");
            return true;
        }
        return false;
		
    }

   

    #endregion

    #region Callbacks

    //Interstitial Ad Callbacks
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }

    void InterstitialAdShowSucceededEvent()
    {
    }

    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
    }

    void InterstitialAdClickedEvent()
    {
    }

    void InterstitialAdClosedEvent()
    {
        // Requesting the next interstitial as soon as one closes keeps an ad cached for the
        // following ShowInterstitial call.
        IronSource.Agent.loadInterstitial();
    }

    void InterstitialAdReadyEvent()
    {
		if(DMAD.Instance.isLog){
        DMAD.Instance.IS_Status.text = "IronSource InterstitialAdReadyEvent";
		}
    }

    void InterstitialAdOpenedEvent()
    {
    }

    //Rewarded Video Ad callbacks
    void RewardedVideoAdOpenedEvent()
    {

    }

    void RewardedVideoAdClosedEvent()
    {
    }

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        // The flag follows the SDK in both directions, so it can drop back to false as well as
        // become true. The log text says "loaded" in either case.
        DMAD.Instance.isRV_Loaded = available;
		if(DMAD.Instance.isLog){
        DMAD.Instance.IS_Status.text = "IronSource rewarded loaded";
		}
    }

    void RewardedVideoAdStartedEvent()
    {
        // The reward waits for RewardedVideoAdRewardedEvent, so a video closed before its end
        // grants nothing.

    }


    void RewardedVideoAdEndedEvent()
    {

    }

    //Rewarded Video Reward Event
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {

		if(DMAD.Instance.isLog){
        DMAD.Instance.IS_Status.text = "RewardedVideoAdRewardedEvent ";
		}
        // The placement argument is never read, so every rewarded event grants the same reward
        // through giveRewardToUser.
        DMAD.Instance.giveRewardToUser();
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {

    }
    #endregion

    void OnApplicationPause(bool isPaused)
    {
        // Passes Unity's pause and resume state on to the SDK.
        IronSource.Agent.onApplicationPause(isPaused);
    }
}
