/*
 * Opens the results scene (index 1) with PlayerPrefs prepared as a finished mission would leave
 * them. It then checks the panels, the stats text, the scene changes made by the buttons, the rate
 * prompt's counters and the ad rotation. Results stores the win state, tag, lost reason and two
 * killed targets before starting the scene, so a test can call it again to reopen the screen with
 * fresh values.
 */
using UnityEngine;
using Xunit;

public class ResultsTests : GameTest
{
    void Results(int won, string reason = "Default")
    {
        PlayerPrefs.SetInt("didUserWin", won);
        // The tag follows won: 1 gives YouWon and any other value gives YouLost.
        PlayerPrefs.SetString("GameoverTag", won == 1 ? "YouWon" : "YouLost");
        PlayerPrefs.SetString("GameLostReason", reason);
        PlayerPrefs.SetInt("TargetsKilled", 2);
        Scenes.Start(1);
        Engine.Frame();
    }

    [Fact]
    public void ResultsScreenShowsTheOutcomeAndItsButtonsLoadTheScenes()
    {
        // On a win, StartGame loads scene 2. On a loss with TargetsEscaped, the stats end with the
        // readable reason, and BackToMainMenu loads scene 0 and sets Shop to "true".
        Results(1);
        Assert.True(Shows("WinPanel") && Shows("NextLevelButton"));
        Assert.EndsWith("Targets Hunted : 2 Target Completed", Text("Stats"));
        Find("Results").SendMessage("StartGame");
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);

        Results(0, "TargetsEscaped");
        Assert.False(Shows("WinPanel"));
        Assert.EndsWith("Lost Reason : You let targets to escape", Text("Stats"));
        Find("Results").SendMessage("FaceBook");
        Find("Results").SendMessage("OnMoreGames");
        Assert.Contains("more apps shown", Log());
        Find("Results").SendMessage("BackToMainMenu");
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("true", PlayerPrefs.GetString("Shop"));
    }

    bool PromptShowsAfter(int gameOverCounter)
    {
        // The counter is set before reopening, so the prompt check sees it when the scene starts.
        PlayerPrefs.SetInt("GameOverCounter", gameOverCounter);
        Results(1);
        return Shows("RateUsPrompt");
    }

    [Fact]
    public void RatePromptShowsAtTheThresholdAndRatingStopsIt()
    {
        // With rateCounter 2 and alertcounterafterno 4, a counter of 1 shows no prompt, while 2
        // shows it and resets GameOverCounter to 0. After Cancel, 3 shows nothing and 4 shows the
        // prompt. RateUs_ON_SBR sets GunTwoBuyed, opens packageURL and keeps the prompt away even
        // at 9.
        PlayerPrefs.SetString("CanRate_", "YES");
        PlayerPrefs.SetInt("rateCounter", 2);
        PlayerPrefs.SetInt("alertcounterafterno", 4);
        Assert.False(PromptShowsAfter(1));
        Assert.True(PromptShowsAfter(2));
        Assert.Equal(0, PlayerPrefs.GetInt("GameOverCounter"));

        Find("Results").SendMessage("Cancel");
        Assert.False(Shows("RateUsPrompt"));
        Assert.False(PromptShowsAfter(3));
        Assert.True(PromptShowsAfter(4));

        Find("Results").SendMessage("RateUs_ON_SBR");
        Assert.Equal("true", PlayerPrefs.GetString("GunTwoBuyed"));
        Assert.Contains("OpenURL " + GameData.Instance.packageURL, Log());
        Assert.False(PromptShowsAfter(9));
    }

    [Fact]
    public void AdRotationShowsStaticAdsThenAVideoAndHandsOverToThePartner()
    {
        // Opening the screen logs no shown ad. Each ShowAds call then moves on: Chartboost,
        // AppLovin, then a Unity Ads video, which leaves currentGameAdsCounter at 0. With
        // CBEnabled off, the disabled message is logged and the counter becomes 1.
        PlayerPrefs.SetString("RemoveAds", "true");
        PlayerPrefs.SetInt("CBEnabled", 1);
        PlayerPrefs.SetInt("UAEnabled", 1);
        PlayerPrefs.SetInt("videoAdCounter", 1);
        Results(1);
        Assert.DoesNotContain("shown", Log());
        var ads = Find<AdManager>("Results");
        ads.ShowAds();
        Assert.Contains("Chartboost interstitial shown", Log());
        ads.ShowAds();
        Assert.Contains("AppLovin interstitial shown", Log());
        ads.ShowAds();
        Assert.Contains("Unity Ads video shown", Log());
        Assert.Equal(0, PlayerPrefs.GetInt("currentGameAdsCounter"));

        PlayerPrefs.SetInt("CBEnabled", 0);
        ads.ShowAds();
        Assert.Contains("static ads disabled from plist file", Log());
        Assert.Equal(1, PlayerPrefs.GetInt("currentGameAdsCounter"));

        // ShowAdMobInterstitial is expected to return true on two calls in a row.
        Assert.True(ads.ShowAdMobInterstitial());
        Assert.True(ads.ShowAdMobInterstitial());
    }
}
