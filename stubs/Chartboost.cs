// Stand-in for the Chartboost plug-in (ChartboostSDK): no ad is fetched or drawn. Caching an
// interstitial makes it ready at once; showing one writes what it shows and uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Console.WriteLine("Chartboost interstitial shown at " + location);
        }

        public static void showMoreApps(CBLocation location) => Console.WriteLine("Chartboost more apps shown at " + location);
    }

    public static class CBExternal
    {
        public static void cacheInterstitial(CBLocation location) => Chartboost.cacheInterstitial(location);
    }

    public class CBSettings
    {
        public static CBSettings Instance { get; } = new CBSettings();
        public string androidAppId, androidAppSecret;
        public void SetAndroidAppId(string id) => androidAppId = id;
        public void SetAndroidAppSecret(string secret) => androidAppSecret = secret;
    }
}
