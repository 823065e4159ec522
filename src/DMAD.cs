/*
 * Mediates ads across several networks from one persistent object: Awake keeps a single instance
 * alive across scenes, initialises Facebook and starts the banner sequence. Banners try the
 * Facebook child first and, ten seconds later, the AdMob child if isBannerLoaded is still false.
 * Interstitials and rewarded videos walk a fixed chain of child objects (ironsource, unity,
 * applovin, CB, facebook, admob), each gated by a remote-settings flag, and stop at the first
 * network whose show call returns true. A HideAds preference of 1 suppresses banners and
 * interstitials but not rewarded videos. Each path reports to Firebase Analytics through LogEvent,
 * and Facebook sharing falls back to a login whose callback retries the share.
 */
#pragma warning disable CS0618

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Facebook.Unity.Example;
using Firebase;
using Firebase.Analytics;
using GoogleMobileAds;
using System.Collections.Generic;

/// <summary>
/// Expects child objects named facebook, admob, ironsource, unity, applovin and CB that carry the
/// matching network scripts; transform.Find returns null for a missing child, so the chained
/// GetComponent call would throw.
/// </summary>
public class DMAD : MonoBehaviour {

	/// <summary>
	/// Backing field for Instance, set by Awake on the first copy or lazily by the getter.
	/// </summary>
	static DMAD instance;

	[Header ("IGNORE THESE")]
	public Text AM_Status;
	public Text IS_Status;
	public Text UA_Status;
	public Text AL_Status;
	public Text CB_Status;
	public Text FB_Status;
	
	[Header ("Desi Mediation 1.0")]
	public bool isHideAds;
	public bool isTestAds;
	public bool isLog;

	[Header ("Android Admob IDs")]
	public string GP_AppId = string.Empty;
	public string gPBannerID = string.Empty;
	public string gPInterstitialID = string.Empty;
	public string gPCrossPromoID = string.Empty;
	public string gPRewardedID = string.Empty;

	[Space(10)]

	[Header ("iOS Admob IDs")]
	public string iOSAppId = string.Empty;
	public string iOSBannerID = string.Empty;
	public string iOSInterstitialID = string.Empty;
	public string iOSCrossPromoID = string.Empty;
	public string iOSRewardedID = string.Empty;
	
	[Space(10)]

	[Header ("Facebook IDs")]
	public string FB_BannerID = string.Empty;
	public string FB_InterstitialID = string.Empty;
	public string FB_RewardedID = string.Empty;

	[Space(10)]
	public string Unity_GameID = string.Empty;

	public string IronSource_AppKey = string.Empty;

	[HideInInspector]
	public string Applovin_InterID = "YOUR_APPLOVIN_INTERSTITIAL_ID";
	[HideInInspector]
	public string Applovin_RewID = "YOUR_APPLOVIN_REWARDED_ID";

	[Space(10)]

	public string bundleIdentifier = string.Empty;
	public string FB_URLToShare = string.Empty;

	//ios
	public string iOSGameURL = string.Empty; 
		
	//BannerStuff
	[Space(10)]
	public bool showBannerOnStart = true;
	public GameAccount gameAccount;
	public BannerType BannerType = BannerType.SMART_BANNER;
    public AudienceNetwork.AdPosition FBbannerPosition = AudienceNetwork.AdPosition.TOP;
    public GoogleMobileAds.Api.AdPosition bannerPosition;

	[Space(10)]
	[HideInInspector]
	public bool isRV_Loaded;

	[HideInInspector]
	public bool isBannerLoaded;
	public bool isHideBanner;

