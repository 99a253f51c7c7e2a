/*
 * Drives the menu scene and checks it by what it writes to the log and stores in PlayerPrefs.
 * Bought flags decide which shop buttons exist, and purchases unlock only when the market answers
 * as paid. Remote settings are read from a temporary plist folder, and AdMob, music and
 * scene-change messages are sent to named scene objects. Values the base constructor sets, such as
 * Market.AnswersPaid false and a settings address that leads nowhere, hold unless a test changes
 * them.
 */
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
        // The flag is set before Scenes.Start, so the scene already sees the second gun as bought,
        // and its buy button must be gone after Engine.Run(3).
        PlayerPrefs.SetString("GunTwoBuyed", "true");
        Scenes.Start();
        Engine.Run(3);
        Assert.False(Shows("Gun2BuyBtn"));
        Assert.Contains("HandleInterstitialLoaded event received.", Log());
    }

    [Fact]
    public void ShopBuysThroughTheStoreAndUnlocksOnlyWhatWasPaid()
    {
        Scenes.Start();
        var store = Find("Store");
        // With Market.AnswersPaid still false, buying item 1 must only log the unpaid message and
        // leave GunTwoBuyed unset.
        store.SendMessage("BuyItem", 1);
        Engine.Frame();
        Assert.Contains("not paid, nothing bought", Log());
        Assert.False(PlayerPrefs.HasKey("GunTwoBuyed"));

        // Once the market answers as paid, item 1 is expected to set GunSelectTwo and item 6 to
        // set RemoveAds, while GunThreeBuyed stays unset, so each item unlocks only its own key.
        Market.AnswersPaid = true;
        store.SendMessage("BuyItem", 1);
        Engine.Frame();
        Assert.Equal("true", PlayerPrefs.GetString("GunSelectTwo"));
        store.SendMessage("BuyItem", 6);
        Engine.Frame();
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        Assert.False(PlayerPrefs.HasKey("GunThreeBuyed"));

        store.SendMessage("RestoreTransaction");
        Engine.Frame();
        Assert.True(Shows("RestorePopUp"));
    }

    [Fact]
    public void ShopButtonsFollowTheBoughtFlags()
    {
        Scenes.Start();
        // The flag is changed after Start, so each Engine.Frame is what picks it up. "true" hides
        // both the button and the lock, "yes" is only checked to hide the button, and "false"
        // brings both back.
        PlayerPrefs.SetString("GunSixBuyed", "true");
        Engine.Frame();
        Assert.False(Shows("Gun6BuyBtn") || Shows("Gun6Lock"));
        PlayerPrefs.SetString("GunSixBuyed", "yes");
        Engine.Frame();
        Assert.False(Shows("Gun6BuyBtn"));
        PlayerPrefs.SetString("GunSixBuyed", "false");
        Engine.Frame();
        Assert.True(Shows("Gun6BuyBtn") && Shows("Gun6Lock"));
    }

    // The sample settings, from the second of the three servers; the first and third are missing.
    static void Settings(string keys)
    {
        // Builds a one-off folder: 2ndSBR.plist maps key 152 to a file URL for 152.plist in the
        // same folder, which carries the given text. Scenes.SettingsAddress then points the scene
        // at this folder, and half a second runs before the test reads PlayerPrefs.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(folder + "/2ndSBR.plist", "<plist><dict><key>152</key><string>file://" + folder + "/152.plist</string></dict></plist>");
        File.WriteAllText(folder + "/152.plist", keys);
        Scenes.SettingsAddress = "file://" + folder;
        Scenes.Start();
        Engine.Run(0.5f);
    }

    /// <summary>
    /// The sample settings file, read from settings/ under the test output directory.
    /// </summary>
    static string Sample => File.ReadAllText(AppContext.BaseDirectory + "settings/152.plist");

    [Fact]
    public void RemoteSettingsComeFromTheNextServerWhenTheFirstIsDown()
    {
        Settings(Sample);
        Assert.Equal("CB", PlayerPrefs.GetString("adOneID"));
        Assert.Equal("LB", PlayerPrefs.GetString("adTwoID"));
        Assert.False(PlayerPrefs.HasKey("adThreeID"));
        // ALEnabled is read with a default of -1, so getting 0 shows the key was actually written
        // as 0 and not just left absent.
        Assert.Equal(0, PlayerPrefs.GetInt("ALEnabled", -1));
        Assert.Equal(4, PlayerPrefs.GetInt("UAEnabled"));
        Assert.Equal(3, PlayerPrefs.GetInt("rateCounter"));
        Assert.Equal("{server}/more-games", PlayerPrefs.GetString("custom_popup_url"));
        // didSBRFinish at 1 marks that the whole settings file was read.
        Assert.Equal(1, PlayerPrefs.GetInt("didSBRFinish"));
    }

    [Fact]
    public void RemoteSettingsStopAtAMissingKeyAndNeedAServer()
    {
        // Renaming rateCounter to rate is expected to stop the read: videoAdCounter is still
        // stored as 2, but neither alertcounterafterno nor didSBRFinish is.
        Settings(Sample.Replace("rateCounter", "rate"));
        Assert.Equal(2, PlayerPrefs.GetInt("videoAdCounter"));
        Assert.False(PlayerPrefs.HasKey("alertcounterafterno") || PlayerPrefs.HasKey("didSBRFinish"));

        // A fresh run whose address leads nowhere must leave adOneID unset, so no settings are
        // stored without a reachable server.
        Engine.Reset();
        Scenes.SettingsAddress = "file:///nowhere";
        Scenes.Start();
        Engine.Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("adOneID"));
    }

    [Fact]
    public void AdMobBannerMovesHidesAndShowsAndTheInterstitialLoadsAgainAfterAShow()
    {
        Scenes.Start();
        Engine.Frame();
        Assert.Contains("AdMob banner at Bottom loaded", Log());
        var admob = Find("AdMob");
        // Assert.Contains only looks for each expected line anywhere in the text, so the lines
        // gathered after these messages are checked as a set, not in order.
        admob.SendMessage("SetBannerPosition", 3);
        admob.SendMessage("SetBannerPosition", 9);
        admob.SendMessage("StopBannerAds");
        admob.SendMessage("ShowBanner");
        admob.SendMessage("ShowInterstitial");
        string log = Log();
        foreach (string line in new[] { "banner at Top loaded", "Default position is set.", "banner at Top hidden", "banner at Top shown", "HandleInterstitialOpened" })
            Assert.Contains(line, log);
        // Log() above cleared the buffer, so this second show must log its own message.
        admob.SendMessage("ShowInterstitial");
        Assert.Contains("AdMob interstitial shown", Log());
    }

    [Fact]
    public void MusicFollowsTheMuteSetting()
    {
        // The test expects MusicOff to mute the Music source when "true" and to unmute it on the
        // next frame once set to "false".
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
        // Tip is expected gone at once when Splash is told to hide, while Splash itself only
        // disappears after another 1.1 seconds of running; loading "Results" by name then gives
        // level 1.
        Find("Splash").SendMessage("HideObject");
        Assert.False(Shows("Tip"));
        Engine.Run(1.1f);
        Assert.False(Shows("Splash"));
        Find("ScreenChanger").SendMessage("LoadScene", "Results");
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }
}
