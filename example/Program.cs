/*
 * Drives one scripted play session from start to end in place of Unity's player loop and the
 * player's taps. It registers and builds scenes through Scenes, advances frames with Engine.Run,
 * and calls the same public handlers a button would call. After each step it prints a "> " line of
 * what the screen would show. Everything written during frames is captured by Printed and folded
 * by Run before it is echoed. The calls depend on order: Register before any load, Boot before the
 * menu so the data holder exists, and a frame after each activation so Start has run before fields
 * are read.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part for one session: builds the scenes, runs frames and presses the buttons a
/// player would, printing after each step what the player would see. The engine's own lines are
/// folded, a repeated line once with its count.
/// </summary>
public static class Program
{
    static void Show(string what) => Console.WriteLine("> " + what);

    /// <summary>What the engine and the stand-ins print while the action runs.</summary>
    public static string Printed(Action action)
    {
        // The captured text comes only from Console.Out, so anything the action writes elsewhere
        // is not folded.
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // The finally restores the real console even when the action throws, so later Show lines
        // are never swallowed into the discarded writer.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    static void Run(float seconds)
    {
        // GroupBy keeps the order in which each line first appears and merges repeats even when
        // they are not adjacent, so three identical lines anywhere in the run print once as "line
        // (x3)".
        foreach (var line in Printed(() => Engine.Run(seconds)).Split('\n', StringSplitOptions.RemoveEmptyEntries).GroupBy(l => l.TrimEnd()))
            Console.WriteLine(line.Count() > 1 ? $"  {line.Key} (x{line.Count()})" : "  " + line.Key);
    }

    static void ShowMenu()
    {
        // Menu fields are read straight from the live instance, so this only gives sensible output
        // after the menu scene has been built and had a frame to start.
        var menu = MainMenuManager.Instance;
        Show($"menu: Pool {menu.P_ProgressionCounter.text}, Turret {menu.T_ProgressionCounter.text}, Forest {menu.F_ProgressionCounter.text}, cash {menu.currentTextTM.text}");
    }

    static void OpenLevelList(int envID)
    {
        var menu = MainMenuManager.Instance;
        // Panels are toggled the way the buttons would, so activating the level panel is what
        // wakes LevelSelectionScript before its buttons are read.
        menu.mmPanel.SetActive(false);
        menu.envSelectionPanel.SetActive(true);
        menu.OnEnvSelection(envID);
        menu.envSelectionPanel.SetActive(false);
        menu.levelSelectionPanel.SetActive(true);
        // A level counts as open when its first child is inactive; Scenes gives each level button
        // a single child, the lock, created active.
        var open = LevelSelectionScript.Instance.levelButtons.Where(b => !b.transform.GetChild(0).gameObject.activeSelf).Select(b => b.name);
        Show("open levels: " + string.Join(", ", open));
    }

    static void StartLevel(int levelID)
    {
        MainMenuManager.Instance.GetClickLevelID(levelID);
        for (int frame = 0; frame < 3; frame++)
        {
            Run(0.1f);
            // Object's == treats a destroyed object as null, so the bar stops printing once a
            // scene load has torn the menu down.
            if (MainMenuManager.Instance != null) Show($"loading bar {MainMenuManager.Instance.progressionBar.fillAmount:0.00}");
        }
        // Two more frames let the loaded level's scripts run Start before their fields are read
        // below.
        Run(0.2f);
        Show($"level {UserStatsHolder.Instance.selectedLevelID} of environment {UserStatsHolder.Instance.selectedEnvID}, weapon in hand {ToGetActiveWeaponStatus.instance.activeWeaponName}, fire button {(LevelManagerScript.instance.btnFire.activeSelf ? "shown" : "hidden")}");
    }

    public static void Main()
    {
        // Must come first, because Engine.Step looks up the builder by scene name when a load
        // completes and fails on an unknown name.
        Scenes.Register();
        Show("first launch");
        Scenes.Boot();
        // One frame after each build lets Start run on the new behaviours.
        Run(0.1f);
        Scenes.MainMenu();
        Run(0.1f);
        ShowMenu();

        var menu = MainMenuManager.Instance;
        menu.BtnOnSoundClick();
        Show($"sound {menu.btnSound.overrideSprite.name}, menu music muted {MMSoundHandler.Instance.source.mute}");
        // The second click turns sound back on, so the rest of the run is not muted.
        menu.BtnOnSoundClick();
        menu.BtnOnAutoFireClick();
        menu.SensivityController(2);
        Show($"settings: sound {menu.btnSound.overrideSprite.name}, auto fire {menu.btnAutoFire.overrideSprite.name}, sensitivity {PlayerPrefs.GetInt("sensivity")}");

        menu.mmPanel.SetActive(false);
        menu.inventorySelectionPanel.SetActive(true);
        // The frame lets InventoryManager, woken by the activation, run its Start before slots are
        // used.
        Run(0.1f);
        var inventory = menu.inventorySelectionPanel.GetComponent<InventoryManager>();
        inventory.SelectedWeaponSlot(1);
        // Index 4 of Scenes.weapons is "5AK47".
        inventory.BtnEquipWeapon(Scenes.weaponButtons[4]);
        Show($"slots: {inventory.eqiupWeaponOneText.text}, {inventory.eqiupWeaponTwoText.text}");
        menu.BtnOnBack();
        Show("main panel " + (menu.mmPanel.activeSelf ? "shown" : "hidden"));

        OpenLevelList(1);
        StartLevel(1);

        var inventoryItems = Object.FindObjectOfType<vp_PlayerInventory>();
        Show("weapons given: " + string.Join(", ", inventoryItems.items.Select(i => i.name)));
        // The fire-mode toggle is pressed on the in-level handler, after the menu setting was
        // already applied at the level's Awake.
        Object.FindObjectOfType<BtnAutoFireHander>().BtnOnGAutoFireClick();
        Show($"fire mode {PlayerPrefs.GetInt("isAutoFire")}, fire button {(LevelManagerScript.instance.btnFire.activeSelf ? "shown" : "hidden")}");
        Object.FindObjectOfType<SwtichingWeaponsScript>().NWeapon();
        Run(0.1f);
        Show("next weapon: " + ToGetActiveWeaponStatus.instance.activeWeaponName);

        var grenades = GranadeController.instance;
        grenades.ThrowGrande();
        Show($"grenades {grenades.grenadeQuantity.text}, button enabled {grenades.btnGrenade.GetComponent<UnityEngine.UI.Button>().enabled}");
        // Eleven seconds are 110 frames of 0.1 s, long enough for scheduled grenade steps to come
        // due.
        Run(11f);
        Show($"grenade refilled {grenades.progressBar.fillAmount:0.00}, button enabled {grenades.btnGrenade.GetComponent<UnityEngine.UI.Button>().enabled}, fire button {(grenades.btnFire.activeSelf ? "shown" : "hidden")}");

        var navigation = NavigationManager.instance;
        var player = GameObject.FindGameObjectWithTag("Player");
        // Before each target one frame runs so the arrow and distance show the approach; the
        // player is then moved onto the target and the trigger message is sent as a collider
        // entering would.
        foreach (Transform target in navigation.targets.ToArray())
        {
            Run(0.1f);
            Show($"arrow {navigation.arrow.localEulerAngles.z:0} degrees, {navigation.disText.text} to go");
            player.transform.position = target.position;
            // SendMessage reaches private methods, so OnTriggerEnter is called even though nothing
            // here simulates physics.
            target.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        }
        Run(0.1f);
        Show($"at the last target: arrow {navigation.arrow.localEulerAngles.z:0} degrees, {navigation.disText.text} to go");

        var wave = Object.FindObjectOfType<LevelEnemySpawningDetector>();
        GameObject enemies = wave.enemies;
        wave.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Show("enemy group " + (enemies.activeSelf ? "awake" : "asleep"));

        var boss = Object.FindObjectOfType<RoboticBossWrapper>();
        // Zero health is set on the child controller's HealthScript, and a frame passes before the
        // dissolve message so Update can see it.
        boss.enemyController.GetComponent<TacticalAI.HealthScript>().health = 0;
        Run(0.1f);
        boss.gameObject.SendMessage("StartDissolving");
        Run(11f);
        // The stub Material returns 0 for a property never set, so 0.00 here can mean the dissolve
        // never wrote _Progress.
        Show($"boss dissolved: _Progress {boss.m_.GetFloat("_Progress"):0.00}, collider on {boss.capsuleCol.enabled}");

        // Activating the stored object wakes MissionCompleteHandler; the second of frames lets its
        // Start and timers run.
        Scenes.missionComplete.SetActive(true);
        Run(1f);
        Show($"mission complete: reward {Scenes.missionComplete.GetComponent<MissionCompleteHandler>().cashTM.text}, saved cash {PlayerPrefs.GetInt("currentCash")}");

        SceneManager.LoadSceneAsync("MainMenu");
        // Five frames: progress goes 0.3, 0.6 and 0.9 on the first three, the fourth kills every
        // root object not kept and builds MainMenu, and the fifth runs Start on the new menu.
        Run(0.5f);
        ShowMenu();
        OpenLevelList(1);
        StartLevel(2);
        // Health is written directly on the damage handler, and two seconds of frames give the
        // game time to show its failure screen.
        Object.FindObjectOfType<vp_FPPlayerDamageHandler>().CurrentHealth = 0;
        Run(2f);
        Show("mission failed screen " + (PlayerManager.Instance.missionFailedScreen.activeSelf ? "shown" : "hidden"));
    }
}
