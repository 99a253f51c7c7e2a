/// <summary>
/// Gathers PlayerPrefs key names as static strings so that the scripts reading and writing a value
/// use the same key. The fields are static but not readonly, so reassigning one changes the key for
/// every script that uses it.
/// </summary>
public class SharedPreferences
{
    public static string currentGameAdsCounter = "currentGameAdsCounter";

    public static string adOneID = "adOneID";
    public static string adTwoID = "adTwoID";
    public static string adThreeID = "adThreeID";
    public static string adFourID = "adFourID";
    public static string adFiveID = "adFiveID";
    public static string showThreeAds = "showThreeAds";
    public static string videoAdCounter = "videoAdCounter";


    public static string CBEnabled = "CBEnabled";
    public static string ALEnabled = "ALEnabled";
    public static string UVEnabled = "UAEnabled";
    public static string LBEnabled = "LBEnabled";
    public static string LBVEnabled = "LBVEnabled";
    public static string CanshowCustomPopup = "CanshowCustomPopup";

    public static string custom_popup_url = "custom_popup_url";
    public static string custom_popup_name = "custom_popup_name";
    public static string custom_popup_text = "custom_popup_text";


    /// <summary>
    /// FinalSceneButtonManager copies rateCounter, or alertcounterafterno once the player has
    /// declined, into comparableRateCounter and compares it with the game-over count.
    /// </summary>
    public static string rateCounter = "rateCounter";
    public static string alertcounterafterno = "alertcounterafterno";
    public static string comparableRateCounter = "comparableRateCounter";
    public static string canRate = "CanRate_";
    public static string didSBRFinish = "didSBRFinish";
}
