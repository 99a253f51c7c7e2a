/*
 * Holds ad-network keys, store product IDs and URLs for other scripts, reached through the static
 * Instance property. Awake assigns the ad keys, passes the Chartboost ID and signature to
 * CBSettings, then fills the product IDs, leaderboard ID and packageURL from one of two sets
 * chosen by isProVersion.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class GameData : MonoBehaviour
{

	[HideInInspector]
	public bool isProVersion = false;
	private static GameData instance;
	[HideInInspector]
	public string unityAdID;
	[HideInInspector]
	public string adMobId;
	[HideInInspector]
	public string applovinSDKKey;
	[HideInInspector]
	public string leadBoltSDKKey;
	[HideInInspector]
	public string superSonicUserID = "YOUR_SUPERSONIC_USER_ID";
	[HideInInspector]
	public string superSonicAppKey;
	[HideInInspector]
	public string chartboostAppId,chartboostAppSignature;
	/// <summary>
	/// Each ad network code starts with a value of 0.
	/// </summary>
	[HideInInspector]
	public Dictionary<string, int> adsToUse = new Dictionary<string, int>(){{"CB",0},
        {"AL",0},
        {"AM",0},
        {"SA",0},
        {"UV",0},
        {"LB",0},
        {"SS",0}
    };


	[HideInInspector]
	public string inAppId1; 
	[HideInInspector]
	public string inAppId2;
	[HideInInspector]
	public string inAppId3;
	[HideInInspector]
	public string inAppId4;
	[HideInInspector]
	public string inAppId5;
	[HideInInspector]
	public string NOADS_ID;
	[HideInInspector]
	public string leaderBoardID;
	[HideInInspector]
	public string packageURL;

    [HideInInspector]
    public string SBR ="152";
	
    [HideInInspector]
    public string serverUrl1 =
        "https://downloads.example/s/config1/1stSBR.plist";
    [HideInInspector]
    public string serverUrl2 =
        "https://downloads.example/s/config2/2ndSBR.plist";
    [HideInInspector]
    public string serverUrl3 =
        "https://downloads.example/s/config3/3rdSBR.plist";

    /// <summary>
    /// Looks up a GameData in the loaded scenes and caches it; while none exists, each access
    /// searches again and returns null.
    /// </summary>
    public static GameData Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GameData)) as GameData;
			}

			return instance;
		}
	}

	void Awake ()
	{
		// Set to false here, overriding any value from the Inspector, so the else branch below
		// supplies the IDs.
		isProVersion = false;
	    SBR = "152";
        unityAdID = "YOUR_UNITY_ADS_GAME_ID";
		adMobId = "YOUR_ADMOB_AD_UNIT_ID";
		applovinSDKKey = "YOUR_APPLOVIN_SDK_KEY";
		leadBoltSDKKey = "YOUR_LEADBOLT_SDK_KEY";
        superSonicAppKey = "YOUR_SUPERSONIC_APP_KEY";
		chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
		chartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

        // Set your app IDs
        CBSettings.Instance.SetAndroidAppId(chartboostAppId);
        // Set your app Signatures
        CBSettings.Instance.SetAndroidAppSecret(chartboostAppSignature);


		// Only the non-pro branch puts a store link in packageURL, which the rating buttons in
		// FinalSceneButtonManager open.
		if(isProVersion)
		{
			inAppId1 = "com.howdy.3dzombiepro.char1" ;
			inAppId2 = "com.howdy.3dzombiepro.char2";
			inAppId3 = "com.howdy.3dzombiepro.char3";
			inAppId4 = "com.howdy.3dzombiepro.char4";
			inAppId5 = "com.howdy.3dzombiepro.char5";
			NOADS_ID = "";
			leaderBoardID = "com.howdy.3dzombiepro.LB";
			packageURL = "";
		}

		else
		{
			inAppId1 = "com.howdy.zombiesniper.char1" ;
			inAppId2 = "com.howdy.zombiesniper.char2";
			inAppId3 = "com.howdy.zombiesniper.char3";
			inAppId4 = "com.howdy.zombiesniper.char4";
			inAppId5 = "com.howdy.zombiesniper.char5";
			NOADS_ID = "com.howdy.zombiesniper.noads";
			leaderBoardID = "CgkI39eKnYwOEAIQAA";
            packageURL = "https://play.google.com/store/apps/details?id=com.howdy.zombiesniper";
        }
	}

    void SelectAdsFromCombo ()
	{
	}
}
