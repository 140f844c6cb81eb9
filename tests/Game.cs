using System;
using System.IO;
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

    protected static MainMenuManager Menu()
    {
        Boot();
        Scenes.MainMenu();
        Engine.Step();
        return MainMenuManager.Instance;
    }

    protected static void Level(int envID = 1, int levelID = 1)
    {
        Boot();
        UserStatsHolder.Instance.selectedEnvID = envID;
        UserStatsHolder.Instance.selectedLevelID = levelID;
        Scenes.Gameplay();
        Engine.Step();
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>What the engine and the stand-ins print while the action runs.</summary>
    protected static string Printed(Action action)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
