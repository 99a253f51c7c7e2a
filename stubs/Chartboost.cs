// Stand-in for the Chartboost plug-in (ChartboostSDK): no ad is fetched or drawn. Caching an
// interstitial makes it ready; showing it writes so and uses it up.
using System;

namespace ChartboostSDK;

public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation();
}

public static class Chartboost
{
    static bool cached;
    public static void cacheInterstitial(CBLocation location) => cached = true;
    public static bool hasInterstitial(CBLocation location) => cached;

    public static void showInterstitial(CBLocation location)
    {
        if (cached) Console.WriteLine("Chartboost interstitial shown");
        cached = false;
    }

    public static void showMoreApps(CBLocation location) => Console.WriteLine("Chartboost more apps shown");
}

public static class CBExternal
{
    public static void cacheInterstitial(CBLocation location) => Chartboost.cacheInterstitial(location);
}

public class CBSettings
{
    public static readonly CBSettings Instance = new CBSettings();
    public void SetAndroidAppId(string id) { }
    public void SetAndroidAppSecret(string secret) { }
}
