using System;
using UnityEngine;

/// <summary>
/// A small level scene "Test" for the tests: a floor from x -50 to 10, a start checkpoint at 0 and
/// whatever the test places, played with LevelGameMode.
/// </summary>
public static class TestLevel
{
    /// <summary>
    /// Registers the scene; call before the boot (TestGame.Boot's addScenes).
    /// </summary>
    public static void Register(Action place)
    {
        Scene(() =>
        {
            Scenes.Place(Prefabs.Floor, -20);
            Scenes.Place(Prefabs.Checkpoint);
            place?.Invoke();
        });
    }

    /// <summary>
    /// Registers the "Test" level scene with build's objects alone.
    /// </summary>
    public static void Scene(Action build)
    {
        var info = ScriptableObject.CreateInstance<SceneInfo>();
        info.SceneName = "Test";
        info.GameMode = Prefabs.LevelMode;
        Host.Asset("Core/SceneInfos/Test", info);
        Host.Scene("Assets/Scenes/Test.unity", build);
    }
}
