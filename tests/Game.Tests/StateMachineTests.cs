/*
 * StateMachine transitions are read through the machine's log: with DoesLog set, every change is
 * reported to the Log event as "From -> To", and the tests compare those lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The StateMachine's rules as the enemies and the player drive it.
/// </summary>
public class StateMachineTests
{
    private static List<string> Log(IStateMachineUser user)
    {
        var lines = new List<string>();
        user.GetStateMachine().DoesLog = true;
        user.GetStateMachine().Log += lines.Add;
        return lines;
    }

    [Fact]
    public void TransitionsMoveOnTheirConditionsToOtherStatesOrTheSameAndAForcedMoveRunsAtOnce()
    {
        TestGame.Level(() =>
        {
            Scenes.Place(ItemPrefabs.Crate, 2);
            Scenes.Place(Prefabs.Kid, 5, 0.5f);
            Scenes.Place(EnemyPrefabs.Tissue, -8, 1);
        });
        Kid kid = TestGame.Find<Kid>();
        List<string> log = Log(kid);
        List<string> tissueLog = Log(TestGame.Find<TissueEnemy>());

        Host.Run(1.5f);
        // "Drop -> Drop" shows that a transition may target the state it is leaving.
        Assert.Contains("Drop -> Drop", tissueLog);
        Assert.Equal(new[] { "Walk -> Fall", "Fall -> Crying" }, log);
        Assert.Equal("Kid", kid.GetStateMachine().ToString());

        kid.KillOff();
        // KillOff switches to Knockout at once, without a step, and awards 30 points.
        Assert.Equal("Crying -> Knockout", log[2]);
        Assert.Equal("Knockout", kid.GetStateMachine().CurrentState.Name);
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void TheFirstPassingTransitionWins()
    {
        TestGame.Level(() => Scenes.Place(ItemPrefabs.Rope));
        Player player = TestGame.Find<Player>();
        Host.Run(1);
        // Logging starts only after one second, so only the change caused by the jump is recorded.
        List<string> log = Log(player);

        Host.SetButton("Jump", true);
        Host.Step();

        // With Jump pressed next to the rope, only the climb is logged: the first transition whose
        // condition passes is the one taken.
        Assert.Equal(new[] { "Standing -> Climbing" }, log);
    }
}
