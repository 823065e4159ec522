// Stand-in for the ironSource SDK: rewarded video available once initialized, interstitial ready once loaded; shows run the SDK's events (a video closed early has no reward event).
using System;
using System.Collections.Generic;

public static class IronSourceAdUnits
{
    public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }
    public static string INTERSTITIAL { get { return "interstitial"; } }
}

public class IronSourceError
{
    readonly string description;
    public IronSourceError(string description) { this.description = description; }
    public override string ToString() { return description; }
}

public class IronSourcePlacement
{
    readonly string name;
    public IronSourcePlacement(string placementName) { name = placementName; }
    public override string ToString() { return name; }
}

/// <summary>The SDK's events; the agent raises them while it works.</summary>
public static class IronSourceEvents
{
    public static Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
    public static Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent, onRewardedVideoAdShowFailedEvent;
    public static Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void Reset() { StubEvents.Clear(typeof(IronSourceEvents)); }
}

public class IronSource
{
    static IronSource agent;
    readonly HashSet<string> units = new HashSet<string>();
    bool interstitialReady;

    /// <summary>Set by a test: the player closes the next rewarded video before its end.</summary>
    public bool closeNextVideoEarly;

    public static IronSource Agent { get { return agent ?? (agent = new IronSource()); } }

    public void init(string appKey, params string[] adUnits)
    {
        units.UnionWith(adUnits);
        Console.WriteLine("[IronSource] initialized " + string.Join(", ", adUnits) + " for app key " + appKey);
        // Availability is announced inside init as soon as the unit is named. The real SDK reports
        // it later, once a video has been fetched.
        if (isRewardedVideoAvailable()) IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(true);
    }

    public void loadInterstitial()
    {
        // Loading succeeds exactly when the interstitial unit was passed to init, and it reports
        // before returning. The real SDK loads over the network and can fail for other reasons.
        interstitialReady = units.Contains(IronSourceAdUnits.INTERSTITIAL);
        if (interstitialReady) IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
        else IronSourceEvents.onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError("interstitial not initialized"));
    }

    public bool isInterstitialReady() { return interstitialReady; }

    public bool isRewardedVideoAvailable() { return units.Contains(IronSourceAdUnits.REWARDED_VIDEO); }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            IronSourceEvents.onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError("no interstitial loaded"));
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[IronSource] interstitial shown");
        IronSourceEvents.onInterstitialAdOpenedEvent?.Invoke();
        IronSourceEvents.onInterstitialAdShowSucceededEvent?.Invoke();
        IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
    }

    public void showRewardedVideo(string placementName)
    {
        if (!isRewardedVideoAvailable())
        {
            IronSourceEvents.onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError("rewarded video not initialized"));
            return;
        }
        Console.WriteLine("[IronSource] rewarded video shown at " + placementName);
        IronSourceEvents.onRewardedVideoAdOpenedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdStartedEvent?.Invoke();
        if (!closeNextVideoEarly)
        {
            IronSourceEvents.onRewardedVideoAdEndedEvent?.Invoke();
            IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement(placementName));
        }
        closeNextVideoEarly = false;
        IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
        // Availability is reported true again straight away, so videos can be shown back to back.
        // The real SDK fetches a new video first.
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(true);
    }

    public void onApplicationPause(bool isPaused) { Console.WriteLine("[IronSource] application " + (isPaused ? "paused" : "resumed")); }

    internal static void Reset() { agent = null; }
}
