/*
 * Boots the real game into Level1 and drives the debug tools through the host's key, click and
 * shown-text hooks. Pressing C toggles the cheat window, whose buttons run cheats found on scene
 * objects or load scenes. A state machine debugger added to the player prefab shows recent
 * transitions. With allowDebug cleared, both must be gone without showing anything or logging an
 * exception.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// J13 and J14: the cheats window and the state machine debugger, shown only when debugging is allowed.
/// </summary>
public class DebugToolTests
{
    [Fact]
    public void CheatWindowTogglesListsAndInvokesCheatsAndLoadsScenes()
    {
        TestGame.Boot();
        TestGame.Load("Level1");
        // Nothing is shown until C is pressed.
        Assert.DoesNotContain("Find/Update Cheats", Host.Shown);

        PressC();
        Assert.Contains("Load: GameOver", Host.Shown);
        // Object cheats are listed only after Find/Update Cheats has been clicked.
        Assert.DoesNotContain("Player(Clone): KillOff", Host.Shown);
        Click("Find/Update Cheats");
        Assert.Contains("Player(Clone): KillOff", Host.Shown);
        Click("LevelGameMode(Clone): DoubleTimeScale");
        Assert.Equal(2, Time.timeScale);
        Click("Load: GameOver");
        // One step lets the requested load take effect.
        Host.Step();

        Assert.Equal("GameOver", TestGame.Scene);
        // The found cheats belonged to Level1 objects, so after the load they are no longer
        // listed.
        Assert.DoesNotContain("Player(Clone): KillOff", Host.Shown);
        PressC();
        Assert.DoesNotContain("Find/Update Cheats", Host.Shown);
    }

    [Fact]
    public void DebuggerShowsTheLastStateChangesOfItsMachine()
    {
        // Added to the prefab before boot, so the spawned player carries the debugger.
        TestGame.Boot(() => Prefabs.Player.AddComponent<StateMachineDebugger>());
        TestGame.Load("Level1");
        Host.Run(0.5f);

        for (int i = 0; i < 3; i++)
        {
            // Each pass sets the Jump axis to -1 for one step and then to 0, which the expected
            // log reads as crouching and standing again.
            Host.SetAxis("Jump", -1);
            Host.Step();
            Host.SetAxis("Jump", 0);
            Host.Step();
        }

        string[] lines = Assert.Single(Host.Shown, s => s.StartsWith("StateMachine Log for Player")).Split(Environment.NewLine);
        // The shown text is split into 8 lines; entries 2, 3 and 6 must hold these transitions.
        Assert.Equal(8, lines.Length);
        Assert.Equal(("Crouching -> Standing", "Standing -> Crouching", "Crouching -> Standing"), (lines[2], lines[3], lines[6]));
    }

    [Fact]
    public void WithoutAllowDebugCheatWindowAndDebuggerRemoveThemselves()
    {
        TestGame.Boot(() =>
        {
            // Cleared on the services prefab before boot, so the game starts with debugging off.
            Host.SetField(Prefabs.Services.GetComponent<GameInfo>(), "allowDebug", false);
            Prefabs.Player.AddComponent<StateMachineDebugger>();
        });
        TestGame.Load("Level1");
        PressC();

        Assert.Null(TestGame.Find<CheatsGUI>());
        Assert.Null(TestGame.Find<StateMachineDebugger>());
        Assert.Empty(Host.Shown);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception: "));
    }

    /// <summary>
    /// The key is down for exactly one step, so it counts as one press.
    /// </summary>
    private static void PressC()
    {
        Host.SetKey(KeyCode.C, true);
        Host.Step();
        Host.SetKey(KeyCode.C, false);
    }

    private static void Click(string button)
    {
        Host.Click(button);
        Host.Step();
    }
}
