/*
 * Initialises Unity Ads once with the game ID from DMAD.Instance and shows ads on request.
 * ShowInterstitial calls the default Show when the "video" placement is ready.
 * ShowRewardBasedVideo goes through UnityShowAd with "rewardedVideo" and a result callback. Only a
 * Finished result in AdCallbackhandler grants a reward; Skipped and Failed just log. Neither show
 * method loads anything when no ad is ready; both simply return false.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.UI;

public class Ads_Unity_Script : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        initializeAds();
    }

	#region Initialise

	/// <summary>
	/// Initialises the Unity-Ads.
	/// </summary>
	private void initializeAds()
	{
		// This guard keeps a repeated Awake from initialising Unity Ads a second time.
		if (!Advertisement.isInitialized) 
		{
			Advertisement.Initialize (DMAD.Instance.Unity_GameID);
		}

	}

    #endregion



    #region Show Ads

    /// <summary>
    /// [External Call] Shows the Unity's Interstitial Ad.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (Advertisement.IsReady("video"))
        {
			if(DMAD.Instance.isLog){
            DMAD.Instance.UA_Status.text = "Unity ShowInterstitial";
			}
            // Show is called without options here, so this path never reaches AdCallbackhandler
            // and never grants a reward.
            Advertisement.Show();
			return true;
        }
        else
        {
			return false;
        }
    }

    /// <summary>
    /// [External Call] Shows the Unity's RewardBased Ad.
    /// </summary>
    public bool ShowRewardBasedVideo()
    {
                if (Advertisement.IsReady("rewardedVideo"))
                {
				if(DMAD.Instance.isLog){
                DMAD.Instance.UA_Status.text = "Unity ShowREWInterstitial";
				}
                    UnityShowAd("rewardedVideo");
					return true;
                }
                return false;
           
    }

    public void UnityShowAd(string zone = "")
    {
        // An empty zone is passed on as null rather than as an empty string.
        if (String.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();

        options.resultCallback = AdCallbackhandler;


        // Readiness is checked again because UnityShowAd is public and may be called directly. If
        // the ad is not ready, nothing is shown and no callback fires.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        // The switch has no default case, so any other result leaves the status unchanged and
        // grants nothing.
        switch (result)
        {
            case ShowResult.Finished:
				if(DMAD.Instance.isLog){
				DMAD.Instance.UA_Status.text = "Ad Finished. Rewarding player ";
				}
                DMAD.Instance.giveRewardToUser();
                break;
            case ShowResult.Skipped:
				if(DMAD.Instance.isLog){
                DMAD.Instance.UA_Status.text = "Ad skipped. Son, I am dissapointed in you";
				}
                break;
            case ShowResult.Failed:
				if(DMAD.Instance.isLog){
                DMAD.Instance.UA_Status.text = "I swear this has never happened to me before";
				}
                break;
        }
    }

    #endregion

}
