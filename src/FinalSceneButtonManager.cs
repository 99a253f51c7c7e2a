/*
 * Builds the end-of-mission screen from values that earlier scenes left in PlayerPrefs, and
 * handles its buttons. Awake picks the win or loss layout from didUserWin. Start then decides
 * whether to open the rating popup, requests ads unless RemoveAds is set, and fills the stats
 * panel through ShowGameStats. The buttons play a click sound, write PlayerPrefs flags read by
 * later scenes and by the rating check, and load scenes by build index.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalSceneButtonManager : MonoBehaviour
{

    public AudioClip Button_Sound;
    /// <summary>
    /// Fetched in Awake from this GameObject; Cancel, OnMoreGames and the scene buttons play
    /// through it, so the object needs an AudioSource.
    /// </summary>
    AudioSource My_Audio_Source;
    public GameObject _startButtonText, PlayAgain,YouWin, YouLost,NextLevel, Loading, RateUS,Game_win,Game_Over, missionStatsUIPanel;
    public Text missionStatsText;
    private Text startButtonText;
    public string RateUSURL;

    void Awake()
    {
        startButtonText = _startButtonText.GetComponent<Text>();

        // A missing didUserWin key reads as 0, which gives the loss layout; a value other than 0
        // or 1 only turns on the start button text.
        if (PlayerPrefs.GetInt("didUserWin") == 0)
        {
            Game_win.SetActive(false);
            NextLevel.SetActive(true);
            PlayAgain.SetActive(true);
            NextLevel.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("didUserWin") == 1)
        {
            Game_win.SetActive(true);
            NextLevel.SetActive(true);
            _startButtonText.SetActive(true);
            PlayAgain.SetActive(false);
        }
        else
        {
            _startButtonText.SetActive(true);
        }

        // Hidden here so the panel appears only once ShowGameStats has written its text in Start.
        missionStatsUIPanel.SetActive(false);
        My_Audio_Source = gameObject.GetComponent<AudioSource>();
    }

    void Start()
    {
        // The rating threshold comes from rateCounter until Cancel stores OnClickNo, and from
        // alertcounterafterno after that; a missing key gives a threshold of 0.
        if (PlayerPrefs.GetString("OnClickNo") != "true")
        {
            PlayerPrefs.SetInt(SharedPreferences.comparableRateCounter, PlayerPrefs.GetInt(SharedPreferences.rateCounter, 0));
        }

        else
        {
            PlayerPrefs.SetInt(SharedPreferences.comparableRateCounter, PlayerPrefs.GetInt(SharedPreferences.alertcounterafterno, 0));
        }
        
        if (PlayerPrefs.GetString("RateUs") != "true" && PlayerPrefs.GetString(SharedPreferences.canRate) == "YES")
        {
            Debug.LogError("±±±±±±±±mparableRateCounter: " +
                             PlayerPrefs.GetInt(SharedPreferences.comparableRateCounter, 0));
            Debug.LogError("±±±±±±±±meOverCounter: " +
                             PlayerPrefs.GetInt("GameOverCounter", 0));
            // Example: with a threshold of 3 and GameOverCounter at 3, the popup opens and the
            // counter resets to 0, so it must climb back to 3 before the popup opens again.
            if (PlayerPrefs.GetInt("GameOverCounter") >= PlayerPrefs.GetInt(SharedPreferences.comparableRateCounter, 0))
            {

                RateUS.SetActive(true);
                PlayerPrefs.SetString("RateUs", "false");
                PlayerPrefs.SetString("isRateUsShowing", "true");
                PlayerPrefs.SetInt("GameOverCounter", 0);
            }
        }
       
        // Once RemoveAds holds true, no interstitial is cached and AdManager.ShowAds is not
        // called.
        if (PlayerPrefs.GetString("RemoveAds") != "true")
        {
            Debug.Log("Ads are Showing");
            AppLovin.PreloadInterstitial();
            ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            Debug.Log("**CALLING ADs**");
            GetComponent<AdManager>().ShowAds();
        }

        ShowGameStats();
        Debug.Log("RateCounter" + PlayerPrefs.GetInt("RateCounter"));
    }

    public void FaceBook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

    /// <summary>
    /// RestartGame runs the same steps, so both buttons load build index 2.
    /// </summary>
    public void StartGame()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("Next Level");
        Loading.SetActive(true);
        PlayerPrefs.SetString("Shop", "true");
        Application.LoadLevel(2);
    }

    public void RestartGame()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("Restart Level");
        Loading.SetActive(true);
        PlayerPrefs.SetString("Shop", "true");
        Application.LoadLevel(2);
    }

    public void BackToMainMenu()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("Go To Main Menu");
        Loading.SetActive(true);
        PlayerPrefs.SetString("Shop", "true");
        Application.LoadLevel(0);
    }

    //Buttons Methods -------------------------->
    public void RateUs()
    {
        // Storing RateUs as true makes the check in Start skip the rating popup from then on.
        Application.OpenURL(GameData.Instance.packageURL);
        PlayerPrefs.SetString("RateUs","true");
    }

    /// <summary>
    /// Rating from the popup also sets GunTwoBuyed and clears isRateUsShowing before closing it.
    /// </summary>
    public void RateUs_ON_SBR()
    {
        PlayerPrefs.SetString("RateUs", "true");
        PlayerPrefs.SetString("GunTwoBuyed", "true");
        Debug.LogError("------- GUN 2 UNLOCKING CALLLED -- : " +PlayerPrefs.GetString("GunTwoBuyed"));
        PlayerPrefs.SetString("isRateUsShowing","false");
        Application.OpenURL(GameData.Instance.packageURL);
        RateUS.SetActive(false);
    }

    /// <summary>
    /// Declining sets OnClickNo, so later Start calls take the threshold from alertcounterafterno.
    /// </summary>
    public void Cancel()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        RateUS.SetActive(false);
        PlayerPrefs.SetString("OnClickNo", "true");
        PlayerPrefs.SetString("isRateUsShowing","false");
    }

    public void OnMoreGames()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("OnMoreGames");
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }

    /// <summary>
    /// A lost-reason line is chosen only when GameoverTag is YouLost; an unknown reason leaves it
    /// empty, and YouWon replaces it with a completion line. The coin count is read only for the
    /// log.
    /// </summary>
    void ShowGameStats()
    {
        int coins = PlayerPrefs.GetInt("EarnedCoinsInThisMission");
        int targetKilled = PlayerPrefs.GetInt("TargetsKilled");
        string gameLostReason = string.Empty;

        if (PlayerPrefs.GetString("GameoverTag") == "YouLost")
        {
            if (PlayerPrefs.GetString("GameLostReason") == "YouKilled")
            {
                gameLostReason = "\n\nLost Reason : You killed by target";
            }

            if (PlayerPrefs.GetString("GameLostReason") == "TargetsNotKilled")
            {
                gameLostReason = "\n\nLost Reason : You didn't kill all targets";
            }

            if (PlayerPrefs.GetString("GameLostReason") == "TimeOver")
            {
                gameLostReason = "\n\nLost Reason : Mission time is over";
            }

            if (PlayerPrefs.GetString("GameLostReason") == "NotEnoughHeadShot")
            {
                gameLostReason = "\n\nLost Reason : Head shots was not enough";
            }


            if (PlayerPrefs.GetString("GameLostReason") == "YouMissedShot")
            {
                gameLostReason = "\n\nGame Lost Reason : You missed too much shots";
            }

            if (PlayerPrefs.GetString("GameLostReason") == "TargetsEscaped")
            {
                gameLostReason = "\n\nLost Reason : You let targets to escape";
            }
        }

        if (PlayerPrefs.GetString("GameoverTag") == "YouWon")
        {
          gameLostReason=" Target Completed";
        }

        Debug.Log("Coins : " + coins + "Targets Killed : " + targetKilled + "GameLostReason : " + gameLostReason);
        // Assigning the header first replaces any earlier text before the other lines are
        // appended.
        missionStatsText.text = "Recommended Purchase Gun \n\n To Achieve the Level Difficulty";
        missionStatsText.text += "\n\nTargets Hunted : "+targetKilled;
        missionStatsText.text += gameLostReason;
        missionStatsUIPanel.SetActive(true);
    }
}
