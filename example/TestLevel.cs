using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A small level scene "Test" for the tests: a floor from x -50 to 10, a start checkpoint at 0 and
/// whatever the test places, played with LevelGameMode; the enemy and item prefabs registered too.
/// </summary>
public static class TestLevel
{
    /// <summary>
    /// Registers the scene and the extra prefabs; call before the boot (TestGame.Boot's addScenes).
    /// </summary>
    public static void Register(Action place)
    {
        EnemyPrefabs.Create();
        ItemPrefabs.Create();
        var info = ScriptableObject.CreateInstance<SceneInfo>();
        info.SceneName = "Test";
        info.GameMode = Prefabs.LevelMode;
        Host.Asset("Core/SceneInfos/Test", info);
        Host.Scene("Assets/Scenes/Test.unity", () =>
        {
            Scenes.Place(Prefabs.Floor, -20);
            Scenes.Place(Prefabs.Checkpoint);
            place?.Invoke();
        });
    }

    /// <summary>
    /// Adds an entry to the utility factory of the services prefab.
    /// </summary>
    public static void Define(SpawnableObjects type, GameObject prefab)
    {
        var factory = Prefabs.Services.GetComponent<UtilityFactory>();
        FieldInfo field = typeof(UtilityFactory).GetField("definitions", BindingFlags.NonPublic | BindingFlags.Instance);
        var definitions = (UtilityFactory.DefinitionPair[])field.GetValue(factory);
        Host.SetField(factory, "definitions", definitions.Append(new UtilityFactory.DefinitionPair { Type = type, Prefab = prefab }).ToArray());
    }
}
