/*
 * Boots the game and loads Level1, or a registered Test level, sometimes at a checkpoint index. It
 * checks the player's and camera's spawn, the scene LevelGameMode loads on death or timeout, and
 * the cheat methods. TestGame.Scene names the current scene. Host.Run(0.6f) after a death or
 * reload gives the scene change time to happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J15: the level start through LevelGameMode, its scene loads on death and timeout, and its cheats.
/// </summary>
public class LevelTests
{
    [Fact]
    public void LevelStartsAtTheCheckpointWithCameraAndOpeningCurtain()
    {
        TestGame.Boot();
        TestGame.Load("Level1", 1);

        // Loading at checkpoint 1 places the player, and the camera with it, at x 14 to one
        // decimal.
        Assert.Equal(14, TestGame.Find<Player>().transform.position.x, 1);
        Assert.Equal(14, TestGame.Find<CameraBehaviour>().transform.position.x, 1);
        var flags = Object.FindObjectsOfType<Checkpoint>().OrderBy(c => c.transform.position.x)
            .Select(c => ((SpriteRenderer)TestGame.Field(c, "foregroundRenderer")).sprite.name);
        // Sorted by x, the first checkpoint's flag is down and the second's is up.
        Assert.Equal(new[] { "FlagDown", "FlagUp" }, flags);
        Assert.Same(TestGame.Field(TestGame.Find<LevelGameMode>(), "levelInfo"), TestGame.Field(TestGame.Find<Kid>(), "levelInfo"));
        var curtain = (Material)TestGame.Field(TestGame.Find<SceneTransitionEffects>(), "closureMaterial");
        // Just after loading, the curtain's _Percent is between 0.5 and 1, and it opens fully to 0
        // within 0.6 s.
        Assert.InRange(curtain.GetFloat("_Percent"), 0.5f, 1);
        Host.Run(0.6f);
        Assert.Equal(0, curtain.GetFloat("_Percent"));
    }

    [Theory]
    [InlineData(3, "Level1")]
    [InlineData(1, "GameOver")]
    public void DeathReloadsAtTheCheckpointUntilTheLastLife(int lives, string scene)
    {
        // startingLives is set on the Services prefab's GameInfo before boot, so play starts with
        // that many lives.
        TestGame.Boot(() => Host.SetField(Prefabs.Services.GetComponent<GameInfo>(), "startingLives", lives));
        TestGame.Load("Level1", 1);

        TestGame.Find<Player>().KillOff();
        Host.Run(0.6f);

        Assert.Equal(scene, TestGame.Scene);
        Assert.Equal(lives - 1, TestGame.Find<GameInfo>().GetLives());
        // GameOver has no player, so the null-conditional falls back to 0, which matches the
        // expected x of 0.
        Assert.Equal(scene == "Level1" ? 14 : 0, TestGame.Find<Player>()?.transform.position.x ?? 0, 1);
    }

    [Fact]
    public void TimerRunningOutLoadsGameOverUnlessTimeIsUnlimited()
    {
        TestGame.Boot();
        TestGame.Load("Level1");
        GameInfo info = TestGame.Find<GameInfo>();

        info.StartTimer(0.2f);
        // Unlimited time overrides the 0.2 s timer, leaving more than 1000 s.
        TestGame.Find<LevelGameMode>().SetUnlimitedTime();
        Host.Run(0.5f);
        Assert.Equal("Level1", TestGame.Scene);
        Assert.True(info.GetTimeLeft() > 1000);

        // A new 0.2 s timer then runs out and loads GameOver within 1 s.
        info.StartTimer(0.2f);
        Host.Run(1);
        Assert.Equal("GameOver", TestGame.Scene);
    }

    [Fact]
    public void CheckpointsCountLeftToRightAndCheatsStepThroughThem()
    {
        TestGame.Boot(() => TestLevel.Register(() =>
        {
            // Placed at 6 and then at 3, the checkpoints are still numbered by x, so index 1 is
            // the one at 3 and index 2 the one at 6.
            Scenes.Place(Prefabs.Checkpoint, 6);
            Scenes.Place(Prefabs.Checkpoint, 3);
        }));
        TestGame.Load("Test", 1);
        Assert.Equal(3, TestGame.Find<Player>().transform.position.x, 1);

        TestGame.Find<LevelGameMode>().LoadNextCheckpoint();
        Host.Step();
        Assert.Equal(6, TestGame.Find<Player>().transform.position.x, 1);

        TestGame.Find<LevelGameMode>().LoadNextCheckpoint();
        Host.Step();
        // Moving past the last checkpoint logs a warning for index 3 and puts the player at x 0.
        Assert.Contains("Warning: No checkpoint found for index 3", Host.Log);
        Assert.Equal(0, TestGame.Find<Player>().transform.position.x, 1);

        // Going back from there returns the player to the checkpoint at 6.
        TestGame.Find<LevelGameMode>().LoadPreviousCheckpoint();
        Host.Step();
        Assert.Equal(6, TestGame.Find<Player>().transform.position.x, 1);
    }

    [Fact]
    public void TimeScaleReloadAndGameOverCheatsDoWhatTheySay()
    {
        TestGame.Boot();
        TestGame.Load("Level1", 1);
        LevelGameMode mode = TestGame.Find<LevelGameMode>();

        mode.DoubleTimeScale();
        mode.DoubleTimeScale();
        mode.HalfTimeScale();
        // Starting from 1, two doublings and one halving give 2.
        Assert.Equal(2, Time.timeScale);
        mode.ResetTimeScale();
        Assert.Equal(1, Time.timeScale);

        TestGame.Find<Player>().SetPosition(new Vector3(30, 0, 0));
        mode.ReloadScene();
        Host.Run(0.6f);
        Assert.Equal(14, TestGame.Find<Player>().transform.position.x, 1);

        TestGame.Find<LevelGameMode>().LoadGameOverScene();
        Host.Run(0.6f);
        Assert.Equal("GameOver", TestGame.Scene);
    }
}
