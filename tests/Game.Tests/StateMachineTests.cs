using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The StateMachine's rules as the enemies and the player drive it.
/// </summary>
public class StateMachineTests
{
    /// <summary>
    /// A level scene "Test" built by build, with the level game mode, loaded and started.
    /// </summary>
    private static void Level(System.Action build)
    {
        TestGame.Boot(() =>
        {
            var info = ScriptableObject.CreateInstance<SceneInfo>();
            info.SceneName = "Test";
            info.GameMode = Prefabs.LevelMode;
            Host.Asset("Core/SceneInfos/Test", info);
            Host.Scene("Assets/Scenes/Test.unity", build);
        });
        TestGame.Load("Test");
    }

    private static List<string> Log(IStateMachineUser user)
    {
        var lines = new List<string>();
        user.GetStateMachine().DoesLog = true;
        user.GetStateMachine().Log += lines.Add;
        return lines;
    }

    [Fact]
    public void TransitionsMoveOnTheirConditionsAndAForcedMoveRunsAtOnce()
    {
        Level(() =>
        {
            Scenes.Place(Prefabs.Floor, 20);
            GameObject wall = Host.Prefab("Wall");
            wall.layer = Prefabs.GroundLayer;
            Prefabs.Box(wall, new Vector2(1, 4), new Vector2(0, 0));
            Scenes.Place(wall, 2, 2);
            Scenes.Place(Prefabs.Kid, 5, 0.5f);
        });
        Kid kid = TestGame.Find<Kid>();
        List<string> log = Log(kid);

        Host.Run(1.5f);
        Assert.Equal(new[] { "Walk -> Fall", "Fall -> Crying" }, log);
        Assert.Equal("Kid", kid.GetStateMachine().ToString());

        kid.KillOff();
        Assert.Equal("Crying -> Knockout", log[2]);
        Assert.Equal("Knockout", kid.GetStateMachine().CurrentState.Name);
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void TheFirstPassingTransitionWins()
    {
        Level(() =>
        {
            Scenes.Place(Prefabs.Floor, 20);
            GameObject rope = Host.Prefab("Rope", null, typeof(Climbable));
            Prefabs.Box(rope, new Vector2(0.5f, 6), new Vector2(0, 3), true);
            Scenes.Place(rope);
        });
        Player player = TestGame.Find<Player>();
        Host.Run(1);
        List<string> log = Log(player);

        Host.SetButton("Jump", true);
        Host.Step();

        Assert.Equal(new[] { "Standing -> Climbing" }, log);
    }
}
