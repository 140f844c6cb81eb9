using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and an empty scene, then loads scenes as the game does:
/// the first object, a frame, then the menu or a level.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Engine.Clear();
        AndroidPermissionsManager.granted.Clear();
        AndroidPermissionsManager.playerDenies = false;
        Scenes.Register();
    }

    protected static void Boot()
    {
        Scenes.Boot();
        Engine.Step();
    }

    static void Save((string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    /// <summary>The menu after the first launch's defaults, with prefs saved over them.</summary>
    protected static MainMenuManager Menu(params (string key, int value)[] prefs)
    {
        Boot();
        Save(prefs);
        Scenes.MainMenu();
        Engine.Step();
        return MainMenuManager.Instance;
    }

    /// <summary>A level after the first launch's defaults and the menu's sound on, with prefs saved over them.</summary>
    protected static void Level(int envID = 1, int levelID = 1, params (string key, int value)[] prefs)
    {
        Boot();
        PlayerPrefs.SetInt("isSound", 1);
        Save(prefs);
        UserStatsHolder.Instance.selectedEnvID = envID;
        UserStatsHolder.Instance.selectedLevelID = levelID;
        Scenes.Gameplay();
        Engine.Step();
    }

    /// <summary>Loads a scene as SceneManager does and runs its first frames.</summary>
    protected static void Load(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        Engine.Run(0.5f);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static string Printed(Action action) => Program.Printed(action);
}
