/*
 * Start gives Engine the scene names and Build, and Engine then calls Build from LoadScene with
 * the scene's index. Every scene gets a GameData object first, then Menu, Results or Mission
 * creates objects through Obj, Add and Label and sets the fields their components read. These
 * objects are made while Engine.loading is set, so no Awake runs until the whole scene exists and
 * references between its objects are in place. The mission's statics can be set by the host before
 * scene 2 loads. Shoot and Find serve the host's commands on the live scene.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds the game's scenes (0 menu, 1 results, 2 mission) out of the project's own components,
// wired as the scenes would be. Art and sound are blank placeholders.
public static class Scenes
{
    /// <summary>
    /// A name's position is its scene index, and Application.LoadLevel(string) looks the name up
    /// here.
    /// </summary>
    public static readonly string[] Names = { "Menu", "Results", "Mission" };

    // Where GameData's settings servers point, and the mission that scene 2 holds.
    public static string SettingsAddress;
    /// <summary>
    /// Targets 3 and MissionSeconds 90 replace MissionData's own defaults of 10 and 120 once
    /// Mission copies them, and MissionNum starts at 0.
    /// </summary>
    public static int MissionNum, Targets = 3;
    public static float MissionSeconds = 90;
    public static ZombieGameData.GameOverCondition Condition = ZombieGameData.GameOverCondition.Default;

    /// <summary>
    /// LoadScene first destroys every object whose root is not marked to be kept, then calls Build.
    /// </summary>
    public static void Start(int index = 0)
    {
        Engine.SceneNames = Names;
        Engine.BuildScene = Build;
        Engine.LoadScene(index);
    }

    public static void Build(int index)
    {
        // An index other than 0, 1 or 2 yields a scene holding only this GameData.
        var gameData = Add<GameData>("GameData");
        if (index == 0) Menu(gameData);
        if (index == 1) Results();
        if (index == 2) Mission();
    }

    static void Menu(GameData gameData)
    {
        // A null SettingsAddress would leave only the path, so Program sets the address before
        // scene 0 loads.
        gameData.serverUrl1 = SettingsAddress + "/1stSBR.plist";
        gameData.serverUrl2 = SettingsAddress + "/2ndSBR.plist";
        gameData.serverUrl3 = SettingsAddress + "/3rdSBR.plist";
        Add<DoRatting>("Ratting");
        Add<AdMobManager>("AdMob");
        // SoundOff sits on the same object as the music's AudioSource.
        Add<AudioSource>("Music").gameObject.AddComponent<SoundOff>();
        Add<ScreenChanger>("ScreenChanger");
        var hider = Add<ObjectHider>("Splash");
        // Tip is a separate root object, not a child of Splash.
        hider.objectToHide = Obj("Tip");

        var buttons = Add<ButtonControll_old>("Buttons");
        // The pop-up is created active, then switched off, and RestorePopUpTxtShow turns it back
        // on.
        buttons.RestorePopUp = Label("RestorePopUp", null, "Purchases restored").gameObject;
        buttons.RestorePopUp.SetActive(false);
        // The store's BtnActions points at the Buttons object that holds ButtonControll_old.
        Add<StoreHandler>("Store").BtnActions = buttons.gameObject;

        var shop = Add<GunButtonShower>("GunShop");
        // Reflection fills fields named gun plus part, for example Gun2BuyBtn, Gun2Lock and
        // Gun2Select: 5 guns times 3 parts gives 15 child objects. If a name has no matching
        // public field, GetField returns null and SetValue throws.
        foreach (string gun in new[] { "Gun2", "Gun3", "Gun4", "Gun5", "Gun6" })
            foreach (string part in new[] { "BuyBtn", "Lock", "Select" })
                typeof(GunButtonShower).GetField(gun + part).SetValue(shop, Obj(gun + part, shop.gameObject));
        shop.startButton = Obj("StartButton", shop.gameObject);
    }

    static void Results()
    {
        var results = Add<FinalSceneButtonManager>("Results");
        var r = results.gameObject;
        // AdManager and an AudioSource share the object with FinalSceneButtonManager.
        r.AddComponent<AdManager>();
        r.AddComponent<AudioSource>();
        results.Button_Sound = Clip("button");
        results._startButtonText = Label("StartButtonText", r, "Next").gameObject;
        results.PlayAgain = Obj("PlayAgainButton", r);
        results.NextLevel = Obj("NextLevelButton", r);
        results.Game_win = Obj("WinPanel", r);
        // Loading and RateUsPrompt start inactive, so Find and show skip them until something
        // activates them.
        results.Loading = Obj("Loading", r, false);
        results.RateUS = Obj("RateUsPrompt", r, false);
        results.missionStatsUIPanel = Obj("StatsPanel", r);
        // The Stats label is a child of StatsPanel, so deactivating the panel also hides the label
        // from activeInHierarchy.
        results.missionStatsText = Label("Stats", results.missionStatsUIPanel);
    }

    static void Mission()
    {
        // The statics are copied only when scene 2 is built, so changing them later has no effect
        // until the mission scene loads again.
        var data = Add<MissionData>("MissionData");
        data.missionNum = MissionNum;
        data.missionTime = MissionSeconds;
        data.targetHunt = Targets;
        data.gameOverCondition = Condition;

        var player = Obj("Player");
        player.AddComponent<FPSController>();
        player.AddComponent<FPSInputControllerMobile>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animation>();
        player.AddComponent<CapsuleCollider>();
        var health = player.AddComponent<PlayerHealthManager>();
        // HealthBar is its own root object, not a child of Player.
        health.healthBar = Add<Image>("HealthBar");
        // The overlay starts inactive and is also handed to the attacker below, so both scripts
        // switch the same object.
        health.Blood_on_Screen = Obj("BloodOverlay", null, false);
        health.Heart_Beat = Clip("heartbeat");
        health.Die_Voice = Clip("die");
        health.deadAnim = new AnimationClip { name = "death" };
        // Gun is a child of Player and is also the GunHanddle's current gun.
        player.AddComponent<GunHanddle>().CurrentGun = Add<Gun>("Gun", player);
        var zoom = player.AddComponent<ScrollbarZooming>();
        zoom.slider = Add<Slider>("ZoomSlider").gameObject;
        zoom.zoomingCrosshair = Obj("Crosshair");
        zoom.Zoom_Sound = Clip("zoom");

        var manager = Add<MissionManager>("MissionManager");
        manager.gameObject.AddComponent<AdManager>();
        manager.gameObject.AddComponent<PowerUpManager>();
        manager.player = player;
        manager.story = Label("Story", null, "The city has fallen. Hunt them down.").gameObject;
        manager.story.SetActive(false);
        manager.missionTimeText = Label("MissionTime");
        manager.missionTargetsText = Label("Targets");
        manager.missionNoText = Label("MissionNo");
        manager.coinsCurrencyText = Label("Coins");
        manager.missionObjectiveUIPanel = Add<Image>("ObjectivePopup");
        manager.popUpText = Label("Objective", manager.missionObjectiveUIPanel.gameObject);
        manager.defaultObjective = Add<Image>("KillAllTargets");
        manager.headShot = Add<Image>("HeadShotsOnly");
        manager.DontMissTargets = Add<Image>("LetNoTargetPass");
        manager.DontMissShots = Add<Image>("MissNoShot");
        manager.gameWonImage = Add<Image>("YouWon");
        manager.gameLostImage = Add<Image>("YouLost");
        manager.btn_pause = Obj("PauseButton");
        // Resume and main-menu buttons are children of this inactive screen, so they stay inactive
        // in the hierarchy until it is shown.
        manager.pause_screen = Obj("PauseScreen", null, false);
        manager.btn_resume = Obj("ResumeButton", manager.pause_screen);
        manager.btn_mainmenu = Obj("MainMenuButton", manager.pause_screen);

        // The zombie gets Head and Ragdoll children; Head plays the headshot clip when hit.
        var zombie = Add<DamageManager>("Zombie").gameObject;
        Add<Hit_Head>("Head", zombie).HitSound = Clip("headshot");
        Add<AS_RagdollReplace>("Ragdoll", zombie);
        // Prefab takes the zombie and its children out of the live object list, so frames, Find
        // and show never see it and its scripts never wake. It only serves as the template that
        // spawners clone as "Zombie(Clone)".
        Engine.Prefab(zombie);
        // Four spawners stand at x = i*10 - 25, that is -15, -5, 5 and 15, all at z 60.
        for (int i = 1; i <= 4; i++)
        {
            var spawner = Add<EnemySpawner>("Spawner" + i);
            spawner.enemyPrefab = zombie;
            spawner.transform.position = new Vector3(i * 10 - 25, 0, 60);
        }

        // The wall gets a collider so a shot can hand it to Hit_Normal as the hit collider.
        var wall = Add<Hit_Normal>("Wall");
        wall.HitSound = Clip("concrete");
        wall.gameObject.AddComponent<CapsuleCollider>();
        // The attacker's collider lets the touch command pass it to OnTriggerEnter.
        var attacker = Add<GameOver_attack>("Attacker");
        attacker.gameObject.AddComponent<CapsuleCollider>();
        attacker.Player = player;
        attacker.Blood_on_Screen = health.Blood_on_Screen;
        attacker.transform.position = new Vector3(0, 0, -40);
    }

    // A bullet from the player hits the object's collider.
    public static void Shoot(GameObject target)
    {
        // The bullet exists only for this call: it is created, passed to OnHit and destroyed right
        // after, so OnHit must read it at once.
        var bullet = Add<AS_Bullet>("Bullet");
        // Outside the mission scene no active Player exists, so Find returns null and this line
        // throws, which Main prints.
        bullet.pointShoot = Find("Player").transform.position;
        // The hit point is the target's own position, and the collider is its first Collider or
        // null.
        var hit = new RaycastHit { point = target.transform.position, collider = target.GetComponent<Collider>() };
        // A target without an AS_BulletHiter subclass makes GetComponent return null, and the call
        // throws.
        target.GetComponent<AS_BulletHiter>().OnHit(hit, bullet);
        UnityEngine.Object.Destroy(bullet.gameObject);
    }

    public static GameObject Find(string name)
    {
        // Returns the first active match in creation order, so with duplicate names the oldest
        // wins.
        foreach (var go in Engine.Objects)
            if (go.activeInHierarchy && go.name == name) return go;
        return null;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The null test uses Object's bool conversion, so a destroyed parent counts as no parent.
        if (parent) go.transform.parent = parent.transform;
        // During a scene build this wakes nothing, because Awaken returns while Engine.loading is
        // set.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
