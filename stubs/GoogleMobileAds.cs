// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no ad is fetched or drawn. Loading an ad
// makes it ready and raises AdLoaded at the next frame, as the plug-in's callback would come;
// showing one writes what it shows, raises AdOpened and uses an interstitial up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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

    /// <summary>What a banner and an interstitial share: loading and the events.</summary>
    public abstract class AdView
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        protected bool loaded;

        protected abstract string What { get; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("AdMob " + What + " loaded");
            Engine.Later(() => AdLoaded?.Invoke(this, EventArgs.Empty));
        }

        protected void Opened()
        {
            Console.WriteLine("AdMob " + What + " shown");
            AdOpened?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) { }
        protected override string What => "interstitial";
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
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }
        protected override string What => "banner at " + position;
        public void Show() => Opened();
        public void Hide() => Console.WriteLine("AdMob " + What + " hidden");
        public void Destroy() => Console.WriteLine("AdMob " + What + " destroyed");
    }
}
