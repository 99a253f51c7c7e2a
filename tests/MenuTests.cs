using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuSceneStartsAndRunsFrames()
    {
        PlayerPrefs.SetString("GunTwoBuyed", "true");
        Scenes.Start();
        Assert.True(Shows("Splash"));
        Engine.Run(3);
        Assert.False(Shows("Splash"));
        Assert.False(Shows("Gun2BuyBtn"));
        Assert.Contains("HandleInterstitialLoaded event received.", Log());
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ShopBuysThroughTheStoreAndUnlocksOnlyWhatWasPaid()
    {
        Scenes.Start();
        Engine.Run(0.1f);
        var store = Find("Store");
        store.SendMessage("BuyItem", 1);
        Engine.Frame();
        Assert.Contains("not paid, nothing bought", Log());
        Assert.False(PlayerPrefs.HasKey("GunTwoBuyed"));

        Market.AnswersPaid = true;
        store.SendMessage("BuyItem", 1);
        Engine.Frame();
        Assert.Equal("true", PlayerPrefs.GetString("GunTwoBuyed"));
        Assert.Equal("true", PlayerPrefs.GetString("GunSelectTwo"));
        store.SendMessage("BuyItem", 6);
        Engine.Frame();
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        Assert.False(PlayerPrefs.HasKey("GunThreeBuyed"));

        Assert.False(Shows("RestorePopUp"));
        store.SendMessage("RestoreTransaction");
        Engine.Frame();
        Assert.True(Shows("RestorePopUp"));
    }

    [Fact]
    public void ShopButtonsFollowTheBoughtFlags()
    {
        Scenes.Start();
        PlayerPrefs.SetString("GunSixBuyed", "true");
        Engine.Frame();
        Assert.False(Shows("Gun6BuyBtn") || Shows("Gun6Lock"));
        Assert.True(Shows("Gun6Select"));
        PlayerPrefs.SetString("GunSixBuyed", "yes");
        Engine.Frame();
        Assert.False(Shows("Gun6BuyBtn"));
        PlayerPrefs.SetString("GunSixBuyed", "false");
        Engine.Frame();
        Assert.True(Shows("Gun6BuyBtn") && Shows("Gun6Lock"));
    }

    string Server(string secondFile)
    {
        string folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "2ndSBR.plist"),
            "<plist><dict><key>152</key><string>file://" + folder + "/152.plist</string></dict></plist>");
        File.WriteAllText(Path.Combine(folder, "152.plist"), "<plist><dict>" + secondFile + "</dict></plist>");
        return "file://" + folder;
    }

    const string Orders = "<key>CB</key><integer>2</integer><key>AL</key><integer>0</integer><key>UV</key><integer>5</integer>"
        + "<key>LB</key><integer>1</integer><key>LBV</key><integer>4</integer><key>videoAdCounter</key><integer>3</integer>";
    const string Rest = "<key>rateCounter</key><integer>4</integer><key>alertcounterafterno</key><integer>6</integer>"
        + "<key>CanRate_</key><string>YES</string><key>CanshowCustomPopup</key><string>NO</string>"
        + "<key>custom_popup_name</key><string>More</string><key>custom_popup_text</key><string>Play more</string>"
        + "<key>custom_popup_url</key><string>https://example.com/more</string>";

    [Fact]
    public void RemoteSettingsComeFromTheNextServerWhenTheFirstIsDown()
    {
        Scenes.SettingsAddress = Server(Orders + Rest);
        Scenes.Start();
        Engine.Run(0.5f);
        Assert.Equal("LB", PlayerPrefs.GetString("adOneID"));
        Assert.Equal("CB", PlayerPrefs.GetString("adTwoID"));
        Assert.False(PlayerPrefs.HasKey("adThreeID"));
        Assert.Equal("LBV", PlayerPrefs.GetString("adFourID"));
        Assert.Equal("UV", PlayerPrefs.GetString("adFiveID"));
        Assert.Equal(0, PlayerPrefs.GetInt("ALEnabled", -1));
        Assert.Equal(5, PlayerPrefs.GetInt("UAEnabled"));
        Assert.Equal(3, PlayerPrefs.GetInt("videoAdCounter"));
        Assert.Equal(4, PlayerPrefs.GetInt("rateCounter"));
        Assert.Equal(6, PlayerPrefs.GetInt("alertcounterafterno"));
        Assert.Equal("YES", PlayerPrefs.GetString("CanRate_"));
        Assert.Equal("https://example.com/more", PlayerPrefs.GetString("custom_popup_url"));
        Assert.Equal(1, PlayerPrefs.GetInt("didSBRFinish"));
    }

    [Fact]
    public void RemoteSettingsStopAtAMissingKeyAndNeedAServer()
    {
        Scenes.SettingsAddress = Server(Orders + Rest.Replace("rateCounter", "rate"));
        Scenes.Start();
        Engine.Run(0.5f);
        Assert.Equal(3, PlayerPrefs.GetInt("videoAdCounter"));
        Assert.False(PlayerPrefs.HasKey("alertcounterafterno"));
        Assert.False(PlayerPrefs.HasKey("didSBRFinish"));

        Engine.Reset();
        Scenes.SettingsAddress = "file:///nowhere";
        Scenes.Start();
        Engine.Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("adOneID"));
    }

    [Fact]
    public void AdMobBannerMovesHidesAndShowsAndTheInterstitialShowsOnce()
    {
        Scenes.Start();
        Engine.Frame();
        Assert.Contains("AdMob banner at Bottom loaded", Log());
        Engine.Frame();
        Assert.Contains("HandleAdLoaded event received.", Log());
        var admob = Find("AdMob");
        admob.SendMessage("SetBannerPosition", 3);
        Assert.Contains("AdMob banner at Top loaded", Log());
        admob.SendMessage("SetBannerPosition", 9);
        Assert.Contains("AdMob banner at Top loaded", Log());
        admob.SendMessage("StopBannerAds");
        Assert.Contains("AdMob banner at Top hidden", Log());
        admob.SendMessage("ShowBanner");
        Assert.Contains("AdMob banner at Top shown", Log());
        admob.SendMessage("ShowInterstitial");
        Assert.Contains("HandleInterstitialOpened event received", Log());
        admob.SendMessage("ShowInterstitial");
        Assert.Contains("Interstitial is not loaded yet.", Log());
    }

    [Fact]
    public void MusicFollowsTheMuteSetting()
    {
        PlayerPrefs.SetString("MusicOff", "true");
        Scenes.Start();
        Engine.Frame();
        Assert.True(Find<AudioSource>("Music").mute);
        PlayerPrefs.SetString("MusicOff", "false");
        Engine.Frame();
        Assert.False(Find<AudioSource>("Music").mute);
    }

    [Fact]
    public void SceneChangesByNameAndObjectsHideThemselves()
    {
        Scenes.Start();
        Engine.Run(1);
        Assert.True(Shows("Splash"));
        Find("Splash").SendMessage("HideObject");
        Assert.False(Shows("Tip"));
        Engine.Run(1.1f);
        Assert.False(Shows("Splash"));
        Find("ScreenChanger").SendMessage("LoadScene", "Results");
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }
}
