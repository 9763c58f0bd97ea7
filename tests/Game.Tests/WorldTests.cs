/*
 * Small levels are built from world prefabs to check how each object reacts as the player moves.
 * Level boots a test scene with a floor plus the given objects, sets the player state on GameInfo
 * before loading, and returns the player. Sounded looks for any AudioSource whose clip has the
 * given name, so sound effects are checked through their temporary sources.
 */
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
        TestGame.Boot(() => TestLevel.Scene(() =>
        {
            Scenes.Place(Prefabs.Floor, 20);
            build();
        }));
        TestGame.Find<GameInfo>().SetPlayerState(state);
        TestGame.Load("Test");
        return TestGame.Find<Player>();
    }

    private static bool Sounded(string clip) => Object.FindObjectsOfType<AudioSource>().Any(s => s.clip.name == clip);

    [Fact]
    public void ZonesShowAnObjectWhileInsideDamageOnceKillOrRemove()
    {
        Player player = Level(() =>
        {
            Scenes.Place(WorldPrefabs.ShowZone, 2);
            Scenes.Place(WorldPrefabs.DamageZone, 5);
            Scenes.Place(WorldPrefabs.KillZone, 11);
            Scenes.Place(Prefabs.Kid, 14, 0.5f);
        }, PlayerState.ABCSuit);
        GameObject hint = TestGame.Find<EnableOnPlayerTrigger>().transform.GetChild(0).gameObject;

        // Fire1 is held for a single step, which shoots in the ABCSuit state; the projectile must
        // be gone by 1.3 s.
        Host.SetButton("Fire1", true);
        Host.Step();
        Host.SetButton("Fire1", false);
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.45f);
        // At 0.45 s the player is inside the show zone at 2 and its child is active; by 0.8 s the
        // player has passed it and the child is hidden again.
        Assert.True(hint.activeSelf);
        Host.Run(0.35f);
        Assert.False(hint.activeSelf);
        Host.Run(0.5f);
        // The damage zone at 5 hits once, dropping ABCSuit to Facemask, and then removes itself.
        Assert.Equal(PlayerState.Facemask, player.GetPlayerState());
        Assert.Null(TestGame.Find<EntityDamageZone>());
        Assert.Null(TestGame.Find<PlayerProjectile>());
        Host.Run(1.4f);

        // By 2.7 s the Kid has been removed with 30 points awarded, and the player is Dying.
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
        Host.Run(0.1f);
        Assert.True(Sounded("JumpPad"));
        float top = 0;
        for (int i = 0; i < 50; i++)
        {
            Host.Step();
            top = Mathf.Max(top, player.transform.position.y);
        }
        // The highest y over 50 steps must fall between 4 and 5 units, showing the pad raised the
        // jump.
        Assert.InRange(top, 4, 5);
        Host.SetButton("Jump", false);
        Host.Run(1);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.6f);

        // Walking left into the Bouncer at -3 must push the player upward with a y velocity above
        // 2.
        Assert.True(player.GetRigidbody().velocity.y > 2);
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
        // The spawners at 6 and 20 must together have produced two Kids by 1.6 s.
        Assert.Equal(2, Object.FindObjectsOfType<Kid>().Length);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Assert.Equal("DoorOpen", door.Animation.SpriteAnimation.name);
        Host.Run(0.5f);

        // Walking toward the door at -2 plays DoorOpen, and half a second later it switches to
        // DoorClose.
        Assert.Equal("DoorClose", door.Animation.SpriteAnimation.name);
    }

    [Fact]
    public void FlowerpotFallsWhenTouchedAndBreaks()
    {
        Level(() => Scenes.Place(WorldPrefabs.Flowerpot, 0, 2.5f));
        Transform pot = TestGame.Find<FallingFlowerpot>().transform;

        Host.SetButton("Jump", true);
        Host.Run(0.4f);
        // Jumping into the pot at height 2.5 starts its fall within 0.4 s; a second later the pot
        // is gone and its break sound has played.
        Assert.True(pot.position.y < 2.4f);
        Host.Run(1);

        Assert.Null(TestGame.Find<FallingFlowerpot>());
        Assert.True(Sounded("FlowerPotBreak"));
    }

    [Fact]
    public void PidgeonFliesOffSignWobblesOnceAndWatcherFacesThePlayer()
    {
        Level(() =>
        {
            Scenes.Place(WorldPrefabs.Pidgeon, 1.5f);
            Scenes.Place(WorldPrefabs.Sign, 1);
            Scenes.Place(WorldPrefabs.Watcher, -3);
        });
        Transform pidgeon = TestGame.Find<Pidgeon>().transform;
        SpriteAnimator sign = TestGame.Find<TriggerSpriteAnimationOnCollision>().GetComponent<SpriteAnimator>();

        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.7f);
        Assert.True(pidgeon.position.y > 2);
        Assert.Equal("SignWobble", sign.Animation.SpriteAnimation.name);
        // The sign's trigger component is gone after one wobble, so it cannot fire a second time.
        Assert.Null(TestGame.Find<TriggerSpriteAnimationOnCollision>());
        ScaleToPlayerDirection watcher = TestGame.Find<ScaleToPlayerDirection>();
        // The watcher at -3 turns toward the player with a negative x scale, shows a Face sprite,
        // and no longer has a SpriteRandomizer.
        Assert.Equal(-1, watcher.transform.localScale.x);
        Assert.StartsWith("Face", watcher.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(watcher.GetComponent<SpriteRandomizer>());
        Host.Run(2);

        Assert.Null(TestGame.Find<Pidgeon>());
    }

    [Fact]
    public void DecorationsDriftBobPickAnAnimationSpeakInTheLanguageAndGo()
    {
        Level(() =>
        {
            Scenes.Place(WorldPrefabs.Clouds, 0, 5);
            Scenes.Place(WorldPrefabs.Poster);
            Scenes.Place(WorldPrefabs.Bubble, -5);
            // One bubble loses its Animator at build time, so the speech text is checked on
            // bubbles both with and without one.
            Object.DestroyImmediate(Scenes.Place(WorldPrefabs.Bubble, 5).GetComponent<Animator>());
            Scenes.Place(WorldPrefabs.Title, -8, 3);
        });
        TestGame.Find<TextLibrary>().ChangeLanguageTo(Language.Deutsch);
        Assert.True(Sounded("Cheering"));
        Assert.StartsWith("Poster", TestGame.Find<PlaySFXOnStart>().GetComponent<SpriteAnimator>().Animation.SpriteAnimation.name);

        Host.Run(1.2f);
        Assert.True(TestGame.Find<CloudBehaviour>().transform.position.x < 0);
        Transform title = TestGame.Find<LetterOffset>().transform;
        // Two title letters at different heights show that each letter gets its own offset.
        Assert.NotEqual(title.GetChild(0).localPosition.y, title.GetChild(1).localPosition.y);
        Host.Run(5);

        Assert.Null(TestGame.Find<Selfdestruct>());
        // After the switch to Deutsch every bubble reads "Hallo", and the bubble that kept its
        // Animator has the show flag set.
        Assert.All(Object.FindObjectsOfType<Speechbubble>(), b => Assert.Equal("Hallo", b.GetComponentInChildren<TMP_Text>().text));
        Assert.True(Object.FindObjectsOfType<Speechbubble>().Single(b => b.GetComponent<Animator>() != null).GetComponent<Animator>().GetBool("show"));
    }
}
