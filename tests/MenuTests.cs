/*
 * Tests for the main menu, inventory, menu sounds, ads and Android permissions, built on helpers
 * inherited from Game. Each test sets up a scene through Boot, Menu, Level or Load, sometimes
 * seeding PlayerPrefs pairs first. It then calls menu handlers directly and checks saved
 * PlayerPrefs values, UI state and the log that Printed captures. Ads, analytics, sounds, store
 * links and platform calls are checked through those printed lines. PlayerPrefs values survive
 * Engine.Clear, so a later Boot or Load in the same test sees what earlier steps saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Game
{
    [Fact]
    public void FirstRunWritesDefaultsOnce()
    {
        // Boot with nothing saved has to write every first-run default asserted below.
        Boot();
        Assert.Equal("2Pistol", PlayerPrefs.GetString("weaponOne"));
        Assert.Equal("3Shotgun", PlayerPrefs.GetString("weaponTwo"));
        Assert.Equal(1, PlayerPrefs.GetInt("EW"));
        Assert.Equal(1, PlayerPrefs.GetInt("ForestEnvProgress"));
        Assert.Equal(3, PlayerPrefs.GetInt("GrenadeCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("sensivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("v1.0"));
        // If defaults were rewritten on every boot, this 0 would go back to 3 after the second
        // Boot.
        PlayerPrefs.SetInt("GrenadeCounter", 0);
        Engine.Clear();
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("GrenadeCounter"));
    }

    [Fact]
    public void MenuScreenShowsProgressCashAndSettings()
    {
        // Time is frozen before the menu is built, so the final check proves the menu resets
        // timeScale to 1.
        Time.timeScale = 0;
        string printed = Printed(() => Menu(("PoolEnvProgress", 11), ("TurrenEnvProgress", 4), ("currentCash", 750), ("isAutoFire", 1)));
        var menu = MainMenuManager.Instance;
        // A saved 11 is shown as "10/10", so the counter stops at ten levels. Forest was not
        // seeded and shows "1/10" from its first-run default of 1.
        Assert.Equal(new[] { "10/10", "4/10", "1/10" }, new[] { menu.P_ProgressionCounter.text, menu.T_ProgressionCounter.text, menu.F_ProgressionCounter.text });
        Assert.Equal("750", menu.currentTextTM.text);
        Assert.Equal("on", menu.btnAutoFire.overrideSprite.name);
        Assert.Equal("on", menu.btnSound.overrideSprite.name);
        // The first-run sensitivity is 1, so only the button at index 1 is red.
        Assert.Equal(new[] { Color.white, Color.red, Color.white }, menu.btnSensivity.Select(b => b.color));
        // The banner, the remove-ads button and the ad icon all appear because RemoveAds was not
        // seeded.
        Assert.Contains("ad: banner 0", printed);
        Assert.True(menu.btnRemoveAds.activeSelf);
        Assert.True(menu.iconAdObj.activeSelf);
        Assert.Contains("analytics: Start Main Menu", printed);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuSettingsAreSavedAndShown()
    {
        var menu = Menu();
        // With no saved auto-fire value, one click stores 1 and shows the "on" sprite.
        menu.BtnOnAutoFireClick();
        Assert.Equal(1, PlayerPrefs.GetInt("isAutoFire"));
        Assert.Equal("on", menu.btnAutoFire.overrideSprite.name);
        // Sound starts on, so this click turns it off. Both the menu music source and the weapon
        // sound source must then be muted.
        menu.BtnOnSoundClick();
        Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
        Assert.Equal("off", menu.btnSound.overrideSprite.name);
        Assert.True(Find<MMSoundHandler>().source.mute);
        Assert.True(Find<MMWeaponSoundHandlerScript>().GetComponent<AudioSource>().mute);
        // The index passed in is both saved and used to pick which button is red.
        menu.SensivityController(2);
        Assert.Equal(2, PlayerPrefs.GetInt("sensivity"));
        Assert.Equal(new[] { Color.white, Color.white, Color.red }, menu.btnSensivity.Select(b => b.color));
    }

    [Fact]
    public void MenuMusicTurnsOnAtFirstLaunchOnlyAndPlaysClips()
    {
        Menu();
        Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
        // The menu turns sound on only at the first launch, so this saved 0 must survive the
        // reload and leave the music muted.
        PlayerPrefs.SetInt("isSound", 0);
        Load("MainMenu");
        var sound = MMSoundHandler.Instance;
        Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
        Assert.True(sound.source.mute);
        string[] played = { };
        // Each trigger swaps the clip and starts playback even while muted. The collected clip
        // names check that each trigger maps to its own clip.
        foreach (System.Action trigger in new System.Action[] { sound.TriggerMMSound, sound.TriggerLSSound, sound.TriggerGSSound })
        {
            trigger();
            Assert.True(sound.source.isPlaying);
            played = played.Append(sound.source.clip.name).ToArray();
        }
        Assert.Equal(new[] { "menu music", "level select music", "gameplay music" }, played);
        Assert.Contains("MenuSound plays once back click", Printed(() => sound.TriggerClickSoundEffect(1)));
    }

    /// <summary>
    /// Hides the level panel, selects the environment, then shows the panel again so the level list
    /// rebuilds when it becomes active. Every button's first child must be active exactly when that
    /// button is not interactable. The method returns one interactable flag per button.
    /// </summary>
    static bool[] OpenLevels(MainMenuManager menu, int envID)
    {
        menu.levelSelectionPanel.SetActive(false);
        menu.OnEnvSelection(envID);
        menu.levelSelectionPanel.SetActive(true);
        var buttons = LevelSelectionScript.Instance.levelButtons;
        Assert.All(buttons, b => Assert.NotEqual(b.GetComponent<Button>().interactable, b.transform.GetChild(0).gameObject.activeSelf));
        return buttons.Select(b => b.GetComponent<Button>().interactable).ToArray();
    }

    [Fact]
    public void LevelListUnlocksTheSavedProgressOfEachEnvironment()
    {
        var menu = Menu(("PoolEnvProgress", 3), ("TurrenEnvProgress", 1), ("ForestEnvProgress", 10));
        // Open(n) gives ten flags with the first n true; for example, Open(3) is three true then
        // seven false.
        bool[] Open(int n) => Enumerable.Range(0, 10).Select(i => i < n).ToArray();
        Assert.Equal(Open(3), OpenLevels(menu, 1));
        Assert.Equal(Open(1), OpenLevels(menu, 2));
        Assert.Equal(Open(10), OpenLevels(menu, 3));
        // Going back to environment 1 after 3 must give the same list again, so the buttons are
        // rebuilt on each selection.
        Assert.Equal(Open(3), OpenLevels(menu, 1));
    }

    [Fact]
    public void StartingALevelShowsTheLoadingBarAndLoadsTheEnvironmentsScene()
    {
        var menu = Menu();
        string built = null;
        foreach (string scene in new[] { "1_scifi1", "2_scifi2", "3_scifi3" })
            UnityEngine.SceneManagement.SceneManager.builders[scene] = () => { built = scene; Scenes.Gameplay(); };
        var holder = UserStatsHolder.Instance;
        // Environment 2, level 3 must load scene "2_scifi2" and leave (2, 3) in the stats holder.
        menu.OnEnvSelection(2);
        menu.GetClickLevelID(3);
        Assert.True(menu.loadingScreen.activeSelf);
        // After two frames the bar must already be at least 0.3 full; the half second that follows
        // finishes the load.
        Engine.Step();
        Engine.Step();
        Assert.InRange(menu.progressionBar.fillAmount, 0.3f, 1f);
        Engine.Run(0.5f);
        Assert.Equal("2_scifi2", built);
        // A destroyed Unity object compares equal to null only through Unity's overloaded ==, so
        // this uses == rather than Assert.Null.
        Assert.True(MainMenuManager.Instance == null);
        Assert.NotNull(Find<LevelManagerScript>());
        Assert.Same(holder, UserStatsHolder.Instance);
        Assert.Equal((2, 3), (holder.selectedEnvID, holder.selectedLevelID));
        // Booting again makes another holder. Only one may remain, and it must be the first one.
        Scenes.Boot();
        Assert.Single(Object.FindObjectsOfType(typeof(UserStatsHolder)));
        Assert.Same(holder, UserStatsHolder.Instance);
    }

    [Fact]
    public void BackWalksThePanelsAndQuitQuits()
    {
        var menu = Menu();
        // The back button steps from level selection to environment selection to the main menu and
        // then to the exit panel. From the inventory it goes straight back to the main menu.
        menu.mmPanel.SetActive(false);
        menu.levelSelectionPanel.SetActive(true);
        menu.BtnOnBack();
        Assert.True(menu.envSelectionPanel.activeSelf && !menu.levelSelectionPanel.activeSelf);
        menu.BtnOnBack();
        Assert.True(menu.mmPanel.activeSelf && menu.btnSetting.activeSelf && !menu.envSelectionPanel.activeSelf);
        menu.BtnOnBack();
        Assert.True(menu.exitPanel.activeSelf);
        menu.mmPanel.SetActive(false);
        menu.inventorySelectionPanel.SetActive(true);
        menu.BtnOnBack();
        Assert.True(menu.mmPanel.activeSelf && !menu.inventorySelectionPanel.activeSelf);
        // Going back to the main menu also puts the menu background sprite back.
        Assert.Same(menu.bgSprite, menu.BG.overrideSprite);
        Assert.Contains("Application quits", Printed(menu.OnGameQuit));
    }

    [Fact]
    public void StoreLinksOpenTheirPages()
    {
        var menu = Menu();
        // Only the start of each link is checked, so any app or developer id passes.
        Assert.Contains("opens https://play.google.com/store/apps/details?id=", Printed(menu.BtnRateUs));
        Assert.Contains("opens https://play.google.com/store/apps/dev?id=", Printed(menu.BtnMoreGame));
    }

    [Fact]
    public void RemoveAdsPurchaseIsUnpaidSoAdsStay()
    {
        var menu = Menu();
        // The purchase stub reports product 0 as unpaid, so RemoveAds stays 0 and the button stays
        // visible.
        Assert.Contains("product 0 unpaid", Printed(menu.BtnOnRemoveAdsClick));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(menu.btnRemoveAds.activeSelf);
    }

    [Fact]
    public void InterstitialsShowInTheMenuAndInGameplay()
    {
        // The number passed to TriggerAds appears in the log line, both in the menu and in
        // gameplay.
        Assert.Contains("ad: interstitial 2", Printed(() => Menu().TriggerAds(2)));
        Engine.Clear();
        Level();
        Assert.Contains("ad: interstitial 5", Printed(() => LevelManagerScript.instance.TriggerAds(5)));
    }

    [Fact]
    public void RemoveAdsHidesBannerInterstitialsAndItsButton()
    {
        // With RemoveAds saved, no banner is shown and the button is hidden. Output from menu and
        // gameplay interstitial calls is joined so neither may print an interstitial.
        string printed = Printed(() => Menu(("RemoveAds", 1)));
        Assert.DoesNotContain("banner", printed);
        Assert.False(MainMenuManager.Instance.btnRemoveAds.activeSelf);
        printed = Printed(() => MainMenuManager.Instance.TriggerAds(1));
        Engine.Clear();
        Level();
        printed += Printed(() => LevelManagerScript.instance.TriggerAds(3));
        Assert.DoesNotContain("interstitial", printed);
    }

    /// <summary>
    /// Activating the panel and stepping one frame lets InventoryManager set itself up before the
    /// test reads its texts.
    /// </summary>
    static InventoryManager OpenInventory()
    {
        var panel = Menu().inventorySelectionPanel;
        panel.SetActive(true);
        Engine.Step();
        return panel.GetComponent<InventoryManager>();
    }

    [Fact]
    public void WeaponSlotsTakeTheChosenWeapon()
    {
        var inventory = OpenInventory();
        Assert.Equal(("2Pistol", "3Shotgun"), (inventory.eqiupWeaponOneText.text, inventory.eqiupWeaponTwoText.text));
        // Selecting slot 2 colours slot one green and slot two red.
        inventory.SelectedWeaponSlot(2);
        Assert.Equal((Color.green, Color.red), (inventory.weapon1Slot.GetComponent<Image>().color, inventory.weapon2Slot.GetComponent<Image>().color));
        // The button at index 4 equips "5AK47" into the chosen second slot. The choice is saved
        // and copied into UserStatsHolder.
        inventory.BtnEquipWeapon(Scenes.weaponButtons[4]);
        Assert.Equal("5AK47", inventory.eqiupWeaponTwoText.text);
        Assert.Equal(("2Pistol", "5AK47"), (PlayerPrefs.GetString("weaponOne"), PlayerPrefs.GetString("weaponTwo")));
        Assert.Equal("5AK47", UserStatsHolder.Instance.selectedWeaponTwoName);
    }

    [Fact]
    public void InventoryRefusesTheOtherSlotsWeaponAndNeedsAChosenSlot()
    {
        var inventory = OpenInventory();
        // No slot has been chosen yet, so this equip must change nothing.
        inventory.BtnEquipWeapon(Scenes.weaponButtons[4]);
        inventory.SelectedWeaponSlot(1);
        Assert.Equal((Color.red, Color.green), (inventory.weapon1Slot.GetComponent<Image>().color, inventory.weapon2Slot.GetComponent<Image>().color));
        // The prefs still hold both defaults afterwards, so neither equip here changed a slot.
        inventory.BtnEquipWeapon(Scenes.weaponButtons[2]);
        Assert.Equal(("2Pistol", "3Shotgun"), (PlayerPrefs.GetString("weaponOne"), PlayerPrefs.GetString("weaponTwo")));
    }

    [Fact]
    public void MenuEnemyFiresAndTurnsToItsTarget()
    {
        Menu();
        var enemy = Find<MMEnemyHandlerScript>();
        // Firing shows the muzzle. One frame must then turn the enemy toward its target, and once
        // firing stops the rotation must stay the same.
        enemy.IsTriggerFire(true);
        Assert.True(enemy.enemyMuzzle.activeSelf);
        Engine.Step();
        // Rotating the local forward vector (0, 0, 1) gives the world facing; its x part measures
        // how far the enemy has turned.
        float turned = (enemy.transform.rotation * new Vector3(0, 0, 1)).x;
        Assert.True(turned > 0.1f);
        enemy.IsTriggerFire(false);
        Engine.Step();
        Assert.False(enemy.enemyMuzzle.activeSelf);
        Assert.Equal(turned, (enemy.transform.rotation * new Vector3(0, 0, 1)).x);
        Assert.Contains("MenuSound plays once enemy bullet", Printed(enemy.TriggerEnemyBulletSFX));
        Assert.Contains("MenuWeapon plays once menu shot", Printed(Find<MMWeaponSoundHandlerScript>().FireShot));
    }

    [Fact]
    public void CampaignButtonsToggleTheirSprites()
    {
        Menu();
        var campaign = Find<BtnCampaignAnimationController>();
        var upper = campaign.uppperButtonImage.GetComponent<Image>();
        // Each call swaps its image, so two rounds of calls return to images 0 and 2.
        campaign.UpperImages();
        campaign.LowerImages();
        Assert.Equal((campaign.images[1], campaign.images[3]), (upper.sprite, campaign.lowerImage.sprite));
        campaign.UpperImages();
        campaign.LowerImages();
        Assert.Equal((campaign.images[0], campaign.images[2]), (upper.sprite, campaign.lowerImage.sprite));
    }

    [Fact]
    public void IconAndNativeAdsShowAndGoWithTheMenu()
    {
        // The icon and native ads shown with the menu must be removed or hidden when a gameplay
        // scene loads.
        string printed = Printed(() => Menu());
        Assert.Contains("ad: icon 0", printed);
        Assert.Contains("ad: native 0", printed);
        printed = Printed(() => Load("1_scifi1"));
        Assert.Contains("ad: icon removed 0", printed);
        Assert.Contains("ad: native hidden 0", printed);
    }

    [Fact]
    public void WithoutConsoliAdsNoIconOrNativeAd()
    {
        // With RemoveAds saved before the scene is built, no ad line of any kind may be printed.
        // Engine.Clear inside Printed also captures teardown output.
        PlayerPrefs.SetInt("RemoveAds", 1);
        string printed = Printed(() => { Scenes.MainMenu(); Engine.Step(); Engine.Clear(); });
        Assert.DoesNotContain("ad:", printed);
    }

    [Fact]
    public void StoragePermissionsAreAskedOnAndroidOnly()
    {
        Assert.DoesNotContain("asks", Printed(() => Menu()));
        // Permissions are asked only on Android, and a granted request is not repeated on the next
        // load.
        Application.platform = RuntimePlatform.Android;
        string printed = Printed(() => Load("MainMenu"));
        Assert.Contains("asks for android.permission.WRITE_EXTERNAL_STORAGE", printed);
        Assert.Contains("asks for android.permission.READ_EXTERNAL_STORAGE", printed);
        Assert.DoesNotContain("asks", Printed(() => Load("MainMenu")));
    }

    [Fact]
    public void DeniedPermissionsAreAskedAgainOnTheNextStart()
    {
        Application.platform = RuntimePlatform.Android;
        // After the player denies the request, the next start must ask again.
        AndroidPermissionsManager.playerDenies = true;
        Assert.Contains("permissions denied", Printed(() => Menu()));
        Assert.Contains("asks for android.permission.WRITE_EXTERNAL_STORAGE", Printed(() => Load("MainMenu")));
    }
}
