// Stand-in for the AppLovin ad SDK: nothing is fetched or shown. A rewarded video plays at once
// and is reported to the listener as the SDK reports an approved reward and a closed video; other
// calls print that they were made.
using System;
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool videoReady;

    public static void SetSdkKey (string key) => Console.WriteLine ("AppLovin: sdk key set");

    public static void InitializeSdk () => Console.WriteLine ("AppLovin: sdk initialized");

    public static void PreloadInterstitial (string zone) => Console.WriteLine ("AppLovin: interstitial preloaded");

    public static void LoadRewardedInterstitial (string zone)
    {
        videoReady = true;
        Console.WriteLine ("AppLovin: rewarded video ready");
    }

    public static bool IsIncentInterstitialReady (string zone) => videoReady;

    public static void SetUnityAdListener (string gameObjectName) => listener = gameObjectName;

    public static void ShowAd (float x, float y) => Console.WriteLine ("AppLovin: banner shows");

    public static void ShowRewardedInterstitial (string placement)
    {
        videoReady = false;
        Console.WriteLine ("AppLovin: rewarded video played");
        GameObject.Find (listener).SendMessage ("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
        GameObject.Find (listener).SendMessage ("onAppLovinEventReceived", "HIDDENREWARDED");
    }
}
