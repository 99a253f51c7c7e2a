/*
 * Downloads remote settings in two stages and saves them to PlayerPrefs. startRatting fetches a
 * list document, falling back through up to three server URLs on error; startRattingToSelectedSBR
 * parses it, picks the URL stored under GameData.Instance.SBR and fetches a second document.
 * getAdsInformation turns that document into ad slot order, counters and popup settings, with
 * setAdsOrder writing each slot. manipulateXMLString converts both plist-style texts into
 * key/value dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoRatting : MonoBehaviour
{
    /// <summary>
    /// Counts attempts in the current run: 1 selects serverUrl1, and each failure moves on to the
    /// next URL.
    /// </summary>
    int optionCounter;
    WWW www;
    Dictionary<string, string> ratingDictionary = new Dictionary<string, string>();
    Dictionary<string, string> ratingDictionary2 = new Dictionary<string, string>();

    public void Awake()
    {
        // Keeps this object across scene loads so the running download coroutines can finish.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        StartRatting();
    }

    public void StartRatting()
    {
        // Resets the attempt counter so a repeated call starts again from the first server.
        optionCounter = 1;
        StartCoroutine(startRatting(GameData.Instance.serverUrl1));
    }

    IEnumerator startRatting(string url)
    {

        www = new WWW(url);
        yield return StartCoroutine(new WWWRequest(www));

        if (string.IsNullOrEmpty(www.error)) // If No Error
        {
            // The coroutine runs up to its first yield at once, so the list is parsed and the
            // second request started before this log line.
            StartCoroutine(startRattingToSelectedSBR(www));
            Debug.Log("--->> Ratting 1st Success  <<---");
        }
        else
        {
            Debug.Log(www.error);
            // A failure at counter 1 tries the second URL and at 2 the third; a third failure
            // raises it to 4 and no further request is made.
            optionCounter++;
            if (optionCounter == 2)
            {
                StartCoroutine(startRatting(GameData.Instance.serverUrl2));
            }
            else if (optionCounter == 3)
            {
                StartCoroutine(startRatting(GameData.Instance.serverUrl3));
            }
        }
    }
    IEnumerator startRattingToSelectedSBR(WWW www)
    {
        ratingDictionary = manipulateXMLString(www.text);

        // Throws KeyNotFoundException if the list has no entry for the selected SBR value, which
        // ends this coroutine.
        string url = ratingDictionary[GameData.Instance.SBR];
        Debug.Log(url);
        WWW wwwFinal = new WWW(url);
        yield return StartCoroutine(new WWWRequest(wwwFinal));

        // Nothing is stored unless this second request succeeds; an error here leaves PlayerPrefs
        // unchanged.
        if (string.IsNullOrEmpty(wwwFinal.error)) // If No Error
        {
            ratingDictionary2 = manipulateXMLString(wwwFinal.text);
            Debug.Log("--->> Ratting 2nd Success  <<---");
            getAdsInformation(ratingDictionary2);
        }
    }

    bool getAdsInformation(Dictionary<string, string> dictionary)
    {
        //pattern one

        int CB_order = int.Parse(dictionary["CB"]);
        int AL_order = int.Parse(dictionary["AL"]);
        int UV_order = int.Parse(dictionary["UV"]);
        int LB_order = int.Parse(dictionary["LB"]);
        int LBV_order = int.Parse(dictionary["LBV"]);

        Debug.Log("...!!\tCB:\t" + CB_order + "\t...!!");
        Debug.Log("...!!\tAL:\t" + AL_order + "\t...!!");
        Debug.Log("...!!\tLB:\t" + LB_order + "\t...!!");
        Debug.Log("...!!\tUV:\t" + UV_order + "\t...!!");
        Debug.Log("...!!\tLBV:\t" + LBV_order + "\t...!!");

        // Each order from 0 to 5 goes to the first ad, checked as CB, AL, UV, LB, LBV, whose value
        // matches it. If two ads share an order, only the earlier one is written, and an ad whose
        // order falls outside 0 to 5 is never written.
        for (int i = 0; i < 6; i++)
        {
            if (CB_order == i)
            {
                setAdsOrder(i, "CB");
            }
            else if (AL_order == i)
            {
                setAdsOrder(i, "AL");
            }
            else if (UV_order == i)
            {
                setAdsOrder(i, "UV");
            }
            else if (LB_order == i)
            {
                setAdsOrder(i, "LB");
            }
            else if (LBV_order == i)
            {
                setAdsOrder(i, "LBV");
            }
        }

        // int.Parse throws on a missing or non-numeric value, which stops the method before
        // didSBRFinish is set.
        PlayerPrefs.SetInt(SharedPreferences.videoAdCounter, int.Parse(dictionary["videoAdCounter"]));
        //pattern two
        PlayerPrefs.SetInt(SharedPreferences.rateCounter, int.Parse(dictionary["rateCounter"]));

        //pattern three
        PlayerPrefs.SetInt(SharedPreferences.alertcounterafterno, int.Parse(dictionary["alertcounterafterno"]));

        PlayerPrefs.SetString(SharedPreferences.canRate, dictionary["CanRate_"]);

        PlayerPrefs.SetString(SharedPreferences.CanshowCustomPopup, dictionary["CanshowCustomPopup"]);

        PlayerPrefs.SetString(SharedPreferences.custom_popup_name, dictionary["custom_popup_name"]);

        PlayerPrefs.SetString(SharedPreferences.custom_popup_text, dictionary["custom_popup_text"]);

        PlayerPrefs.SetString(SharedPreferences.custom_popup_url, dictionary["custom_popup_url"]);

        Debug.LogError("--++-->> CanshowCustomPopup:\t" + PlayerPrefs.GetString(SharedPreferences.CanshowCustomPopup));

        Debug.LogError("--++-->> CANRATE:\t" + PlayerPrefs.GetString(SharedPreferences.canRate));
        Debug.Log("--++-->> rateCounter:\t" + PlayerPrefs.GetInt(SharedPreferences.rateCounter));
        Debug.Log("--++-->> alertcounterafterno:\t" + PlayerPrefs.GetInt(SharedPreferences.alertcounterafterno));
        Debug.Log("--++-->> VideoAdCounter:\t" + PlayerPrefs.GetInt(SharedPreferences.videoAdCounter));

        // Written last, so it is set only after every value above was parsed and stored.
        PlayerPrefs.SetInt(SharedPreferences.didSBRFinish, 1);

        return true;
    }


    /// <summary>
    /// Orders 1 to 5 store the ad name in the matching slot key. Order 0 fills no slot, but the
    /// ad's Enabled key still receives the order itself; for example, CB at order 3 stores 3 and CB
    /// at order 0 stores 0.
    /// </summary>
    void setAdsOrder(int order, string adName)
    {
        switch (order)
        {
            case 0:
                break;
            case 1:
                PlayerPrefs.SetString(SharedPreferences.adOneID, adName);
                break;
            case 2:
                PlayerPrefs.SetString(SharedPreferences.adTwoID, adName);
                break;
            case 3:
                PlayerPrefs.SetString(SharedPreferences.adThreeID, adName);
                break;
            case 4:
                PlayerPrefs.SetString(SharedPreferences.adFourID, adName);
                break;
            case 5:
                PlayerPrefs.SetString(SharedPreferences.adFiveID, adName);
                break;
        }
        if (adName == "CB")
        {
            PlayerPrefs.SetInt(SharedPreferences.CBEnabled, order);
        }
        else if (adName == "AL")
        {
            PlayerPrefs.SetInt(SharedPreferences.ALEnabled, order);
        }
        else if (adName == "UV")
        {
            PlayerPrefs.SetInt(SharedPreferences.UVEnabled, order);
        }
        else if (adName == "LB")
        {
            PlayerPrefs.SetInt(SharedPreferences.LBEnabled, order);
        }
        else if (adName == "LBV")
        {
            PlayerPrefs.SetInt(SharedPreferences.LBVEnabled, order);
        }
    }

    /// <summary>
    /// Splits on the opening key, string and integer tags, so each piece holds one tag's text plus
    /// its closing tag. For example, "&lt;key&gt;CB&lt;/key&gt;&lt;integer&gt;2&lt;/integer&gt;"
    /// gives "CB&lt;/key&gt;" and "2&lt;/integer&gt;", which yields key CB with value "2".
    /// </summary>
    Dictionary<string, string> manipulateXMLString(string xmlFile)
    {
        List<string> keyList = new List<string>();
        List<string> valueList = new List<string>();
        Dictionary<string, string> newDictionary = new Dictionary<string, string>();

        string[] separatedFileByString = xmlFile.Split(new string[] { "<key>", "<string>", "<integer>" }, System.StringSplitOptions.None);

        foreach (string str in separatedFileByString)
        {
            if (str.Contains("</key>"))
            {
                keyList.Add(str.Replace("</key>", string.Empty).Trim());
            }
            if (str.Contains("</string>"))
            {
                // A value piece that also contains </dict> carries trailing closing tags, so only
                // the text before the first "</" is kept.
                if (str.Contains("</dict>"))
                {
                    int index = str.IndexOf("</");
                    if (index > 0)
                    {
                        valueList.Add(str.Substring(0, index).Trim());
                    }
                }
                else
                {
                    valueList.Add(str.Replace("</string>", string.Empty).Trim());
                }
            }
            else if (str.Contains("</integer>"))
            {
                if (str.Contains("</dict>"))
                {
                    int index = str.IndexOf("</");
                    if (index > 0)
                    {
                        valueList.Add(str.Substring(0, index).Trim());
                    }
                }
                else
                {
                    valueList.Add(str.Replace("</integer>", string.Empty).Trim());
                }
            }
        }

        // Keys and values pair by position. Add throws on a repeated key, and having fewer values
        // than keys throws on indexing.
        for (int i = 0; i < keyList.Count; i++)
        {
            newDictionary.Add(keyList[i], valueList[i]);
        }
        return newDictionary;
    }
}