	/// <summary>
	/// When no Awake has run yet, searches the scene for a DMAD and marks its object persistent;
	/// returns null if the scene has none.
	/// </summary>
	public static DMAD Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<DMAD> ();
				if (instance && instance.gameObject) {
					DontDestroyOnLoad (instance.gameObject);
				}
			}

			return instance;
		}
	}

	void Awake ()
	{
		// The first instance initialises Facebook once and survives scene loads; any later copy
		// destroys its own object and loads no banner.
		if (instance == null)
		{
			instance = this;
			initializeFB();
			DontDestroyOnLoad (this);

		}
		else if (this != instance)
		{
			Debug.Log ("DMAD: != instance");
			Destroy (gameObject);
			return;
		}
		else{
			
			instance = this;
			initializeFB();
			DontDestroyOnLoad (this);

		}
		StartCoroutine(LoadBanner());
	}
	public void HideBanner()
	{
		// Clearing isBannerLoaded lets a later ShowBanner run both network attempts again;
		// isHideBanner stays true until ShowBanner clears it.
		isBannerLoaded = false;
		isHideBanner = true;
		transform.Find("facebook").GetComponent<Ads_Facebook_Script>().HideBanner();
		transform.Find("admob").GetComponent<Ads_Admob_Script>().HideBanner();
	}

	public void ShowBanner()
	{
		isHideBanner = false;
		StartCoroutine(LoadBanner());
	}

	/// <summary>
	/// The Facebook banner is requested first with AdMob's hidden, so only one shows; after a fixed
	/// 10-second wait, if isBannerLoaded is still false, Facebook's banner is hidden and AdMob's is
	/// loaded. Both remote flags default to true when the key is absent.
	/// </summary>
	IEnumerator LoadBanner()
	{
		// Exits before any network call when banners are off at start or HideAds is 1; GetInt
		// yields 0 for an unset key, so banners show by default.
		if (!showBannerOnStart || PlayerPrefs.GetInt("HideAds") == 1)
			yield break;
		else
		{
			if (RemoteSettings.GetBool("facebook", true) && !isBannerLoaded) {
				LogEvent("ironsource_banner");
				transform.Find("admob").GetComponent<Ads_Admob_Script>().HideBanner();
				transform.Find("facebook").GetComponent<Ads_Facebook_Script>().LoadBanner();
				
			}

			// Gives the Facebook request time to set isBannerLoaded; if nothing sets it in 10
			// seconds, AdMob is also requested.
			yield return new WaitForSeconds(10f);

			if (RemoteSettings.GetBool("Admob", true) && !isBannerLoaded) {
				LogEvent("admob_banner");
				transform.Find("facebook").GetComponent<Ads_Facebook_Script>().HideBanner();
				transform.Find("admob").GetComponent<Ads_Admob_Script>().LoadBanner();
			}
		}
		
	}

	public bool isInternetAvailable ()
	{
		// Only NotReachable counts as offline; carrier or local-network reachability returns true
		// without testing an actual connection.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		} else {
			return true;
		}
	}

	void initializeFB()
    {
        // FB.Init completes asynchronously: OnInitComplete logs the outcome, and OnHideUnity runs
        // when the platform hides or shows the game.
        FB.Init(OnInitComplete, OnHideUnity);
    }

	//For Interstitial ads
	public void ShowInterstitial(){
		// The HideAds check only skips the coroutine; AdRequested is logged either way.
		if (PlayerPrefs.GetInt ("HideAds") != 1) {
			StartCoroutine (showAd(1));
		}
		LogEvent("AdRequested");
	}

	/// <summary>
	/// Tries networks in a fixed order and stops at the first whose ShowRewardBasedVideo returns
	/// true; because &amp;&amp; short-circuits, a remotely disabled network is never asked. If
	/// every network declines, nothing is logged and noVideoAvailable is not called from here.
	/// </summary>
	public void ShowRewardBasedVideo()
	{
		if(RemoteSettings.GetBool("IronSource", true) && transform.Find("ironsource").GetComponent<Ads_IronSource_Script>().ShowRewardBasedVideo()){
			LogEvent("ironsource_rew");
		}
		else
		{
			if ((RemoteSettings.GetBool("UnityAds", true)) && transform.Find("unity").GetComponent<Ads_Unity_Script>().ShowRewardBasedVideo()) {
				LogEvent("unity_rew");
			}
			else
			{
				if (RemoteSettings.GetBool("Applovin", true) && transform.Find("applovin").GetComponent<Ads_Applovin_Script>().ShowRewardBasedVideo()) {
					LogEvent("applovin_rew");
				}
				else
				{
					if (RemoteSettings.GetBool("Chartboost", true) && transform.Find("CB").GetComponent<Ads_Chartboost_Script>().ShowRewardBasedVideo()) {
						LogEvent("chartboost_rew");
					}
					else
					{
						if (RemoteSettings.GetBool("FaceBook", true) && transform.Find("facebook").GetComponent<Ads_Facebook_Script>().ShowRewardBasedVideo()) {
							LogEvent("facebook_rew");
						}
						else
						{
							if(RemoteSettings.GetBool("Admob", true) && transform.Find("admob").GetComponent<Ads_Admob_Script>().ShowRewardBasedVideo()){
								LogEvent("admob_rew");
							}
						}
					}
					
				}
				
			}
			
		}
	}

	/// <summary>
	/// Shows the loading overlay (first child of the object tagged Loading), waits half a second,
	/// then walks the same network order as rewarded videos, hiding the overlay right after a
	/// successful show. Only adType 1 is handled.
	/// </summary>
	IEnumerator showAd(int adType)
	{
		GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		if (adType == 1) {
			if (RemoteSettings.GetBool("IronSource", true) && transform.Find("ironsource").GetComponent<Ads_IronSource_Script>().ShowInterstitial()) {
				LogEvent("ironsource_inter");
				GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
			} else {
				if (RemoteSettings.GetBool("UnityAds", true) && transform.Find("unity").GetComponent<Ads_Unity_Script>().ShowInterstitial()) {
					LogEvent("unity_inter");
					GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
				} else {
					if (RemoteSettings.GetBool("Applovin", true) && transform.Find("applovin").GetComponent<Ads_Applovin_Script>().ShowInterstitial()) {
						LogEvent("applovin_inter");
						GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
					} else {
						if (RemoteSettings.GetBool("Chartboost", true) && transform.Find("CB").GetComponent<Ads_Chartboost_Script>().ShowInterstitial()) {
							LogEvent("chartboost_inter");
							GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
						} else {
							if (RemoteSettings.GetBool("FaceBook", true) && transform.Find("facebook").GetComponent<Ads_Facebook_Script>().ShowInterstitial()) {
								LogEvent("facebook_inter");
								GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
							} else {
								if (RemoteSettings.GetBool("Admob", true) && transform.Find("admob").GetComponent<Ads_Admob_Script>().ShowInterstitial()) {
									LogEvent("admob_inter");
									GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
								} else {
									// Reached only when all six networks are disabled or decline,
									// so the overlay stays up 3 seconds in total (0.5 + 2.5)
									// before it is hidden.
									yield return new WaitForSeconds(2.5f);
									GameObject.FindGameObjectWithTag("Loading").transform.GetChild(0).gameObject.SetActive(false);
								}
							}
						}
					}
				}
			}
		}
	}

	public void LogEvent(string eventString){
		// Event names pass to Firebase unchanged and with no parameters.
		FirebaseAnalytics.LogEvent (eventString);
	}

	/// <summary>
	/// Reward callback: finds the object named GameController and revives the player, then clears
	/// isRV_Loaded on the singleton rather than on this copy.
	/// </summary>
	public void giveRewardToUser ()
	{
		//optional add coins here.
		GameObject.Find("GameController").GetComponent<GameController>().reviveSuccess();
		Instance.isRV_Loaded = false;
	}

	public void noVideoAvailable ()
	{
		//no video available show message or anything.
	}

	public int getRateUsFrequency ()
	{
		// Falls back to 4 when the remote key ShowRateUsAfterTimes is absent.
		int rateFreq = RemoteSettings.GetInt("ShowRateUsAfterTimes", 4);
		return rateFreq;
	}

	public string ShowMoreFun(){
		string moreFunURL = string.Empty;
		// Any account other than the two handled gets an empty string, though the button press is
		// still logged.
		if (gameAccount == GameAccount.HAPPYBG)
			moreFunURL = "market://search?q=Sample+Publisher+One&c=apps";
		else if (gameAccount == GameAccount.AUTOBOT)
			moreFunURL = "market://search?q=Sample+Publisher+Two&c=apps";
		LogEvent("MoreFunBtnPressed");
		return moreFunURL;
	}

	public string ShowRateUs(){
		// Builds a Play Store market URI from bundleIdentifier and logs the press.
		string rateUsURL = "market://details?id=" + bundleIdentifier;
		LogEvent("RateUsBtnPressed");
		return rateUsURL;
	}
		
	private void OnInitComplete()
    {
        // Logs login and initialisation state to the example LogView, plus the current token when
        // one exists.
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        LogView.AddLog(logMessage);
        if (AccessToken.CurrentAccessToken != null)
        {
            LogView.AddLog(AccessToken.CurrentAccessToken.ToString());
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        LogView.AddLog("Is game shown: " + isGameShown);
    }


	/// <summary>
	/// Shares FB_URLToShare as both content and image link when logged in; otherwise starts login,
	/// and HandleResult calls back here only once login succeeds, so a declined login ends the
	/// attempt without looping.
	/// </summary>
	public void ShareOnFacebook(){
		string linkString = "You can't BEAT level 10. Download Now ";
		if (FB.IsLoggedIn)
		{
			FB.ShareLink(
		    	new System.Uri(FB_URLToShare),
		    	"Download Now ",
		    	linkString,
		    	new System.Uri(FB_URLToShare)
			);
		}
        else{

			
			CallFBLogin ();
		}
	}


	void CallFBLogin()
	{
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");
       
		// HandleResult receives the outcome whether the user accepts or cancels.
		FB.LogInWithReadPermissions(permissions, HandleResult);
	}

	/// <summary>
	/// Logs every result and re-enters ShareOnFacebook only when login is now active.
	/// </summary>
	protected void HandleResult(IResult result)
    {
        LogView.AddLog(result.ToString());
        if (FB.IsLoggedIn)
        {
			ShareOnFacebook ();
		}
	}

}
