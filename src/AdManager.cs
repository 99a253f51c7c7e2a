/*
 * Chooses and shows a full-screen ad from several ad SDKs: Unity Ads, Chartboost, AppLovin,
 * Leadbolt AppTracker and an AdMob interstitial. Awake and Start set up each SDK and start
 * preloading, so the show methods later only need to check readiness. Each show method returns
 * true only when its SDK reported an ad ready and the show call was made, and ShowAds uses that
 * result to fall back to a second network. ShowAds keeps a counter in PlayerPrefs: while it is at
 * or below the configured threshold, calls pick a static interstitial from the enabled networks;
 * once it passes the threshold, the call shows a video and resets the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Timers;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using AppTrackerUnitySDK;
using ChartboostSDK;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// AdMob interstitial created in Awake; ShowAdMobInterstitial reuses this same object and asks
    /// it to load again after each attempt.
    /// </summary>
    InterstitialAd interstitial;
    BannerView bannerView;

    /// <summary>
    /// Uses Awake so the SDKs begin loading and this field is set before Start methods in the scene
    /// run; every ID comes from GameData.Instance, which must already exist at this point.
    /// </summary>
    void Awake()
    {
        if (Advertisement.isSupported)
        {
            // The second argument is the test-mode flag, so live ads are requested.
            Advertisement.Initialize(GameData.Instance.unityAdID, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }

        // Caching the default-location interstitial here is what lets showChartboostAds find one
        // later through hasInterstitial.
        Chartboost.cacheInterstitial(CBLocation.Default);

        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        interstitial = new InterstitialAd(GameData.Instance.adMobId);
        // The first load is requested here; ShowAdMobInterstitial checks IsLoaded and requests
        // each later load.
        interstitial.LoadAd(new AdRequest.Builder().Build());
        // Must run after the interstitial is constructed, since it subscribes to that object's
        // events.
        RegisterAdMobEvents();
    }

    /// <summary>
    /// Handlers are subscribed before the session starts and the placements are cached, so
    /// callbacks raised by that caching are already received. The placement names "inapp" and
    /// "video" must match the names the two Leadbolt show methods check.
    /// </summary>
    void Start()
    {
        AppTrackerAndroid.onModuleLoadedEvent += onModuleLoaded;
        AppTrackerAndroid.onModuleClosedEvent += onModuleClosed;
        AppTrackerAndroid.onModuleFailedEvent += onModuleFailed;
        AppTrackerAndroid.onModuleCachedEvent += onModuleCached;
        AppTrackerAndroid.onMediaFinishedEvent += onMediaFinished;

        AppTrackerAndroid.startSession(GameData.Instance.leadBoltSDKKey);

        AppTrackerAndroid.loadModuleToCache("inapp");
        AppTrackerAndroid.loadModuleToCache("video");
    }

    // The AppTracker events are static, so a destroyed manager lets go of them.
    void OnDestroy()
    {
        AppTrackerAndroid.onModuleLoadedEvent -= onModuleLoaded;
        AppTrackerAndroid.onModuleClosedEvent -= onModuleClosed;
        AppTrackerAndroid.onModuleFailedEvent -= onModuleFailed;
        AppTrackerAndroid.onModuleCachedEvent -= onModuleCached;
        AppTrackerAndroid.onMediaFinishedEvent -= onMediaFinished;
    }

    /// <summary>
    /// Returns true as soon as Show is called on a ready ad; the result callback runs later, only
    /// logs the show result, and cannot change the returned value.
    /// </summary>
    public bool showUnityAds() {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result => {
                Debug.Log(result.ToString());
            };
            Advertisement.Show(null, options);

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Checks only the default location that Awake cached.
    /// </summary>
    public bool showChartboostAds()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// On a miss it requests another preload before returning false, so a later call may find an ad
    /// ready; the caller's fallback handles the current call.
    /// </summary>
    public bool showApplovinAds() {
        Debug.Log("*** CALL IN APPLOVING FUNC ***");
        if (AppLovin.HasPreloadedInterstitial())
        {
            Debug.Log("*** APPLOVING AVAILABLE ***");
            AppLovin.ShowInterstitial();

            return true;
        }
        else
        {
            Debug.Log("NOT AVAILABLE :(");
            AppLovin.PreloadInterstitial();

            return false;
        }
    }

    /// <summary>
    /// loadModule on a ready placement displays the cached "inapp" ad; true means the placement was
    /// ready, not that the ad was seen.
    /// </summary>
    public bool showLeadboltApptrackerInterstitialAds() {
        if (AppTrackerAndroid.isAdReady("inapp"))
        {
            AppTrackerAndroid.loadModule("inapp");

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Same readiness check as the interstitial variant, applied to the "video" placement cached in
    /// Start.
    /// </summary>
    public bool showLeadboltApptrackerVideoAds() {
        if (AppTrackerAndroid.isAdReady("video"))
        {
            AppTrackerAndroid.loadModule("video");

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Wires the shared static logging handlers to the AdMob objects; handlers are added on each
    /// call, so calling it twice would log each event twice.
    /// </summary>
    private void RegisterAdMobEvents() {

        if (bannerView != null)
        {
            bannerView.AdLoaded += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdLoaded);
            bannerView.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(AdMobEventHandler.HandleAdFailedToLoad);
            bannerView.AdOpened += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdOpened);
            bannerView.AdClosing += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdClosing);
            bannerView.AdClosed += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdClosed);
            bannerView.AdLeftApplication += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdLeftApplication);
        }
        interstitial.AdLoaded += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdLoaded);
        interstitial.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(AdMobEventHandler.HandleAdFailedToLoad);
        interstitial.AdOpened += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdOpened);
        interstitial.AdClosing += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdClosing);
        interstitial.AdClosed += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdClosed);
        interstitial.AdLeftApplication += new EventHandler<EventArgs>(AdMobEventHandler.HandleAdLeftApplication);
    }

    /// <summary>
    /// A new load is requested after a show or a miss, so a later call can show again.
    /// </summary>
    public bool ShowAdMobInterstitial() {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            interstitial.LoadAd(new AdRequest.Builder().Build());
            return true;
        }
        else
        {
            Debug.Log("Admob Interstitial is not loaded yet.");
            interstitial.LoadAd(new AdRequest.Builder().Build());
            return false;
        }
    }

    public void ShowStartAppAds() {
        
    }

    public void ShowSuperSonicAds() {
      
    }

    void onModuleLoaded(string placement) {
       print("Ad successfully loaded");
    }

    void onModuleClosed(string placement) {
       print("Ad closed by user");
    }

    /// <summary>
    /// The cached flag separates a failed background cache from a failed direct load of the
    /// placement.
    /// </summary>
    void onModuleFailed(string placement, string error, bool cached) {
        if(cached)
           print("Ad failed to cache");
        else
           print("Ad failed to load");
    }

    void onModuleCached(string placement) {       
       print("Ad successfully cached");
    }

    void onMediaFinished(bool viewCompleted) {
        if(viewCompleted)
           return;
        else
           return;
    }
    
    /// <summary>
    /// Each call makes one ad decision and updates the stored counter. With videoAdCounter 2, calls
    /// at counter 0, 1 and 2 show static ads and leave it at 1, 2 and 3; the next call sees 3 &gt;
    /// 2, shows a video and resets it to 0. The counter changes even when no network had an ad
    /// ready.
    /// </summary>
    public void ShowAds() {
        //show ads when counter reach to the gameplay counter
        int adCounter = PlayerPrefs.GetInt (SharedPreferences.currentGameAdsCounter, 0);

        //show interstitial video ads
        int adVideoCounter = PlayerPrefs.GetInt (SharedPreferences.videoAdCounter, 0);
        // Both values read 0 when their keys are missing, so with nothing stored 0 > 0 is false
        // and the first call takes the static branch.
        if (adCounter > adVideoCounter)
        {
            // The enabled flags are read with GetInt and no default, which returns 0 for a missing
            // key, so an unset flag counts as disabled. When just one video network is on, only
            // that one is tried, with no fallback.
            if (((PlayerPrefs.GetInt(SharedPreferences.UVEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBVEnabled) == 0)))
            {
                showUnityAds();
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.LBVEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.UVEnabled) == 0)))
            {
                showLeadboltApptrackerVideoAds();
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.LBVEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.UVEnabled) > 0)))
            {
                //all video ads are enabled
                string lastShownVideoAd = PlayerPrefs.GetString(SharedPreferences.adFourID, string.Empty);
                // With both video networks on, the stored last-shown id decides which SDK goes
                // first; the other is tried only when the first has nothing ready.
                if (lastShownVideoAd == "UV")
                {
                    if (showUnityAds())
                    {

                    }
                    else
                    {
                        showLeadboltApptrackerVideoAds();
                    }
                }
                else if (lastShownVideoAd == "LBV")
                {
                   if( showLeadboltApptrackerVideoAds())
                   {

                   }
                   else
                   {
                       showUnityAds();
                   }
                }
                else
                {
                    // Any other stored value, including the empty default, shows no video, yet the
                    // counter below is still reset.
                    Debug.Log("incorrect video ad sdk");
                }

            }
            else
            {
                Debug.Log("video ads disabled from plist file");
            }

            // The reset happens whichever video branch ran, so the next video comes only after the
            // counter climbs past the threshold again.
            adCounter = 0;
            PlayerPrefs.SetInt(SharedPreferences.currentGameAdsCounter, adCounter);
        }
        else
        {
            // The -1 is never used as a choice; every branch that reads randomAd first assigns it
            // from Random.Range.
            int randomAd = -1;
            //Show static ads
            if (((PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) == 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) == 0)))
            {
                // The three single-network branches fall back in a cycle, Chartboost to AppLovin,
                // AppLovin to Leadbolt, Leadbolt to Chartboost, without reading the fallback
                // network's own flag; the fallback's result is ignored.
                if (showChartboostAds())
                {

                }
                else
                {
                    showApplovinAds();
                }
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) == 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) == 0)))
            {
                if (showApplovinAds())
                {

                }
                else
                {
                    showLeadboltApptrackerInterstitialAds();
                }
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) == 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) == 0)))
            {
                if (showLeadboltApptrackerInterstitialAds())
                {

                }
                else
                {
                    showChartboostAds();
                }
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) == 0))) //first one is main ad
            {
                // Random.Range with int bounds excludes the maximum, so this gives 0 or 1 with
                // equal chance; the picked network goes first and the other one is the fallback.
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                     if(showChartboostAds()){}
                  else
                     showApplovinAds(); 
                }
                else if (randomAd == 1)
                {
                   if( showApplovinAds())
                   { }
                  else
                     showChartboostAds(); 
               }
            }

            else if (((PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) == 0))) //first one is main ad
            {
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                    if(showChartboostAds()){}
                  else
                     showLeadboltApptrackerInterstitialAds(); 
                }
                else if (randomAd == 1)
                {
                    if (showLeadboltApptrackerInterstitialAds())
                   {}
                  else
                     showChartboostAds(); 
                }
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) == 0))) //first one is main ad
            {
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                     if(showApplovinAds()){}
                  else
                     showChartboostAds(); 
                }
                else if (randomAd == 1)
                {
                   if (showChartboostAds())
                   {}
                  else
                     showApplovinAds(); 
                }
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) == 0))) //first one is main ad
            {
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                    if(showApplovinAds()){}
                  else
                     showLeadboltApptrackerInterstitialAds(); 
                }
                else if (randomAd == 1)
                {
                    if (showLeadboltApptrackerInterstitialAds())
                    {}
                  else
                     showApplovinAds(); 
                }
              
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) == 0))) //first one is main ad
            {
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                    if (showLeadboltApptrackerInterstitialAds())
                     {}
                  else
                     showChartboostAds(); 
                }
                else if (randomAd == 1)
                {
                     if(showChartboostAds())
                     {}
                   else
                     showLeadboltApptrackerInterstitialAds(); 
                }
              
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.CBEnabled) == 0))) //first one is main ad
            {
                randomAd = UnityEngine.Random.Range(0, 2);
                if (randomAd == 0)
                {
                    if (showLeadboltApptrackerInterstitialAds())
                    {}
                  else
                     showApplovinAds(); 
                }
                else if (randomAd == 1)
                {
                   if (showApplovinAds())
                    {}
                  else
                    showLeadboltApptrackerInterstitialAds(); 
                }
               
            }
            else if (((PlayerPrefs.GetInt(SharedPreferences.CBEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.ALEnabled) > 0) && (PlayerPrefs.GetInt(SharedPreferences.LBEnabled) > 0))) //first one is main ad
            {
                // A missing key defaults to "NO". The test is a case-insensitive substring search,
                // so "yes", or any value that contains YES, turns on the three-way draw.
                string showThreeAds = PlayerPrefs.GetString(SharedPreferences.showThreeAds, "NO");
                bool IsShowThreeAds = showThreeAds.IndexOf("YES", StringComparison.OrdinalIgnoreCase) >= 0;

                if (IsShowThreeAds)
                {
                    //show random ad
                    randomAd = UnityEngine.Random.Range(0, 3);
                    // Range(0, 3) gives 0, 1 or 2. Each pick pairs a first network with the next
                    // one in the order Chartboost, AppLovin, Leadbolt, wrapping around, so
                    // Leadbolt falls back to Chartboost.
                    if (randomAd == 0)
                    {

                        if(showChartboostAds()){}
                    else
                        showApplovinAds(); 

                    }
                    else if (randomAd == 1)
                    {
                       if( showApplovinAds()){}
                        else
                        showLeadboltApptrackerInterstitialAds(); 

                    }
                    else if (randomAd == 2)
                    {
                        if(showLeadboltApptrackerInterstitialAds())
                        { }
                        else
                        showChartboostAds(); 

                    }
                }
                else
                {
                    //show less priority two ads
                    //last shown ad will not be be included for showing
                    string lastShownStaticAd = PlayerPrefs.GetString(SharedPreferences.adThreeID, string.Empty);
                    // The last-shown static id removes one network from the draw. For "CB", the
                    // choice is between AppLovin and Leadbolt, and each falls back to the other.
                    if (lastShownStaticAd == "CB")
                    {
                        randomAd = UnityEngine.Random.Range(0, 2);
                        if (randomAd == 0)
                        {
                            if( showApplovinAds()){}
                        else
                            showLeadboltApptrackerInterstitialAds(); 

                        }
                        else
                        {
                          if(showLeadboltApptrackerInterstitialAds()){}
                            else
                                showApplovinAds();

                        }

                    }
                    else if (lastShownStaticAd == "AL")
                    {
                        randomAd = UnityEngine.Random.Range(0, 2);
                        if (randomAd == 0)
                        {
                           if( showChartboostAds()){}
                        else
                            showLeadboltApptrackerInterstitialAds(); 

                        }
                        else
                        {
                            if(showLeadboltApptrackerInterstitialAds()){}
                            else
                                showChartboostAds(); 

                        }

                    }
                    else if (lastShownStaticAd == "LB")
                    {
                        randomAd = UnityEngine.Random.Range(0, 2);
                        if (randomAd == 0)
                        {
                            if(showChartboostAds()){}
                        else
                            showApplovinAds(); 

                        }
                        else
                        {
                           if( showApplovinAds()){}
                            else
                          showChartboostAds(); 

                        }

                    }
                    else
                    {
                        // An unknown or empty last-shown id shows nothing, though the counter
                        // below still advances.
                        Debug.Log("incorrect static ad sdk");
                    }
                }

            }
            else
            {
                Debug.Log("static ads disabled from plist file");
            }

            // Incremented after every static attempt, whether or not an ad appeared, so repeated
            // calls move the counter toward the video threshold.
            adCounter++;
            PlayerPrefs.SetInt(SharedPreferences.currentGameAdsCounter, adCounter);
        }
    }
}
