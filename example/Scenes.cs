using UnityEngine;

/// <summary>
/// The build scenes in the game's order, each made of the prefabs as the editor would place them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Scene("Assets/Scenes/MainMenu.unity", MainMenu);
        Host.Scene("Assets/Scenes/Intro.unity", Intro);
        Host.Scene("Assets/Scenes/Level1.unity", Level1);
        Host.Scene("Assets/Scenes/Outro.unity", Outro);
        Host.Scene("Assets/Scenes/Leaderboard.unity", Leaderboard);
        Host.Scene("Assets/Scenes/GameOver.unity", GameOver);
    }

    public static GameObject Place(GameObject prefab, float x = 0, float y = 0)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// The menu, and two demo players running over a floor behind it.
    /// </summary>
    public static void MainMenu()
    {
        Place(Prefabs.Menu);
        Place(Prefabs.Floor);
        Place(WorldPrefabs.DemoPlayer, -6);
        Place(WorldPrefabs.DemoPlayer, 2);
    }

    public static void Intro()
    {
        Place(Prefabs.Intro);
    }

    /// <summary>
    /// A floor, a start checkpoint, a kid walking toward the player, a face mask, a second
    /// checkpoint, the level UI and the pause menu; the boss arena at the level's end.
    /// </summary>
    public static void Level1()
    {
        Place(Prefabs.Floor, 20);
        Place(Prefabs.Checkpoint, 0);
        Place(Prefabs.Kid, 7, 0.5f);
        Place(Prefabs.Facemask, 10, 0.2f);
        Place(Prefabs.Checkpoint, 14);
        Place(Prefabs.LevelUI);
        Place(Prefabs.PauseMenu);
        Place(BossPrefabs.Arena, BossPrefabs.ArenaX);
    }

    public static void Outro()
    {
        Place(Prefabs.Outro);
    }

    public static void Leaderboard()
    {
        Place(LeaderboardPrefabs.Leaderboard);
    }

    public static void GameOver()
    {
        Place(Prefabs.GameOver);
    }
}
