/*
 * Owns one AdMob banner and one AdMob interstitial for its GameObject and logs every event both
 * raise. Start sets the default bottom position, creates and loads the banner and the
 * interstitial, and only then subscribes the handlers, since that step dereferences both objects.
 * ShowBanner and StopBannerAds show or hide the current banner, and SetBannerPosition rebuilds the
 * banner at a new position through RequestBanner. ShowInterstitial shows the interstitial if it is
 * ready and then requests the next load.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {

    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Read by RequestBanner when a banner is built; changing it alone does not move a banner that
    /// already exists.
    /// </summary>
    private AdPosition bannerPosition;

    private void Start()
    {
        bannerPosition = AdPosition.Bottom;
        RequestBanner();
        RequestInterstitial();
        RegisterAdMobEvents();
    }

    /// <summary>
    /// Destroying the previous view before replacing the field keeps a single native banner; on the
    /// first call the field is still null, so nothing is destroyed.
    /// </summary>
    private void RequestBanner () {
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID"; //AdMob Banner
        
        // Destroy old banner view, it it exists
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adUnitId, AdSize.Banner, bannerPosition);
        Debug.Log("Bannerview : " + bannerView);
        // Load a banner ad.
        bannerView.LoadAd(new AdRequest.Builder().Build());
        
    }
    
    /// <summary>
    /// Replaces the field with a new interstitial; it is called once from Start, and later loads
    /// reuse that same object.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID"; //AdMob Interstitial
 
        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);
        Debug.Log("Interstitial: " + interstitial);
        // Load an interstitial ad.
        interstitial.LoadAd(new AdRequest.Builder().Build());
        
    }

    public void ShowInterstitial ()
    {
        // A new load is requested after a show or a miss, so a later call can show again.
        if (interstitial.IsLoaded()) 
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not loaded yet.");
        }
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
    
    /// <summary>
    /// Acts on the current view only and requests no new ad; it needs Start to have run, since
    /// bannerView is null until then.
    /// </summary>
    public void ShowBanner ()
    {
        bannerView.Show();
    }

    public void StopBannerAds()
    {
        // Hides the current view without destroying it, so ShowBanner can bring the same banner
        // back.
        bannerView.Hide();
    }
    
    /// <summary>
    /// Maps 0 to 5 onto the six positions; any other value keeps the previous position and still
    /// rebuilds the banner, so SetBannerPosition(9) after SetBannerPosition(3) reloads a new top
    /// banner.
    /// </summary>
    public void SetBannerPosition(int pos) {
        switch (pos)
        {
            case 0:
                bannerPosition = AdPosition.Bottom;
                break;
            case 1:
                bannerPosition = AdPosition.BottomLeft;
                break;
            case 2:
                bannerPosition = AdPosition.BottomRight;
                break;
            case 3:
                bannerPosition = AdPosition.Top;
                break;
            case 4:
                bannerPosition = AdPosition.TopLeft;
                break;
            case 5:
                bannerPosition = AdPosition.TopRight;
                break;
            default :
                Debug.Log("Default position is set.");
                break;
        }

        // A new banner view and a fresh ad request are made on every call, even when the position
        // did not change.
        RequestBanner();
    }

    /// <summary>
    /// Handlers are bound to the objects that exist when this runs, which is once, from Start.
    /// </summary>
    private void RegisterAdMobEvents()
    {
        
        bannerView.AdLoaded += new EventHandler<EventArgs>(HandleAdLoaded);
        bannerView.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(HandleAdFailedToLoad);
        bannerView.AdOpened += new EventHandler<EventArgs>(HandleAdOpened);
        bannerView.AdClosing += new EventHandler<EventArgs>(HandleAdClosing);
        bannerView.AdClosed += new EventHandler<EventArgs>(HandleAdClosed);
        bannerView.AdLeftApplication += new EventHandler<EventArgs>(HandleAdLeftApplication);
        
        interstitial.AdLoaded += new EventHandler<EventArgs>(HandleInterstitialLoaded);
        interstitial.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(HandleInterstitialFailedToLoad);
        interstitial.AdOpened += new EventHandler<EventArgs>(HandleInterstitialOpened);
        interstitial.AdClosing += new EventHandler<EventArgs>(HandleInterstitialClosing);
        interstitial.AdClosed += new EventHandler<EventArgs>(HandleInterstitialClosed);
        interstitial.AdLeftApplication += new EventHandler<EventArgs>(HandleInterstitialLeftApplication);

    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // The failure text comes from the Message property of AdFailedToLoadEventArgs.
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }
    
    /// <summary>
    /// Private unlike the other handlers; subscription still works because it is bound from inside
    /// the class.
    /// </summary>
    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }
    
    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }
    
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }
    
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }
    
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }
    
    /// <summary>
    /// Also private, and bound from inside the class in the same way.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }
    
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }
    
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
}
