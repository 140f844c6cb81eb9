/*
 * Builds in code the objects the game's scene files would hold. Register maps each scene name to a
 * builder that Engine.Step runs when a load completes. Boot makes the data holder that survives
 * loads. MainMenu and Gameplay each start a fresh inactive root in the shared root field, create
 * objects under it with Obj and With, and assign the scripts' public fields. Only then do they
 * activate the root, so every Awake and OnEnable already finds its references. weaponButtons and
 * missionComplete keep the objects Program presses or shows later.
 */
using System.Linq;
using TacticalAI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold. Each builder creates its objects under an inactive root, wires
/// the scripts' public fields as the inspector would, then activates the root so that they wake.
/// Sprites, clips and textures are blank named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Array order, not the leading digits, gives each weapon's index: index 6 is "9HMG" and index
    /// 7 is "7GatlingGun". The same order feeds the inventory buttons and the switcher's IDs, names
    /// and icons.
    /// </summary>
    public static readonly string[] weapons = { "1AssaultRifle", "2Pistol", "3Shotgun", "4MP5", "5AK47", "6AdShotGun", "9HMG", "7GatlingGun", "8AssaultSniper", "11GrenadeLauncherGun123" };
    public static GameObject[] weaponButtons;
    public static GameObject missionComplete;
    /// <summary>
    /// This must be set by a builder before Obj runs without a parent; while it is null, Obj throws
    /// on root.transform.
    /// </summary>
    static GameObject root;

    public static void Register()
    {
        // The keys must match the names given to LoadSceneAsync; all three level names share the
        // one Gameplay builder.
        SceneManager.builders["MainMenu"] = MainMenu;
        foreach (string level in new[] { "1_scifi1", "2_scifi2", "3_scifi3" }) SceneManager.builders[level] = Gameplay;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // Parenting happens before SetActive, so under the inactive root a child's activation
        // changes nothing yet. Objects made inactive stay asleep when the root wakes, because
        // activation only recurses into active children.
        go.transform.SetParent((parent ?? root).transform);
        go.SetActive(active);
        return go;
    }

    static T With<T>(string name, GameObject parent = null, string text = null) where T : Component, new()
    {
        // The component joins an object under the inactive root, so its Awake waits for the root's
        // activation.
        T c = Obj(name, parent).AddComponent<T>();
        // Only the two text types get text, and a null text becomes "" so later reads never see
        // null.
        if (c is TextMeshProUGUI tm) tm.text = text ?? "";
        if (c is Text t) t.text = text ?? "";
        return c;
    }

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToArray();

    /// <summary>The first object, kept across loads.</summary>
    public static void Boot()
    {
        // Main has no parent and does not use root. It is built inactive so that all four
        // components exist before any Awake runs. ConsoliAds' Awake then calls DontDestroyOnLoad
        // on it, which marks it kept, so scene loads do not kill it.
        var main = new GameObject("Main") { tag = "MainDataHolder" };
        main.SetActive(false);
        main.AddComponent<UserStatsHolder>();
        main.AddComponent<GameplayStatistic>();
        main.AddComponent<ConsoliAds>();
        main.AddComponent<GSF_InAppController>();
        main.SetActive(true);
    }

    public static void MainMenu()
    {
        // A new root each load; the previous scene's root was killed by the load before this
        // builder runs.
        root = new GameObject("MainMenu");
        root.SetActive(false);
        var sound = Obj("MenuSound");
        sound.AddComponent<AudioSource>();
        var soundHandler = sound.AddComponent<MMSoundHandler>();
        soundHandler.clips = Clips("menu music", "level select music", "gameplay music");
        soundHandler.clickClip = Clips("click", "back click");

        var menu = Obj("Menu").AddComponent<MainMenuManager>();
        menu.loadingScreen = Obj("LoadingScreen", active: false);
        menu.progressionBar = With<Image>("LoadingBar", menu.loadingScreen);
        // The stub Image starts full at 1, so the bar is reset to start empty.
        menu.progressionBar.fillAmount = 0;
        menu.genericDialog = Obj("GenericDialog", active: false);
        // Only the main panel starts active, so the menu opens on it; the other panels and dialogs
        // wait for a click.
        menu.mmPanel = Obj("MainPanel");
        menu.envSelectionPanel = Obj("EnvironmentPanel", active: false);
        menu.levelSelectionPanel = Obj("LevelPanel", active: false);
        menu.inventorySelectionPanel = Obj("InventoryPanel", active: false);
        menu.exitPanel = Obj("ExitPanel", active: false);
        menu.btnSetting = Obj("BtnSetting");
        menu.currentTextTM = With<TextMeshProUGUI>("Cash", menu.mmPanel);
        // The three progress counters live on the inactive environment panel, but Program reads
        // their text without opening it.
        menu.P_ProgressionCounter = With<TextMeshProUGUI>("PoolProgress", menu.envSelectionPanel);
        menu.T_ProgressionCounter = With<TextMeshProUGUI>("TurretProgress", menu.envSelectionPanel);
        menu.F_ProgressionCounter = With<TextMeshProUGUI>("ForestProgress", menu.envSelectionPanel);
        // Three sensitivity buttons with indices 0 to 2, so Program's SensivityController(2) picks
        // the last.
        menu.btnSensivity = Enumerable.Range(0, 3).Select(i => With<Image>("BtnSensivity" + i, menu.mmPanel)).ToArray();
        menu.color = new[] { Color.white, Color.red };
        menu.btnAutoFire = With<Image>("BtnAutoFire", menu.mmPanel);
        menu.btnSound = With<Image>("BtnSound", menu.mmPanel);
        // These names are what Program prints back for the sound and auto-fire buttons.
        menu.onOffSprites = Sprites("off", "on");
        menu.btnRemoveAds = Obj("BtnRemoveAds", menu.mmPanel);
        menu.BG = With<Image>("Background");
        menu.bgSprite = new Sprite("menu background");
        menu.iconAdObj = Obj("IconAd", active: false);
        menu.iconAdObj.AddComponent<ConsoliAdsIconAd>();
        With<ConsoliAdsNativeAd>("NativeAd", menu.mmPanel);

        var levels = menu.levelSelectionPanel.AddComponent<LevelSelectionScript>();
        // Ten level buttons, Level1 to Level10, each gets a Button and one child named Lock. The
        // lock is created active, so a level shows as locked until a script hides its lock.
        levels.levelButtons = Enumerable.Range(1, 10).Select(i => Obj("Level" + i, menu.levelSelectionPanel)).ToArray();
        foreach (GameObject button in levels.levelButtons) { button.AddComponent<Button>(); Obj("Lock", button); }
        // Images are added in button order, so btnLevelImage[i] belongs to levelButtons[i].
        levels.btnLevelImage = levels.levelButtons.Select(b => b.AddComponent<Image>()).ToArray();

        var inventory = menu.inventorySelectionPanel.AddComponent<InventoryManager>();
        inventory.eqiupWeaponOneText = With<TextMeshProUGUI>("WeaponOne", menu.inventorySelectionPanel);
        inventory.eqiupWeaponTwoText = With<TextMeshProUGUI>("WeaponTwo", menu.inventorySelectionPanel);
        inventory.weapon1Slot = With<Button>("Slot1", menu.inventorySelectionPanel);
        inventory.weapon1Slot.gameObject.AddComponent<Image>();
        inventory.weapon2Slot = With<Button>("Slot2", menu.inventorySelectionPanel);
        inventory.weapon2Slot.gameObject.AddComponent<Image>();
        weaponButtons = weapons.Select(w => Obj("Btn" + w, menu.inventorySelectionPanel)).ToArray();
        // Each label is the button's name with the three-letter "Btn" prefix cut off:
        // "Btn5AK47".Substring(3) gives "5AK47".
        foreach (GameObject button in weaponButtons) { button.AddComponent<Button>(); With<TextMeshProUGUI>("Label", button, button.name.Substring(3)); }

        var enemy = Obj("MenuEnemy");
        enemy.AddComponent<Animator>();
        var enemyHandler = enemy.AddComponent<MMEnemyHandlerScript>();
        enemyHandler.enemyMuzzle = Obj("Muzzle", enemy, active: false);
        enemyHandler.enemyBulletSFX = new AudioClip("enemy bullet");
        enemyHandler.targetObj = Obj("EnemyTarget");
        // The menu enemy's target sits at (10, 0, 0), away from the origin where new objects
        // stand.
        enemyHandler.targetObj.transform.position = new Vector3(10, 0, 0);
        var weapon = Obj("MenuWeapon");
        weapon.AddComponent<AudioSource>();
        weapon.AddComponent<MMWeaponSoundHandlerScript>().clips = Clips("menu shot");

        var campaign = Obj("Campaign").AddComponent<BtnCampaignAnimationController>();
        campaign.images = Sprites("upper 0", "upper 1", "lower 2", "lower 3");
        campaign.uppperButtonImage = With<Button>("UpperButton", campaign.gameObject);
        // The upper button starts on images[0] and the lower image on images[2], one from each
        // pair of the four sprites.
        campaign.uppperButtonImage.gameObject.AddComponent<Image>().sprite = campaign.images[0];
        campaign.lowerImage = With<Image>("LowerImage", campaign.gameObject);
        campaign.lowerImage.sprite = campaign.images[2];
        // Activation wakes the behaviours on every active object under the root; the inactive
        // panels, loading screen, dialog and icon ad stay asleep.
        root.SetActive(true);
    }

    /// <summary>One gameplay scene, registered for all three environments.</summary>
    public static void Gameplay()
    {
        root = new GameObject("Level");
        root.SetActive(false);
        var hud = Obj("HUD");
        var btnFire = Obj("BtnFire", hud);
        var crossHair = Obj("CrossHair", hud);
        crossHair.AddComponent<MeshRenderer>();

        // The Player tag lets FindGameObjectWithTag find it. Its Collider is what Program passes
        // with each trigger message.
        var player = Obj("Player", tag: "Player");
        player.AddComponent<Collider>();
        var events = player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_FPPlayerDamageHandler>();
        var items = player.AddComponent<vp_PlayerInventory>();
        // Five item types are registered as caps; the stub inventory never reads this list when
        // giving items.
        foreach (string item in new[] { "Pistol01", "Shotgun01", "AssaultRifle01", "HeavyMachineGun01", "GatlingGun01" })
            items.m_ItemCapInstances.Add(new vp_PlayerInventory.ItemCap { Type = new vp_ItemType(item) });
        var input = player.AddComponent<vp_FPInput>();
        player.AddComponent<AssignWeaponHandlerScript>();
        // Components on one object wake in the order added, so PlayerManager's Awake runs after
        // the event handler, inventory and input exist.
        var playerManager = player.AddComponent<PlayerManager>();
        player.AddComponent<ToGetActiveWeaponStatus>();

        // LevelManagerScript's Awake reads the saved fire mode and shows or hides btnFire at once.
        // btnFire must therefore be assigned before the root activates, which it is below.
        var level = With<LevelManagerScript>("LevelManager");
        // The same fire-button object is shared with GranadeController, which reads a hidden
        // button as auto fire. The UFPS stub's grenade throw can show it again.
        level.btnFire = btnFire;
        level.gameplayGUI = hud;
        level.playerEventHandler = events;
        playerManager.levelManager = level;
        playerManager.crossHair = crossHair;
        playerManager.healthBar = With<Image>("HealthBar", hud);
        playerManager.missionFailedScreen = Obj("MissionFailed", active: false);

        // The tag lets a tag lookup find the sound manager.
        var soundObj = Obj("SoundManager", tag: "GP_SoundManager");
        soundObj.AddComponent<AudioSource>();
        var sound = soundObj.AddComponent<GamePlaySoundHandler>();
        sound.otherSource = With<AudioSource>("SoundEffects", soundObj);
        sound.BGSoundsEffect = Clips("level music", "mission complete music", "mission failed music");
        sound.deathClip = Clips("death 1", "death 2");
        (sound.plantingSound, sound.explosionEffect, sound.coinEffect, sound.throwSoundEffect) =
            (new AudioClip("planting"), new AudioClip("explosion"), new AudioClip("coin"), new AudioClip("grenade throw"));
        sound.btnSoundImage = With<Image>("BtnSound", hud);
        var btnAutoFire = Obj("BtnAutoFire", hud);
        sound.btnAutoFireImage = btnAutoFire.AddComponent<Image>();
        sound.OnOffSprites = Sprites("sound off", "sound on");
        var autoFire = btnAutoFire.AddComponent<BtnAutoFireHander>();
        // One Image serves as both the sound handler's auto-fire image and the auto-fire handler's
        // button, so either script's sprite change shows on the same button.
        autoFire.btnGAutoFire = sound.btnAutoFireImage;
        autoFire.btnAutoFireSprite = Sprites("tap fire", "auto fire");

        var switching = With<SwtichingWeaponsScript>("WeaponSwitcher");
        // Both fields hold the same array object, so a change through one is seen through the
        // other.
        switching.weaponsID = switching.weaponNameArray = weapons;
        // One icon per weapon, named after it and in the same order.
        switching.weaponIconArray = Sprites(weapons.Select(w => w + " icon").ToArray());
        switching.levelManager = level;
        switching.weaponsDirectory = input;
        switching.btnFocus = Obj("BtnFocus", hud);
        switching.btnAutoFire = btnAutoFire;
        switching.weaponSwitchingPanel = Obj("WeaponPanel", hud, active: false);
        switching.weaponIcon = With<Image>("WeaponIcon", hud);

        var grenades = With<GranadeController>("Grenades");
        grenades.btnGrenade = Obj("BtnGrenade", hud);
        grenades.btnGrenade.AddComponent<Image>();
        grenades.btnGrenade.AddComponent<Button>();
        // The refill bar is an Image two levels under the grenade button, under Frame, and starts
        // full at the stub's fillAmount of 1.
        grenades.progressBar = With<Image>("Refill", Obj("Frame", grenades.btnGrenade));
        grenades.nogrenadeSprite = new Sprite("no grenade");
        grenades.btnFire = btnFire;
        grenades.grenadeQuantity = With<TextMeshProUGUI>("GrenadeCount", hud);
        grenades.greanadeBars = Obj("GrenadeBars", hud);

        var crossHairs = With<CrossHairHandler>("CrossHairHandler");
        crossHairs.crossHair = crossHair;
        // Index 0 of each crosshair array is the pistol texture and index 1 the rifle texture.
        crossHairs.idleCrossHair = new[] { new Texture("pistol idle"), new Texture("rifle idle") };
        crossHairs.onEnemyCrossHair = new[] { new Texture("pistol on enemy"), new Texture("rifle on enemy") };

        var navigation = With<NavigationManager>("Navigation");
        navigation.arrow = Obj("Arrow", hud).transform;
        navigation.playerTransform = player.transform;
        navigation.disText = With<Text>("Distance", hud);
        // Three targets at z 20, 40 and 80, each with a Collider and a TargetPassDetector so
        // Program's trigger messages reach them. The Select index names them Target0 to Target2.
        navigation.targets = new[] { new Vector3(0, 0, 20), new Vector3(20, 0, 40), new Vector3(20, 0, 80) }.Select((p, i) =>
        {
            var target = Obj("Target" + i);
            target.transform.position = p;
            target.AddComponent<Collider>();
            target.AddComponent<TargetPassDetector>();
            return target.transform;
        }).ToArray();
        navigation.destinationPoint = new[] { Obj("Destination") };
        // The destination lies at (20, 0, 100), 20 units beyond the last target.
        navigation.destinationPoint[0].transform.position = new Vector3(20, 0, 100);

        var wave = Obj("EnemyTrigger");
        wave.AddComponent<Collider>();
        // The enemy group is created inactive; Program checks whether the trigger wakes it.
        wave.AddComponent<LevelEnemySpawningDetector>().enemies = Obj("EnemyGroup", active: false);

        var bossObj = Obj("Boss");
        // The boss Animator is disabled from the start.
        bossObj.AddComponent<Animator>().enabled = false;
        var boss = bossObj.AddComponent<RoboticBossWrapper>();
        // A fresh Material reports 0 for _Progress until something sets it.
        boss.m_ = new Material();
        boss.capsuleCol = bossObj.AddComponent<CapsuleCollider>();
        boss.enemyController = Obj("BossController", bossObj);
        // Health lives on the child BossController, not on the boss object that holds the capsule
        // collider.
        boss.enemyController.AddComponent<HealthScript>();

        var stats = With<GamePlayStatsManager>("Stats");
        // The stats audio source sits on the stats object itself.
        stats.source = stats.gameObject.AddComponent<AudioSource>();
        stats.coins = Clips("coin 1", "coin 2");
        stats.cashText = With<Text>("CashText", hud, "0");
        stats.totalCashText = With<Text>("TotalCash", hud, "0");
        stats.totalGoldText = With<Text>("TotalGold", hud, "0");
        stats.musicManager = soundObj;

        var weaponSource = Obj("WeaponSource", tag: "WeaponSource");
        weaponSource.AddComponent<AudioSource>();
        var reload = weaponSource.AddComponent<GreanadeLauncherReloadEffect>();
        (reload.open, reload.bulletOut, reload.bulletIn, reload.close, reload.ready) =
            (new AudioClip("open"), new AudioClip("bullets out"), new AudioClip("bullets in"), new AudioClip("close"), new AudioClip("ready"));

        // Stored statically so Program can activate it; it starts inactive, so
        // MissionCompleteHandler sleeps until then.
        missionComplete = Obj("MissionComplete", active: false);
        var complete = missionComplete.AddComponent<MissionCompleteHandler>();
        // Ten rewards, one per level button: 1000 + 200 × i gives 1000, 1200, … up to 2800 for i =
        // 9.
        complete.RewardedAmount = Enumerable.Range(0, 10).Select(i => 1000 + 200 * i).ToArray();
        complete.cashTM = With<TextMeshProUGUI>("Reward", missionComplete, "0");
        complete.crossHair = crossHair;
        complete.soundHandler = sound;
        complete.btnNext = Obj("BtnNext", missionComplete);
        // Wakes everything in the level at once, after all fields above are set.
        root.SetActive(true);
    }
}
