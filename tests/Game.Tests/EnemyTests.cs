/*
 * Builds small levels holding one enemy each with TestGame.Level, then checks the enemy's
 * state-machine states, position, layer and effects as the game runs. Each Assert.True around
 * TestGame.Until requires the condition to come true within its wait, and these waits are written
 * in the order the states must follow. Several tests start the player in the ABC suit so it can
 * shoot or take a hit and stay alive. The score checks read GameInfo once the enemy object is
 * gone.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// J19: the enemies in a level within their activation range.
/// </summary>
public class EnemyTests
{
    [Fact]
    public void KidWalksUntilBlockedAheadThenFallsAndCries()
    {
        TestGame.Level(() =>
        {
            // The crate at x 3 lies ahead of the kid placed at 7, which walks toward smaller x.
            // The kid falls between 4.5 and 4.7, before it reaches the crate.
            Scenes.Place(ItemPrefabs.Crate, 3);
            Scenes.Place(Prefabs.Kid, 7, 0.5f);
        });
        Kid kid = TestGame.Find<Kid>();

        Host.Run(0.5f);
        Assert.Equal("Walk", kid.GetStateMachine().CurrentState.Name);
        // After half a second the kid has moved left of 6.5, so it is walking from its start at 7.
        Assert.True(kid.transform.position.x < 6.5f);
        Assert.True(TestGame.Until(() => kid.GetStateMachine().CurrentState.Name == "Fall"));
        Assert.InRange(kid.transform.position.x, 4.5f, 4.7f);
        Assert.True(TestGame.Until(() => kid.GetStateMachine().CurrentState.Name == "Crying"));
        Assert.Equal("KidCry", kid.SpriteAnimator.Animation.SpriteAnimation.name);
        // Crying also moves the kid onto the non-colliding layer.
        Assert.Equal(Prefabs.NonCollidingLayer, kid.gameObject.layer);
    }

    /// <summary>
    /// Each row gives a start x and the x where the jogger must turn. The two are compared after
    /// rounding both to whole numbers.
    /// </summary>
    [Theory]
    [InlineData(8, 9.5f)]
    [InlineData(2, 5)]
    public void JoggerTurnsAtAWalkOffEdgeOrAtTheEndOfItsRange(float start, float turn)
    {
        TestGame.Level(() => Scenes.Place(EnemyPrefabs.Jogger, start));
        Jogger jogger = TestGame.Find<Jogger>();

        Assert.True(TestGame.Until(() => jogger.GetStateMachine().CurrentState.Name == "Turn"));
        Assert.Equal(turn, jogger.transform.position.x, 0);
        Assert.True(TestGame.Until(() => jogger.GetStateMachine().CurrentState.Name == "Walk"));
        Host.Run(0.5f);
        // After turning, the jogger faces left (x scale -1) and has walked back more than half a
        // unit from the turn point.
        Assert.Equal(-1, jogger.transform.localScale.x);
        Assert.True(jogger.transform.position.x < turn - 0.5f);
    }

    [Fact]
    public void PrepperTossesRightAndLeftInTurnsWhoseTossGoesOnContactAndHidesWhenShot()
    {
        // The prepper sits at x 4, and the player starts in the suit.
        TestGame.Level(() => Scenes.Place(EnemyPrefabs.Prepper, 4), PlayerState.ABCSuit);
        Prepper prepper = TestGame.Find<Prepper>();

        Host.Run(0.1f);
        Assert.Equal("Right", prepper.GetStateMachine().CurrentState.Name);
        // The first toss flies right, which means positive x velocity.
        Assert.True(TestGame.Find<KillableProjectile>().Rigidbody.velocity.x > 0);
        Assert.True(TestGame.Until(() => prepper.GetStateMachine().CurrentState.Name == "Left"));
        Assert.Equal(-1, prepper.transform.localScale.x);
        // After the left toss, both projectiles exist. One then disappears on contact, and the
        // player's form is unchanged.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<KillableProjectile>().Length);
        Assert.True(TestGame.Until(() => UnityEngine.Object.FindObjectsOfType<KillableProjectile>().Length == 1));
        Assert.Equal(PlayerState.ABCSuit, TestGame.Find<Player>().GetPlayerState());

        // One step of rightward input makes the player face right before Fire1 is held down. The
        // hits make the prepper hide and then go idle.
        Host.SetAxis("Horizontal", 1);
        Host.Step();
        Host.SetAxis("Horizontal", 0);
        Host.SetButton("Fire1", true);
        Assert.True(TestGame.Until(() => prepper.GetStateMachine().CurrentState.Name == "Hide"));
        Assert.True(TestGame.Until(() => prepper.GetStateMachine().CurrentState.Name == "Idle"));
    }

    [Fact]
    public void TissueEnemyDropsOnEachDropAndDiesWhenShot()
    {
        // The tissue enemy at (12, 1) has made two drops within 0.9 s, so there are two
        // projectiles.
        TestGame.Level(() => Scenes.Place(EnemyPrefabs.Tissue, 12, 1), PlayerState.ABCSuit);
        Host.Run(0.9f);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<KillableProjectile>().Length);

        Host.SetButton("Fire1", true);
        Assert.True(TestGame.Until(() => TestGame.Find<TissueEnemy>().GetStateMachine().CurrentState.Name == "Death"));
        Assert.True(TestGame.Until(() => TestGame.Find<TissueEnemy>() == null));
        // 60 is the tissue enemy's kill score, the same value the stomp test below expects.
        Assert.Equal(60, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void LandingOnTheTissueEnemyKillsItWithItsScoreAndBouncesThePlayer()
    {
        // Jump and right are held from the start, so the player lands on the tissue enemy at (2.5,
        // 0.5). The first Until allows only 1 s for this.
        TestGame.Level(() => Scenes.Place(EnemyPrefabs.Tissue, 2.5f, 0.5f));
        Player player = TestGame.Find<Player>();
        Host.SetButton("Jump", true);
        Host.SetAxis("Horizontal", 1);

        Assert.True(TestGame.Until(() => TestGame.Find<TissueEnemy>().GetStateMachine().CurrentState.Name == "Death", 1));
        // The stomp bounces the player upward faster than 5 and leaves its form Normal, so landing
        // on the enemy did no harm.
        Assert.True(player.Rigidbody.velocity.y > 5);
        Assert.Equal(PlayerState.Normal, player.GetPlayerState());
        Assert.True(TestGame.Until(() => TestGame.Find<TissueEnemy>() == null));
        Assert.Equal(60, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void FlyerHurtsOnceInPassingAndGoesBehindThePlayer()
    {
        // The flyer starts at (6, 0.5) and passes through the player. The single hit takes the
        // suit down to Facemask.
        TestGame.Level(() => Scenes.Place(EnemyPrefabs.Flyer, 6, 0.5f), PlayerState.ABCSuit);
        FlyingEnemy flyer = TestGame.Find<FlyingEnemy>();

        Host.Run(2.5f);
        Assert.True(flyer.transform.position.x < -1);
        Assert.Equal(PlayerState.Facemask, TestGame.Find<Player>().GetPlayerState());
        Assert.True(TestGame.Until(() => TestGame.Find<FlyingEnemy>() == null));
        // Time.time between 3.7 and 4 pins down when the flyer is removed after it has passed
        // behind the player.
        Assert.InRange(Time.time, 3.7f, 4);
    }
}
