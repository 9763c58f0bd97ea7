using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the example does: a fresh host, example/'s prefabs and build scenes, the boot.
/// </summary>
public static class TestGame
{
    public static GameInstance Instance => (GameInstance)Static("instance").GetValue(null);

    /// <summary>
    /// A fresh host with example/'s assets and scenes (and any the test adds), booted into the menu;
    /// the leaderboard at leaderboardUrl when given.
    /// </summary>
    public static void Boot(Action addScenes = null, string leaderboardUrl = null)
    {
        Fresh();
        if (leaderboardUrl == null)
        {
            Prefabs.Create();
        }
        else
        {
            Prefabs.Create(leaderboardUrl);
        }
        Scenes.Register();
        addScenes?.Invoke();
        Host.Boot(typeof(GameInstance).Assembly);
        Host.Step();
    }

    /// <summary>
    /// A new start of the program: nothing registered, and no earlier shutdown.
    /// </summary>
    public static void Fresh()
    {
        Host.Reset();
        Static("shutdown").SetValue(null, false);
    }

    /// <summary>
    /// Loads a build scene through the game instance and steps until its objects have started.
    /// </summary>
    public static void Load(string scene, int checkpoint = 0)
    {
        Instance.LoadScene(scene, checkpoint);
        Host.Step();
        Host.Step();
    }

    /// <summary>
    /// Boots into example's small test level ("Test", see TestLevel) with place's objects and the player in form.
    /// </summary>
    public static void Level(Action place, PlayerState form = PlayerState.Normal)
    {
        Boot(() => TestLevel.Register(place));
        Find<GameInfo>().SetPlayerState(form);
        Load("Test");
    }

    /// <summary>
    /// Steps frames until done holds or seconds of game time have passed; tells whether it holds.
    /// </summary>
    public static bool Until(Func<bool> done, float seconds = 3)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            Host.Step();
        }
        return done();
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// Reads a private field, for state the game keeps to itself.
    /// </summary>
    public static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return f.GetValue(target);
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + name);
    }

    private static FieldInfo Static(string name)
    {
        return typeof(GameInstance).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
    }
}
