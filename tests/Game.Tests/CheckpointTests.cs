/*
 * Builds a test level with a floor, checkpoints at x 0 and x 4 and the level UI, starts a 100 s
 * timer, and walks the player right. Reaching the checkpoint at x 4 (index 1) must log it, record
 * its index on LevelGameMode, raise its flag, play its spray, and show a popup that adds 10 s; a
 * reload must start there. Walking back and forth must trigger it only once.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// J22: checkpoints the player reaches, and the time they add through the level UI.
/// </summary>
public class CheckpointTests
{
    private static GameInfo Level()
    {
        TestGame.Boot(() => TestLevel.Scene(() =>
        {
            Scenes.Place(Prefabs.Floor, 20);
            Scenes.Place(Prefabs.Checkpoint, 0);
            Scenes.Place(Prefabs.Checkpoint, 4);
            Scenes.Place(Prefabs.LevelUI);
        }));
        GameInfo info = TestGame.Find<GameInfo>();
        // The timer is started before the scene loads.
        info.StartTimer(100);
        TestGame.Load("Test");
        return info;
    }

    private static void Walk(float direction, float seconds)
    {
        Host.SetAxis("Horizontal", direction);
        Host.Run(seconds);
        Host.SetAxis("Horizontal", 0);
    }

    [Fact]
    public void ReachedCheckpointIsRecordedSpraysAddsItsTimeAndIsWhereAReloadStarts()
    {
        GameInfo info = Level();
        ParticleSystem burst = TestGame.Find<Player>().GetComponentInChildren<ParticleSystem>();
        // Stopped here, so the later isPlaying check shows that reaching the checkpoint started it
        // again.
        burst.Stop();
        // The timer's text away from the canvas plane, as on a camera-space canvas.
        ((TMP_Text)TestGame.Field(TestGame.Find<LevelUI>(), "timeText")).transform.position += new Vector3(0, 0, 10);

        Walk(1, 0.9f);
        Checkpoint checkpoint = Object.FindObjectsOfType<Checkpoint>().Single(c => c.name == "Checkpoint 1");
        float timeLeft = info.GetTimeLeft();
        Assert.Contains("Ckeckpoint reached: 1", Host.Log);
        Assert.Equal(1, TestGame.Field(TestGame.Find<LevelGameMode>(), "checkpointIndex"));
        Assert.Equal("FlagUp", ((SpriteRenderer)TestGame.Field(checkpoint, "foregroundRenderer")).sprite.name);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip.name == "CheckpointSpray" && s.isPlaying);
        Assert.NotNull(TestGame.Find<TimeAddPopUp>());
        Host.Run(1.5f);

        Assert.True(burst.isPlaying);
        // The checkpoint's own particles end with an emission rate of zero.
        Assert.Equal(0, checkpoint.GetComponentInChildren<ParticleSystem>().emission.rateOverTime.constant);
        Assert.Null(TestGame.Find<TimeAddPopUp>());
        // The bonus lands while the popup is up: 98.9 s read on arrival, minus the 1.5 s run, plus
        // 10 gives 107.4, checked to one decimal.
        Assert.Equal(timeLeft - 1.5f + 10, info.GetTimeLeft(), 1);

        TestGame.Find<LevelGameMode>().ReloadScene();
        Host.Run(1);
        // After the reload the player starts at the checkpoint at x 4.
        Assert.Equal(4, TestGame.Find<Player>().transform.position.x, 1);
    }

    [Fact]
    public void CheckpointActivatesOnceAndAddsItsTimeOnce()
    {
        GameInfo info = Level();

        // Right, left, then right again crosses the checkpoint several times.
        Walk(1, 1.2f);
        Walk(-1, 1);
        Walk(1, 1);
        Host.Run(1);

        Assert.Single(Host.Log, l => l.Contains("Ckeckpoint reached"));
        // Only one bonus: with Time.time at 4.2 the expected value is 105.8, checked to whole
        // units.
        Assert.Equal(100 - Time.time + 10, info.GetTimeLeft(), 0);
    }
}
