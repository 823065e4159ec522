// Stand-in for the AppLovin Unity plugin: preload fills the zone, show runs the plugin's events, sent to the listener object by SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
    static bool initialized;
    static string listener;
    static readonly HashSet<string> inters = new HashSet<string>();
    static readonly HashSet<string> rewarded = new HashSet<string>();

    public static void InitializeSdk()
    {
        initialized = true;
        Console.WriteLine("[AppLovin] initialized");
    }

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static void PreloadInterstitial(string zoneId = null)
    {
        Send(Fill(inters, zoneId) ? "LOADEDINTER" : "LOADINTERFAILED");
    }

    public static bool HasPreloadedInterstitial(string zoneId = null) { return inters.Contains(zoneId ?? ""); }

    public static void ShowInterstitial(string zoneId = null)
    {
        if (!inters.Remove(zoneId ?? "")) return;
        Console.WriteLine("[AppLovin] interstitial shown");
        // Displayed and hidden are sent back to back in this stub with nothing on screen; the
        // plugin sends the hidden event only once the player closes the ad.
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial(string zoneId = null)
    {
        Send(Fill(rewarded, zoneId) ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }

    public static bool IsIncentInterstitialReady(string zoneId = null) { return rewarded.Contains(zoneId ?? ""); }

    public static void ShowRewardedInterstitial(string zoneId = null)
    {
        if (!rewarded.Remove(zoneId ?? "")) return;
        Console.WriteLine("[AppLovin] rewarded shown");
        Send("DISPLAYEDREWARDED");
        Send("REWARDAPPROVEDINFO|1|reward");
        Send("HIDDENREWARDED");
    }

    static bool Fill(HashSet<string> zones, string zoneId)
    {
        if (initialized)
        {
            zones.Add(zoneId ?? "");
        }
        return initialized;
    }

    static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null)
        {
            target.SendMessage("onAppLovinEventReceived", ev);
        }
    }

    internal static void Reset()
    {
        initialized = false;
        listener = null;
        inters.Clear();
        rewarded.Clear();
    }
}
