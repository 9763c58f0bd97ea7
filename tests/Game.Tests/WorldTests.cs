using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J25: the world objects of a level, one group a test.
/// </summary>
public class WorldTests
{
    private static Player Level(Action build, PlayerState state = PlayerState.Normal)
    {
        TestGame.Boot(() =>
        {
            WorldPrefabs.Create();
            Host.Scene("Assets/Scenes/Boss.unity", () =>
            {
                Scenes.Place(Prefabs.Floor, 20);
                build();
            });
        });
        TestGame.Find<GameInfo>().SetPlayerState(state);
        TestGame.Load("Boss");
        return TestGame.Find<Player>();
    }

    private static bool Sounded(string clip) => Object.FindObjectsOfType<AudioSource>().Any(s => s.clip.name == clip);

    [Fact]
    public void ZonesShowAnObjectWhileInsideDamageOnceAndKill()
    {
        Player player = Level(() =>
        {
            Scenes.Place(WorldPrefabs.ShowZone, 2);
            Scenes.Place(WorldPrefabs.DamageZone, 4);
            Scenes.Place(WorldPrefabs.KillZone, 10);
            Scenes.Place(Prefabs.Kid, 13, 0.5f);
        }, PlayerState.Facemask);
        GameObject hint = TestGame.Find<EnableOnPlayerTrigger>().transform.GetChild(0).gameObject;

        Host.SetAxis("Horizontal", 1);
        Host.Run(0.45f);
        Assert.True(hint.activeSelf);
        Host.Run(0.3f);
        Assert.False(hint.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(PlayerState.Normal, player.GetPlayerState());
        Assert.Null(TestGame.Find<EntityDamageZone>());
        Host.Run(1.2f);

        Assert.Null(TestGame.Find<Kid>());
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
        Assert.Equal("Dying", player.GetStateMachine().CurrentState.Name);
    }

    [Fact]
    public void JumpPadRaisesTheJumpAndPushAwayPushesThePlayerOff()
    {
        Player player = Level(() =>
        {
            Scenes.Place(WorldPrefabs.JumpPad, 0);
            Scenes.Place(WorldPrefabs.Bouncer, -3);
        });

        Host.SetButton("Jump", true);
        float top = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Step();
            top = Mathf.Max(top, player.transform.position.y);
        }
        Assert.InRange(top, 4, 5);
        Assert.True(Sounded("JumpPad"));
        Host.SetButton("Jump", false);
        Host.Run(1);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.6f);

        Assert.True(player.GetRigidbody().velocity.y > 2);
        Assert.True(player.transform.position.x > -2);
    }

    [Fact]
    public void SpawnerSpawnsOnItsTimerOnlyInRangeAndDoorOpensAndCloses()
    {
        Level(() =>
        {
            Scenes.Place(WorldPrefabs.Spawner, 6);
            Scenes.Place(WorldPrefabs.Spawner, 20);
            Scenes.Place(WorldPrefabs.Door, -2);
        });
        SpriteAnimator door = TestGame.Find<AutomaticDoor>().GetComponent<SpriteAnimator>();

        Host.Run(1.6f);
        Assert.Equal(2, Object.FindObjectsOfType<Kid>().Length);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Assert.Equal("DoorOpen", door.Animation.SpriteAnimation.name);
        Host.Run(0.5f);

        Assert.Equal("DoorClose", door.Animation.SpriteAnimation.name);
    }

    [Fact]
    public void FlowerpotFallsWhenTouchedAndBreaks()
    {
        Level(() => Scenes.Place(WorldPrefabs.Flowerpot, 0, 2.5f));
        Transform pot = TestGame.Find<FallingFlowerpot>().transform;

        Host.SetButton("Jump", true);
        Host.Run(0.4f);
        Assert.True(pot.position.y < 2.4f);
        Host.Run(1);

        Assert.Null(TestGame.Find<FallingFlowerpot>());
        Assert.True(Sounded("FlowerPotBreak"));
    }

    [Fact]
    public void DecorationsFlyOffDriftFaceThePlayerPickASpriteSpeakAndGo()
    {
        Player player = Level(() =>
        {
            Scenes.Place(WorldPrefabs.Pidgeon, 1.5f);
            Scenes.Place(WorldPrefabs.Clouds, 0, 5);
            Scenes.Place(WorldPrefabs.Watcher, -3);
            Scenes.Place(WorldPrefabs.Poster);
            Scenes.Place(WorldPrefabs.Bubble, -5);
        });
        TestGame.Find<TextLibrary>().ChangeLanguageTo(Language.Deutsch);
        Transform pidgeon = TestGame.Find<Pidgeon>().transform;
        Assert.True(Sounded("Cheering"));

        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.7f);
        Assert.True(pidgeon.position.y > 2);
        Assert.True(TestGame.Find<CloudBehaviour>().transform.position.x < 0);
        ScaleToPlayerDirection watcher = TestGame.Find<ScaleToPlayerDirection>();
        Assert.Equal(-1, watcher.transform.localScale.x);
        Assert.StartsWith("Face", watcher.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(watcher.GetComponent<SpriteRandomizer>());
        Host.Run(6);

        Assert.Null(TestGame.Find<Pidgeon>());
        Assert.Null(TestGame.Find<Selfdestruct>());
        Assert.Equal("Hallo", TestGame.Find<Speechbubble>().GetComponentInChildren<TMP_Text>().text);
        Assert.True(TestGame.Find<Speechbubble>().GetComponent<Animator>().GetBool("show"));
    }
}
