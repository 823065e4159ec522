// The tests' reset of the SDK stand-ins: clears the static state of each, so a test starts from nothing.
using System;
using System.Reflection;

public static class StubServices
{
    public static void ResetAll()
    {
        UnityEngine.Advertisements.Advertisement.Reset();
        UnityEngine.Purchasing.UnityPurchasing.Reset();
        Facebook.Unity.FB.Reset();
        IronSource.Reset();
        IronSourceEvents.Reset();
        ChartboostSDK.Chartboost.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        AppLovin.Reset();
    }
}

/// <summary>Clears the static events of an SDK stand-in.</summary>
static class StubEvents
{
    internal static void Clear(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                f.SetValue(null, null);
            }
        }
    }
}
