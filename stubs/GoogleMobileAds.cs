// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no ad is fetched or drawn. Loading an ad
// makes it ready and raises AdLoaded at the next frame, as the plug-in's callback comes; showing
// one writes so, raises AdOpened and uses an interstitial up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api;

public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

public class AdSize
{
    public static readonly AdSize Banner = new AdSize();
}

public class AdRequest
{
    public class Builder
    {
        public AdRequest Build() => new AdRequest();
    }
}

public class AdFailedToLoadEventArgs : EventArgs
{
    public string Message;
}

// What a banner and an interstitial share: loading, showing and the events.
public abstract class AdView
{
    public EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
    public EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
    protected bool loaded;
    protected string what;

    public void LoadAd(AdRequest request)
    {
        loaded = true;
        Console.WriteLine("AdMob " + what + " loaded");
        Engine.Later(() => AdLoaded?.Invoke(this, EventArgs.Empty));
    }

    protected void Opened()
    {
        Console.WriteLine("AdMob " + what + " shown");
        AdOpened?.Invoke(this, EventArgs.Empty);
    }
}

public class InterstitialAd : AdView
{
    public InterstitialAd(string adUnitId) { what = "interstitial"; }
    public bool IsLoaded() => loaded;

    public void Show()
    {
        if (!loaded) return;
        loaded = false;
        Opened();
    }
}

public class BannerView : AdView
{
    public BannerView(string adUnitId, AdSize size, AdPosition position) { what = "banner at " + position; }
    public void Show() => Opened();
    public void Hide() => Console.WriteLine("AdMob " + what + " hidden");
    public void Destroy() => Console.WriteLine("AdMob " + what + " destroyed");
}
