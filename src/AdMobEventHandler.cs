/*
 * Static logging callbacks that AdManager attaches to AdMob ad events; each one writes a fixed
 * message to the Unity log and keeps no state.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdMobEventHandler {
    public static void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received.");
    }

    /// <summary>
    /// Declared with plain EventArgs, yet it can be wrapped as
    /// EventHandler&lt;AdFailedToLoadEventArgs&gt; through delegate parameter contravariance; the
    /// failure message is not read.
    /// </summary>
    public static void HandleAdFailedToLoad(object sender, EventArgs args)
    {
        Debug.Log("Interstitial Failed to load");
    }

    public static void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("Interstitial Ad Opened");
    }

    public static void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("Interstitial Ad Closing");
    }

    public static void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("Interstitial Ad Closed");
    }

    public static void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("Interstitial Ad Left Application");

    }
}
