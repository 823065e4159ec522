using UnityEngine;

/// <summary>
/// Values are explicit, so reordering members keeps their numbers.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    /// <summary>
    /// Referencing this member raises an obsolete warning at compile time.
    /// </summary>
    [System.Obsolete("This ad size has been deprecated in SDK 6.1.0. Use LargeBanner instead.")]
    TABLET_BANNER = 4,
    SMART_BANNER = 5
}

/// <summary>
/// Implicit values from 0 to 4 in declaration order. Inserting a member shifts every later value.
/// </summary>
public enum BannerType{
    BANNER,
    MEDIUM_RECTANGLE,
    IAB_BANNER,
    LEADERBOARD,
    SMART_BANNER
}

namespace AudienceNetwork
{
    /// <summary>
    /// Implicit values from 0 in declaration order. The names carry the banner height.
    /// </summary>
    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250,
    }

    public enum AdPosition
    {
        CUSTOM,
        TOP,
        BOTTOM,
    }

    /// <summary>
    /// Internal, so it is visible only inside this assembly.
    /// </summary>
    enum NativeAdType
    {
        NativeAd,
        NativeBannerAd,
    }

    interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
        void setIsChildDirected(bool childDirected);
    }

    /// <summary>
    /// The public callbacks take no arguments, or only an error string. The internal External
    /// variants also carry an int uniqueId.
    /// </summary>
    public delegate void FBAdViewBridgeCallback ();
    public delegate void FBAdViewBridgeErrorCallback (string error);
    delegate void FBAdViewBridgeExternalCallback (int uniqueId);
    delegate void FBAdViewBridgeErrorExternalCallback (int uniqueId, string error);

    public delegate void FBInterstitialAdBridgeCallback ();
    public delegate void FBInterstitialAdBridgeErrorCallback (string error);
    delegate void FBInterstitialAdBridgeExternalCallback (int uniqueId);
    delegate void FBInterstitialAdBridgeErrorExternalCallback (int uniqueId, string error);

    public delegate void FBRewardedVideoAdBridgeCallback ();
    public delegate void FBRewardedVideoAdBridgeErrorCallback (string error);
    delegate void FBRewardedVideoAdBridgeExternalCallback (int uniqueId);
    delegate void FBRewardedVideoAdBridgeErrorExternalCallback (int uniqueId, string error);

    public delegate void FBNativeAdBridgeCallback ();
    public delegate void FBNativeAdBridgeErrorCallback (string error);
    delegate void FBNativeAdBridgeExternalCallback (int uniqueId);
    delegate void FBNativeAdBridgeErrorExternalCallback (int uniqueId, string error);

}

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Any type passed to ResultCallback must implement this interface.
    /// </summary>
    public interface Result
    {
        Status getStatus();
    }

    /// <summary>
    /// R is constrained to Result, so onResult can always call getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}

namespace ChartboostSDK {
	/// <summary>
	/// Behavior for how CBUnity handles a click error.
	/// </summary>
	public enum CBClickError {
		/// <summary>
		/// Error occurred attempting to parse the click-through URL, or the URL scheme is null or invalid.
		/// </summary>
		UriInvalid = 0,
		
		/// <summary>
		/// Error occurred while opening the click-through URL to the external app or UIWebView. Note: only occurs when `willDisplayVideo()` returns false.
		/// </summary>
		UriUnrecognized = 1,
		
		/// <summary>
		/// The user had not yet passed the age gate.
		/// </summary>
		AgeGateFailure = 2,
		
		/// <summary>
		/// Error occurred because the Chartboost session or app has been paused or not initialized. 
		/// </summary>
		Internal = 3,
	}
}

namespace ChartboostSDK {
	/// <summary>
	/// Determines the behavior of the status bar when the Chartboost webview is shown.
	/// </summary>
	public enum CBStatusBarBehavior {
		/// <summary>
		/// Do not hide the status bar.
		/// </summary>
		Ignore = 0,
		
		/// <summary>
		/// Hide the status bar unless the device only has the on-screen buttons.
		/// </summary>
		RespectButtons = 1,
		
		/// <summary>
		/// Always hide the status bar, regardless of the screen.
		/// </summary>
		Respect = 2,
	}
}

namespace ChartboostSDK {
	/// <summary>
	/// Specifies an in-app level type for use in calls to <see cref="CBAnalytics.LevelAchieved"/>
	/// </summary>
	public enum CBLevelType {
		/// <summary>
		/// Identifier for in-app levels that are sequential in nature and that were
		/// reached at the same time. An example video game where the highest "region" 
		/// the player has reached in Africa is level 5: Table Mountain.
		/// 
		/// This would only be used for the first Level Achieved call after a level up.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		
		/// <summary>
		/// Identifier for in-app levels that are sequential in nature and are part of a group.
		/// An example video game where the player is in "region" 5: Table Mountain of Africa
		/// and the player just arrived in this area having just completed Africa's
		/// Sand Valley, which was level 4 of Africa.
		/// 
		/// This would be used for all Level Achieved calls after the first Highest Level Reached.
		/// </summary>
		CURRENT_AREA = 2,
		
		
		/// <summary>
		/// Identifier for in-app levels that are numeric in nature and signify character progress
		/// as in an RPG. An example video game would be "She has now reached Level 5 of Explorer
		/// and would like to get the Web Slinger badge by reaching level 6".
		/// </summary>
		CHARACTER_LEVEL = 3,
		
		
		/// <summary>
		/// Identifier for in-app levels that have a sequence to them but are not under another
		/// larger category. An example video game would be picking up the red flag after
		/// getting the blue flag.
		/// </summary>
		OTHER_SEQUENTIAL = 4,
		
		/// <summary>
		/// Identifier for in-app levels that don't fit any other category. An example game 
		/// would be finding the Yoshi Egg in the List of Game Events.
		/// </summary>
		OTHER_NONSEQUENTIAL = 5,
		
	}
}

public static class GPGSIds
{
	/// <summary>
	/// A const is copied into calling code at compile time, so callers in other assemblies need
	/// rebuilding after a change.
	/// </summary>
	public const string leaderboard_time_shoot_scoreboard = "YOUR_LEADERBOARD_ID";
}

/// <summary>
/// Implicit values: HAPPYBG is 0, AUTOBOT is 1.
/// </summary>
public enum GameAccount
{
	HAPPYBG,
	AUTOBOT
}
