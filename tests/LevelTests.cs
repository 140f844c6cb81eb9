/*
 * xUnit tests that drive one level of the game, or the main menu, through the Game base class and
 * check what the player would see. Each test boots a scene with chosen PlayerPrefs, finds
 * components or singletons, calls their button and event handlers, and advances the clock with
 * Engine.Step or Engine.Run. Results are read from UI state, PlayerPrefs and console lines
 * captured by Printed, since several effects show only as printed lines. Prefs, singletons and the
 * scene are static and shared, so tests rely on the Game constructor's reset and on parallel runs
 * being disabled. Engine.Clear empties the scene when one test boots a second time.
 */
using System.Linq;
using TacticalAI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
    /// <summary>
    /// Searches the scene on every read, so tests keep the result in a local.
    /// </summary>
    static SwtichingWeaponsScript Switcher => Find<SwtichingWeaponsScript>();
    static string Wielded => Find<vp_FPPlayerEventHandler>().CurrentWeaponName.Get();

    [Fact]
    public void PlayerIsGivenAssaultRifleAndPistol()
    {
        Level();
        // The order matters: the rifle comes before the pistol.
        Assert.Equal(new[] { "AssaultRifle01", "Pistol01" }, Find<vp_PlayerInventory>().items.Select(i => i.name));
    }

    [Fact]
    public void WeaponsSwitchBySlotsStepsAndPanel()
    {
        Level();
        var switcher = Switcher;
        Engine.Step();
        Assert.Equal("2Pistol", ToGetActiveWeaponStatus.instance.activeWeaponName);
        Assert.Equal("2Pistol icon", switcher.weaponIcon.sprite.name);
        // With default prefs, stepping from 2Pistol gives 3Shotgun, and stepping back gives the
        // pistol; slot button two holds the shotgun and slot button one the pistol.
        switcher.NWeapon();
        Assert.Equal(("3Shotgun", "3Shotgun icon"), (Wielded, switcher.weaponIcon.sprite.name));
        switcher.PWeapon();
        Assert.Equal("2Pistol", Wielded);
        switcher.BtnOnWeapon2EquipClick();
        Assert.Equal("3Shotgun", Wielded);
        switcher.BtnOnWeapon1EquipClick();
        Assert.Equal("2Pistol", Wielded);
        // The weapon panel pauses the game by setting timeScale to 0, and choosing weapon 7 sets
        // it back to 1.
        switcher.BtnOnWeaponSwitchClick();
        Assert.True(switcher.weaponSwitchingPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        switcher.BtnOnWeaponClick(7);
        Assert.Equal(1, Time.timeScale);
        Assert.False(switcher.weaponSwitchingPanel.activeSelf || switcher.btnFocus.activeSelf);
        // The chosen weapon is wielded only after a delay of between 0.4 and 0.6 seconds; at 0.4 s
        // the pistol is still held.
        Engine.Run(0.4f);
        Assert.Equal("2Pistol", Wielded);
        Engine.Run(0.2f);
        Assert.Equal("7GatlingGun", Wielded);
    }

    [Fact]
    public void SteppingSkipsLockedWeaponsAndStopsAtTheEnds()
    {
        // wID is the weapon name's leading number minus one, so 4 is 5AK47. From the pistol (1),
        // one step gives 2, and the next skips locked 3 and lands on 4. A third step stays at 4
        // because no unlocked weapon lies after it.
        Level(prefs: ("isAK47", 1));
        var switcher = Switcher;
        switcher.NWeapon();
        switcher.NWeapon();
        Assert.Equal((4, "5AK47"), (switcher.wID, Wielded));
        switcher.NWeapon();
        Assert.Equal((4, "5AK47"), (switcher.wID, Wielded));
        // Going back skips 3 again, then 2, 1, 0, and the two extra steps stay at 0.
        switcher.PWeapon();
        Assert.Equal((2, "3Shotgun"), (switcher.wID, Wielded));
        switcher.PWeapon();
        switcher.PWeapon();
        switcher.PWeapon();
        switcher.PWeapon();
        Assert.Equal((0, "1AssaultRifle"), (switcher.wID, Wielded));
    }

    [Fact]
    public void SlotButtonsFollowTheWeapon()
    {
        Level(prefs: ("isAutoFire", 1));
        var switcher = Switcher;
        var zoom = Find<vp_FPPlayerEventHandler>().Zoom;
        (bool, bool) Buttons() => (switcher.btnFocus.activeSelf, switcher.btnAutoFire.activeSelf);
        // The slot buttons read the weapon names from these prefs when clicked, so setting them
        // just before the click is enough.
        PlayerPrefs.SetString("weaponOne", "7GatlingGun");
        PlayerPrefs.SetString("weaponTwo", "8AssaultSniper");
        zoom.Active = true;
        switcher.BtnOnWeapon1EquipClick();
        // The Gatling gun shows auto fire but not focus and turns zoom off; the sniper shows focus
        // and the fire button; the grenade launcher shows neither.
        Assert.Equal((false, true), Buttons());
        Assert.False(zoom.Active);
        switcher.BtnOnWeapon2EquipClick();
        Assert.Equal((true, false), Buttons());
        Assert.True(LevelManagerScript.instance.btnFire.activeSelf);
        PlayerPrefs.SetString("weaponOne", "11GrenadeLauncherGun123");
        switcher.BtnOnWeapon1EquipClick();
        Assert.Equal((false, false), Buttons());
    }

    [Fact]
    public void FireModeHoldsFromTheStartAndToggles()
    {
        Level(prefs: ("isAutoFire", 1));
        var fire = LevelManagerScript.instance.btnFire;
        var toggle = Find<BtnAutoFireHander>();
        // With isAutoFire 1 saved at load, the fire button is hidden from the start. One toggle
        // writes 0, shows the button and swaps the sprite to tap fire.
        Assert.False(fire.activeSelf);
        Assert.Equal("auto fire", toggle.btnGAutoFire.sprite.name);
        toggle.BtnOnGAutoFireClick();
        Assert.Equal((0, true, "tap fire"), (PlayerPrefs.GetInt("isAutoFire"), fire.activeSelf, toggle.btnGAutoFire.sprite.name));
    }

    [Fact]
    public void GameplaySoundFollowsTheSettingAndPlaysEffects()
    {
        Level(prefs: ("isSound", 0));
        var sound = GamePlaySoundHandler.Instance;
        // isSound 0 mutes both audio sources at load.
        Assert.True(sound.source.mute && sound.otherSource.mute);
        Assert.Equal("sound off", sound.btnSoundImage.sprite.name);
        sound.BtnOnSoundClick();
        Assert.Equal((1, false, "sound on"), (PlayerPrefs.GetInt("isSound"), sound.otherSource.mute, sound.btnSoundImage.sprite.name));
        // Index 0 selects the level music on the main source.
        sound.TriggerBGSoundEffect(0);
        Assert.Equal(("level music", true), (sound.source.clip.name, sound.source.isPlaying));
        sound.PlayPlantingSound();
        // The planting sound loops on the second source, and stopping it clears both playing and
        // loop.
        Assert.Equal(("planting", true, true), (sound.otherSource.clip.name, sound.otherSource.isPlaying, sound.otherSource.loop));
        sound.StopPlantingSound();
        Assert.False(sound.otherSource.isPlaying || sound.otherSource.loop);
        // One-shot effects are seen only as printed lines, which name the object that plays them.
        string printed = Printed(() =>
        {
            sound.TriggerDeathSoundEffect();
            sound.PlayExplosionEffect();
            sound.PlayRandomCoinEffect();
            sound.TriggerThrowEffectGrenade();
        });
        Assert.Contains("SoundEffects plays once death", printed);
        Assert.Contains("SoundEffects plays once explosion", printed);
        Assert.Contains("SoundEffects plays once coin", printed);
        Assert.Contains("SoundManager plays once grenade throw", printed);
        // The mission failed music unmutes the main source even when it was muted just before.
        sound.source.mute = true;
        sound.TriggerMissionFailedSoundEffect();
        Assert.Equal(("mission failed music", false, true), (sound.source.clip.name, sound.source.mute, sound.source.isPlaying));
    }

    [Fact]
    public void SoundAndAutoFireTogglesGoBothWays()
    {
        // Each toggle is clicked twice, so the checked values are the starting ones after boot:
        // sound on (1) and auto fire off (0).
        var menu = Menu();
        menu.BtnOnSoundClick();
        menu.BtnOnSoundClick();
        menu.BtnOnAutoFireClick();
        menu.BtnOnAutoFireClick();
        Assert.Equal((1, false, 0, "off"), (PlayerPrefs.GetInt("isSound"), MMSoundHandler.Instance.source.mute, PlayerPrefs.GetInt("isAutoFire"), menu.btnAutoFire.overrideSprite.name));
        Engine.Clear();
        Level();
        var sound = GamePlaySoundHandler.Instance;
        // In the level, one click mutes the main source and a second click unmutes it; two auto
        // fire toggles leave 0 and the fire button shown.
        sound.BtnOnSoundClick();
        Assert.True(sound.source.mute);
        sound.BtnOnSoundClick();
        Find<BtnAutoFireHander>().BtnOnGAutoFireClick();
        Find<BtnAutoFireHander>().BtnOnGAutoFireClick();
        Assert.Equal((1, false, 0, true), (PlayerPrefs.GetInt("isSound"), sound.source.mute, PlayerPrefs.GetInt("isAutoFire"), LevelManagerScript.instance.btnFire.activeSelf));
    }

    [Fact]
    public void GrenadeIsThrownCountedAndRefilled()
    {
        Level();
        var grenades = GranadeController.instance;
        var button = grenades.btnGrenade;
        // With no GrenadeCounter saved, the level starts with 3 grenades.
        Assert.Equal("3-Left", grenades.grenadeQuantity.text);
        Assert.Contains("player throws a grenade", Printed(grenades.ThrowGrande));
        Assert.Equal("2-Left", grenades.grenadeQuantity.text);
        // Throwing hides the fire button and disables the grenade button, shown at half alpha.
        Assert.False(grenades.btnFire.activeSelf || button.GetComponent<Button>().enabled);
        Assert.Equal(0.5f, button.GetComponent<Image>().color.a);
        // The fire button is back by 1.1 s, but the grenade button stays disabled at 10.1 s and is
        // enabled by 11.1 s, at full alpha.
        Engine.Run(1.1f);
        Assert.True(grenades.btnFire.activeSelf);
        Engine.Run(9f);
        Assert.False(button.GetComponent<Button>().enabled);
        Engine.Run(1f);
        Assert.True(button.GetComponent<Button>().enabled);
        Assert.Equal(1f, button.GetComponent<Image>().color.a);
    }

    [Fact]
    public void GrenadesRunOutAndAutoFireKeepsTheFireButtonHidden()
    {
        Level(prefs: ("GrenadeCounter", 1));
        var grenades = GranadeController.instance;
        // With auto fire on, the fire button stays hidden even after the 1.1 s at which it
        // normally returns.
        LevelManagerScript.instance.SwitchToAutoFire();
        grenades.ThrowGrande();
        Engine.Run(12f);
        // The last grenade leaves 0, an empty progress bar and a button that stays disabled after
        // the cooldown.
        Assert.Equal("0-Left", grenades.grenadeQuantity.text);
        Assert.Equal(0f, grenades.progressBar.fillAmount);
        Assert.False(grenades.btnGrenade.GetComponent<Button>().enabled || grenades.btnFire.activeSelf);
        Engine.Clear();
        // This boot reuses the counter at 0 that the first left, so the bar shows the no grenade
        // sprite and the button is disabled from load.
        Level();
        Assert.Equal("no grenade", GranadeController.instance.progressBar.sprite.name);
        Assert.False(GranadeController.instance.btnGrenade.GetComponent<Button>().enabled);
    }

    [Fact]
    public void HealthFillsTheBarAndZeroFailsTheMissionOnce()
    {
        Level();
        var player = PlayerManager.Instance;
        var damage = Find<vp_FPPlayerDamageHandler>();
        damage.CurrentHealth = 40;
        Engine.Step();
        // 40 health fills 0.4 of the bar, so the full bar is 100.
        Assert.Equal(0.4f, player.healthBar.fillAmount, 3);
        player.temp = true;
        Assert.Contains("camera ground stomp 1", Printed(() => Engine.Step()));
        damage.CurrentHealth = 0;
        // With health 0, the crosshair is hidden in the same frame, but the failed screen waits up
        // to 3 seconds.
        string printed = Printed(() => Engine.Step());
        Assert.False(player.crossHair.activeSelf);
        Assert.False(player.missionFailedScreen.activeSelf);
        printed += Printed(() => Engine.Run(3f));
        Assert.True(player.missionFailedScreen.activeSelf);
        Assert.False(LevelManagerScript.instance.gameplayGUI.activeSelf);
        // The failed screen also removes the weapon sound handler and mutes the stats source, but
        // not the gameplay music source.
        Assert.True(Find<MMWeaponSoundHandlerScript>() == null && Find<GamePlayStatsManager>().source.mute);
        // Several frames run with health 0, yet the ad and the failed music each appear once.
        Assert.Single(printed.Split('\n'), l => l.Contains("ad: interstitial 4"));
        Assert.Single(printed.Split('\n'), l => l.Contains("plays mission failed music"));
        Assert.False(GamePlaySoundHandler.Instance.source.mute);
    }

    [Fact]
    public void MissionCompletePaysCountsUpAndAdvancesProgress()
    {
        // Environment 1, level 2, with progress 2 and 300 cash saved.
        Level(1, 2, ("PoolEnvProgress", 2), ("currentCash", 300));
        string printed = Printed(() => { Scenes.missionComplete.SetActive(true); Engine.Run(1f); });
        var complete = Scenes.missionComplete.GetComponent<MissionCompleteHandler>();
        // The reward is 1200: 300 + 1200 = 1500 saved, while the label counts up to 1200 within 1
        // s and the coin sound plays three times.
        Assert.Equal(1500, PlayerPrefs.GetInt("currentCash"));
        Assert.Equal("1200", complete.cashTM.text);
        Assert.Equal(3, printed.Split('\n').Count(l => l.Contains("plays once coin")));
        var music = complete.soundHandler.source;
        Assert.Equal(("mission complete music", true, false), (music.clip.name, music.isPlaying, music.mute));
        Assert.Contains("ad: interstitial 3", printed);
        // Level 2 equals the saved progress 2, so progress moves to 3 and the Next button shows.
        Assert.Equal(3, PlayerPrefs.GetInt("PoolEnvProgress"));
        Assert.True(complete.btnNext.activeSelf);
    }

    [Fact]
    public void ProgressAdvancesOnlyOnTheFurthestLevelBeforeTen()
    {
        // Level 1 is below progress 3 in environment 2, so progress stays. Each environment keeps
        // its own pref key: Pool for 1, Turren for 2, Forest for 3.
        Level(2, 1, ("TurrenEnvProgress", 3));
        Scenes.missionComplete.SetActive(true);
        Assert.Equal(3, PlayerPrefs.GetInt("TurrenEnvProgress"));
        Engine.Clear();
        // Progress at 10 does not go past 10, and the last level shows no Next button.
        Level(3, 10, ("ForestEnvProgress", 10));
        Scenes.missionComplete.SetActive(true);
        Assert.Equal(10, PlayerPrefs.GetInt("ForestEnvProgress"));
        Assert.False(Scenes.missionComplete.GetComponent<MissionCompleteHandler>().btnNext.activeSelf);
    }

    [Fact]
    public void NavigationPointsAtTheTargetAndAdvancesOnPass()
    {
        Level();
        var navigation = NavigationManager.instance;
        var player = GameObject.FindGameObjectWithTag("Player");
        Engine.Step();
        // At the start, the arrow points at 180 degrees and the first target is 102 m away.
        Assert.Equal((180f, "102 m"), (navigation.arrow.localEulerAngles.z, navigation.disText.text));
        // A trigger from a collider other than the player's does not count as a pass.
        navigation.targets[0].gameObject.SendMessage("OnTriggerEnter", Find<CapsuleCollider>());
        Assert.Equal(0, navigation.passTargerts);
        player.transform.position = navigation.targets[0].position;
        navigation.targets[0].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        Assert.Equal((1, 225f), (navigation.passTargerts, navigation.arrow.localEulerAngles.z));
        // A passed target is destroyed, so the Unity-style null check holds.
        Assert.True(navigation.targets[0] == null);
        // Two triggers in one frame raise the count only from 1 to 2.
        navigation.targets[1].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        navigation.targets[2].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        Assert.Equal(2, navigation.passTargerts);
    }

    [Fact]
    public void EnemyWaveWakesWhenThePlayerEnters()
    {
        Level();
        var wave = Find<LevelEnemySpawningDetector>();
        wave.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>());
        // The player's entry wakes the enemy group and removes the detector.
        Assert.True(wave.enemies.activeSelf);
        Assert.Null(Find<LevelEnemySpawningDetector>());
    }

    [Fact]
    public void BossDiesOnceDissolvesAndResets()
    {
        Level();
        var boss = Find<RoboticBossWrapper>();
        boss.enemyController.GetComponent<HealthScript>().health = 0;
        string printed = Printed(() => Engine.Run(0.5f));
        // Half a second with health 0 sends the Die trigger only once and disables the boss
        // collider.
        Assert.Single(printed.Split('\n'), l => l.Contains("animator: Die"));
        Assert.False(boss.capsuleCol.enabled);
        boss.gameObject.SendMessage("StartDissolving");
        Engine.Run(11f);
        // Dissolving for 11 s brings _Progress to 0 or below, and disabling the boss resets it to
        // 1.
        Assert.True(boss.m_.GetFloat("_Progress") <= 0);
        boss.gameObject.SetActive(false);
        Assert.Equal(1f, boss.m_.GetFloat("_Progress"));
    }

    [Fact]
    public void FloatingTextShowsAndGoesWhenItsClipEnds()
    {
        var go = new GameObject("DamageText");
        // The object stays inactive until the animator field is assigned, so FloatingText is
        // enabled with it in place.
        go.SetActive(false);
        var animator = go.AddComponent<Animator>();
        animator.playing = new AnimationClip("float up", 1);
        var label = go.AddComponent<TextMeshProUGUI>();
        var text = go.AddComponent<FloatingText>();
        text.animator = animator;
        go.SetActive(true);
        text.SetText("25");
        Assert.Equal("25", label.text);
        // The clip lasts 1 s, so the object still exists at 0.9 s and is destroyed by 1.1 s.
        Engine.Run(0.9f);
        Assert.False(go == null);
        Engine.Run(0.2f);
        Assert.True(go == null);
    }

    [Fact]
    public void CrossHairShowsTheWeaponsIdleTexture()
    {
        Level();
        var crossHairs = Find<CrossHairHandler>();
        // The same material is checked before and after, so switching changes its texture in
        // place.
        var material = crossHairs.crossHair.GetComponent<MeshRenderer>().material;
        Assert.Equal("pistol idle", material.mainTexture.name);
        // Index 1 selects the rifle's idle crosshair.
        crossHairs.SetWeaponOffCrossHair(1);
        Assert.Equal("rifle idle", material.mainTexture.name);
    }

    [Fact]
    public void GrenadeLauncherReloadPlaysItsClipsInOrder()
    {
        Level();
        var weapon = GameObject.FindGameObjectWithTag("WeaponSource");
        string printed = Printed(() =>
        {
            foreach (string step in new[] { "Open", "BulletsOut", "BulletsIn", "Close", "Ready" }) weapon.SendMessage(step);
        });
        // The printed clip names must come in the order the reload steps were sent.
        Assert.Equal(new[] { "open", "bullets out", "bullets in", "close", "ready" },
            printed.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Replace("WeaponSource plays once ", "").Trim()));
    }

    [Fact]
    public void TimedRemovalDisablesOrDestroysAfterEachEnable()
    {
        var pooled = new GameObject("Pooled");
        pooled.SetActive(false);
        var disabler = pooled.AddComponent<ObjectDisabler>();
        (disabler.isDiable, disabler.disableTime) = (true, 1);
        var headShot = new GameObject("HeadShot").AddComponent<HeadShotDisabler>();
        var effect = new GameObject("Effect").AddComponent<ObjectDisabler>();
        pooled.SetActive(true);
        // The pooled object is disabled at 1 s; the effect still exists at 1.1 s but is destroyed
        // by 2.2 s.
        Engine.Run(1.1f);
        Assert.False(pooled.activeSelf);
        Assert.False(effect.gameObject == null);
        // Enabling the object again restarts its 1 s timer: it is still active at 0.9 s and off at
        // 1.1 s.
        pooled.SetActive(true);
        Engine.Run(0.9f);
        Assert.True(pooled.activeSelf);
        Engine.Run(0.2f);
        Assert.False(pooled.activeSelf);
        Assert.True(effect.gameObject == null);
        // The head shot object is disabled at once, with no delay.
        headShot.HeadShotDisabler_();
        Assert.False(headShot.gameObject.activeSelf);
    }

    [Fact]
    public void CashCountsUpByTheAmount()
    {
        Level();
        var stats = GamePlayStatsManager.Instance;
        // AddCash is started as a coroutine; by 1 s the label reads the full 25, after three coin
        // sounds.
        string printed = Printed(() => { stats.StartCoroutine(stats.AddCash(25)); Engine.Run(1f); });
        Assert.Equal("25", stats.cashText.text);
        Assert.Equal(3, printed.Split('\n').Count(l => l.Contains("Stats plays once coin")));
    }
}
