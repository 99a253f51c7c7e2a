// Stand-in for the AppLovin plug-in: no ad is fetched or drawn. Preloading makes an interstitial
// ready; showing it writes so and uses it up.
using System;

public static class AppLovin
{
    static bool preloaded;
    public static void InitializeSdk() { }
    public static void PreloadInterstitial() => preloaded = true;
    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        if (!preloaded) return;
        preloaded = false;
        Console.WriteLine("AppLovin interstitial shown");
    }
}
