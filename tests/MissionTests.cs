/*
 * Plays the mission scene (index 2) and checks its rules through MissionManager.Instance and the
 * scene's UI texts. It covers kills counted against Scenes.Targets, the countdown, each game-over
 * condition, the story intro, pausing, damage, zoom and player health. Start loads the scene, runs
 * one second and clears the log, so each check sees only what came after. Kill feeds EnemyGotShot
 * the first listed enemy, or null when the list is empty. Scene values come from the base
 * constructor unless a test changes Scenes fields before calling Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    MissionManager Mission => MissionManager.Instance;

    void Kill(int count)
    {
        for (int i = 0; i < count; i++) Mission.EnemyGotShot(Mission.enemies.FirstOrDefault(), false);
    }

    void Start()
    {
        Scenes.Start(2);
        Engine.Run(1);
        Log();
    }

    [Fact]
    public void DefaultMissionIsWonByKillingAllTargetsAndPaysLessOnAReplay()
    {
        // With 10 targets and the default 90 seconds, the objective reads 01:30. After 10 kills
        // the coins text shows 100, and one kill past the target count must not raise the stored
        // coins above 100 or GameOverCounter above 1.
        Scenes.Targets = 10;
        Start();
        Assert.Equal("Target Hunt : 10\nMission Time : 01:30", Text("Objective"));
        Engine.Run(2);
        Assert.True(Mission.missionTime < 90);
        Assert.NotEmpty(Mission.enemies);
        Kill(3);
        Assert.Equal("3/10", Text("Targets"));
        Kill(7);
        Assert.Equal("100", Text("Coins"));
        Kill(1);
        Assert.Equal(100, PlayerPrefs.GetInt("CoinsCurrency"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOverCounter"));
        Engine.Run(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.EndsWith("Targets Hunted : 10 Target Completed", Text("Stats"));

        // Replaying the same mission pays only 50 more, taking the stored coins from 100 to 150.
        Start();
        Kill(10);
        Assert.Equal(150, PlayerPrefs.GetInt("CoinsCurrency"));
    }

    [Fact]
    public void RunningOutOfTimeWithTargetsLeftLoses()
    {
        // A 3-second mission run for 6 seconds with no kills must end on the results scene with
        // TimeOver as the reason.
        Scenes.MissionSeconds = 3;
        Scenes.Start(2);
        Engine.Run(6);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("TimeOver", PlayerPrefs.GetString("GameLostReason"));
        Assert.True(Shows("PlayAgainButton"));
    }

    [Theory]
    [InlineData(ZombieGameData.GameOverCondition.HeadShot, "Kill", "NotEnoughHeadShot")]
    [InlineData(ZombieGameData.GameOverCondition.DontLettargetToPass, "TargetEscaped", "TargetsEscaped")]
    [InlineData(ZombieGameData.GameOverCondition.DontMissShot, "ShotMissed", "YouMissedShot")]
    public void EachConditionDecidesByItsOwnRule(ZombieGameData.GameOverCondition condition, string what, string reason)
    {
        Scenes.Condition = condition;
        Start();
        // limit is how many events each condition needs: Scenes.Targets kills for HeadShot (3 by
        // default), or ZombieGameData.maxTargetEscaped or maxShotMissed messages. The loop checks
        // that the game is still on before each event, so the game must end exactly on the last
        // one.
        int limit = what == "Kill" ? Scenes.Targets : what == "TargetEscaped" ? ZombieGameData.maxTargetEscaped : ZombieGameData.maxShotMissed;
        for (int i = 1; i <= limit; i++)
        {
            Assert.False(Mission.gameOver);
            if (what == "Kill") Kill(1); else Mission.SendMessage(what);
        }
        Assert.True(Mission.gameOver);
        Assert.Equal(reason, PlayerPrefs.GetString("GameLostReason"));
    }

    [Fact]
    public void StoryHoldsThePlayerOnTheFirstMissionsOnly()
    {
        // On mission 0 the story shows, the player controller is off, the time scale is 0 and the
        // timer stays at its full value. After 6 seconds the story is gone and control is back;
        // mission 1 is expected to skip the story.
        Scenes.MissionNum = 0;
        Start();
        Assert.True(Shows("Story"));
        Assert.False(Find<FPSInputControllerMobile>("Player").enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Scenes.MissionSeconds, Mission.missionTime);
        Engine.Run(6);
        Assert.False(Shows("Story"));
        Assert.True(Find<FPSInputControllerMobile>("Player").enabled);

        Scenes.MissionNum = 1;
        Start();
        Assert.False(Shows("Story"));
    }

    [Fact]
    public void PauseResumeAndMainMenuWithOneAdOnTheFirstPause()
    {
        Start();
        // The first pause stops time, disables the FPSController and logs the ad line. Holding L
        // resumes, P pauses again without another ad, and M loads scene 0. With RemoveAds set to
        // "true", pausing shows no ad at all.
        Mission.Onclick_pause();
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<FPSController>("Player").enabled);
        Assert.Contains("--!! Show Ads !!--", Log());
        Engine.Hold(KeyCode.L);
        Engine.Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shows("PauseScreen"));
        Engine.Hold(KeyCode.P);
        Engine.Run(0.1f);
        Assert.True(Shows("PauseScreen"));
        Assert.DoesNotContain("Show Ads", Log());
        Engine.Hold(KeyCode.M);
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);

        PlayerPrefs.SetString("RemoveAds", "true");
        Start();
        Engine.Hold(KeyCode.P);
        Engine.Run(0.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("Show Ads", Log());
    }

    [Fact]
    public void HeadShotTakesTripleDamageAndTheKillCountsOnce()
    {
        Scenes.Condition = ZombieGameData.GameOverCondition.HeadShot;
        Start();
        // The first head shot takes hp from 100 to 25, a loss of 75. The second kills, so
        // headShotCount becomes 1 and the target text 1/3. The destroyed zombie then compares
        // equal to null through Unity's overloaded ==, and a further ApplyDamage call leaves the
        // count at 1/3.
        var head = Find<Hit_Head>("Head");
        var zombie = head.damageManage;
        Scenes.Shoot(head.gameObject);
        Assert.Equal(25, zombie.hp);
        Scenes.Shoot(head.gameObject);
        Assert.Equal("1/3", Text("Targets"));
        Assert.Equal(1, Mission.headShotCount);
        Assert.True(zombie == null);
        zombie.ApplyDamage(75, Vector3.zero, 0, 2, true);
        Assert.Equal("1/3", Text("Targets"));
    }

    [Fact]
    public void SurfaceHitPlaysItsSoundAndHurtsNothing()
    {
        Start();
        // The ragdoll's LootAtObject is expected to be its root object. Shooting the wall logs the
        // concrete sound and leaves the zombie at 100 hp.
        var ragdoll = Find<AS_RagdollReplace>("Ragdoll");
        Assert.Equal(ragdoll.transform.root.gameObject, ragdoll.LootAtObject);
        Scenes.Shoot(Find("Wall"));
        Assert.Contains("Sound concrete", Log());
        Assert.Equal(100, Find<Hit_Head>("Head").damageManage.hp);
    }

    [Fact]
    public void PlayerHealthHitHealAndDeath()
    {
        Start();
        var health = Find<PlayerHealthManager>("Player");
        // 30 damage gives a bar fill of 0.7, checked to three decimal places, and plays the
        // heartbeat. The blood overlay shows on the next frame and is gone one frame later. A
        // small heal followed by 80 damage must still kill, with YouKilled as the reason.
        health.DecreaseHealth(30);
        Assert.Equal(0.7f, Find<UnityEngine.UI.Image>("HealthBar").fillAmount, 3);
        Assert.Contains("Sound heartbeat", Log());
        Engine.Frame();
        Assert.True(Shows("BloodOverlay"));
        Engine.Frame();
        Assert.False(Shows("BloodOverlay"));
        health.IncreaseHealth(0.1f);
        health.DecreaseHealth(80);
        Assert.Contains("Animation death", Log());
        Assert.Equal("YouKilled", PlayerPrefs.GetString("GameLostReason"));
    }

    [Fact]
    public void ZombieMovesUntilItTouchesThePlayer()
    {
        Start();
        // The attacker starts at z -30 and y 2, to one decimal place. Touching the wall leaves it
        // active, while touching the player deactivates it and shows the blood overlay.
        var attacker = Find("Attacker");
        Assert.Equal(-30, attacker.transform.position.z, 1);
        Assert.Equal(2, attacker.transform.position.y, 1);
        attacker.SendMessage("OnTriggerEnter", Find<Collider>("Wall"));
        Assert.True(attacker.activeSelf);
        attacker.SendMessage("OnTriggerEnter", Find<Collider>("Player"));
        Assert.False(attacker.activeSelf);
        Assert.True(Shows("BloodOverlay"));
    }

    [Fact]
    public void ZoomShowsTheSliderAndTheSliderSetsTheZoomIndex()
    {
        Start();
        // Zoom toggles: the first call shows the slider and crosshair and logs exactly one zoom
        // sound line, and the second hides both. A slider value of 2.7 is expected to give
        // IndexZoom 2 after DoZoom, not the rounded 3.
        var gun = Find<Gun>("Gun");
        gun.Zoom();
        Engine.Run(0.1f);
        Assert.True(Shows("ZoomSlider") && Shows("Crosshair"));
        Assert.Single(Log().Split('\n'), l => l.StartsWith("Sound zoom"));
        Find<UnityEngine.UI.Slider>("ZoomSlider").value = 2.7f;
        Find("Player").SendMessage("DoZoom");
        Assert.Equal(2, gun.IndexZoom);
        gun.Zoom();
        Engine.Frame();
        Assert.False(Shows("ZoomSlider") || Shows("Crosshair"));
    }
}
