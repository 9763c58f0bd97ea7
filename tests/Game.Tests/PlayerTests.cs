/*
 * Drives the player with simulated axes and buttons, either in Level1 or in a small level built by
 * Level. It checks movement, state-machine states, collider size, layer, form and shots. Inputs
 * stay set until changed, so tests release them wherever a fresh press is needed. States are
 * compared by the state machine's current state name, and forms by GetPlayerState.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// J16 to J18: the player's movement, its states and death, and shooting in the suit.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void WalksAtCappedSpeedTurnsJumpsAndLandsWithTheCameraFollowing()
    {
        TestGame.Boot();
        // Loading at checkpoint 1 starts the player near x 14.
        TestGame.Load("Level1", 1);
        Player player = TestGame.Find<Player>();

        Host.SetAxis("Horizontal", 1);
        Host.Run(1);
        // After 1 s of full right input, speed is capped at 4, and the camera has followed to
        // between 16 and 20.
        Assert.Equal(4, player.Rigidbody.velocity.x, 2);
        Assert.InRange(TestGame.Find<CameraBehaviour>().transform.position.x, 16, 20);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.2f);
        // Turning left flips the x scale to -1.
        Assert.Equal(-1, player.transform.localScale.x);

        Host.SetAxis("Horizontal", 0);
        Host.SetButton("Jump", true);
        Host.Run(0.3f);
        Assert.Equal("Jumping", player.GetStateMachine().CurrentState.Name);
        Assert.True(player.transform.position.y > 1);
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Standing"));
        Assert.Equal(0, player.transform.position.y, 1);
    }

    [Fact]
    public void JumpNeedsAFreshPressBufferedBeforeLandingAndHoldingRisesHigher()
    {
        Player player = Level();
        // A one-step tap and release makes a low jump, and its height at 0.4 s becomes the
        // reference.
        Host.SetButton("Jump", true);
        Host.Step();
        Host.SetButton("Jump", false);
        Host.Run(0.4f);
        float tapped = player.transform.position.y;
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Standing"));
        // Holding the button makes the player rise higher than the tap did at about the same time.
        Host.SetButton("Jump", true);
        Host.Run(0.42f);
        Assert.True(player.transform.position.y > tapped);
        // A button still held after landing does not jump again, since a new jump needs a fresh
        // press.
        Host.Run(1);
        Assert.Equal("Standing", player.GetStateMachine().CurrentState.Name);

        // Releasing and pressing once starts a jump, and the button is released on the way up.
        Host.SetButton("Jump", false);
        Host.Step();
        Host.SetButton("Jump", true);
        Host.Step();
        Host.SetButton("Jump", false);
        Assert.True(TestGame.Until(() => player.Rigidbody.velocity.y < 0 && player.transform.position.y < 0.3f));
        // Pressing while still falling below 0.3 has to start a jump within 0.2 s, so the press
        // made before landing is kept.
        Host.SetButton("Jump", true);
        Assert.True(TestGame.Until(() => player.Rigidbody.velocity.y > 0, 0.2f));
    }

    [Fact]
    public void WalkingOffALedgeFallsInTheJumpStateAtCappedSpeed()
    {
        Player player = Level();
        Host.SetAxis("Horizontal", 1);
        // Four seconds of walking right lead off a ledge. The fall stays in Jumping, and its speed
        // is capped at -15.
        Host.Run(4);

        Assert.Equal("Jumping", player.GetStateMachine().CurrentState.Name);
        Assert.Equal(-15, player.Rigidbody.velocity.y, 2);
    }

    [Fact]
    public void CrouchesSmallStandsBigAndSlidesAtSpeed()
    {
        // In the Facemask form the collider is 2 tall.
        Player player = Level(null, PlayerState.Facemask);
        var collider = (CapsuleCollider2D)player.GetCollider();
        Assert.Equal(2, collider.size.y);

        // Down on the Jump axis crouches, halving the collider to 1, and releasing brings it back
        // to 2.
        Host.SetAxis("Jump", -1);
        Host.Step();
        Assert.Equal("Crouching", player.GetStateMachine().CurrentState.Name);
        Assert.Equal(1, collider.size.y);
        Host.SetAxis("Jump", 0);
        Host.Step();
        Assert.Equal(2, collider.size.y);

        // Pressing down just after walking left, while the player is still moving, starts a slide
        // instead of a crouch.
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Jump", -1);
        Host.Run(0.1f);
        Assert.Equal("Sliding", player.GetStateMachine().CurrentState.Name);
        float x = player.transform.position.x;
        // The slide ends within 1 s with speed under 1. The player finally rests 0.5 to 1.5 left
        // of where the slide was first seen.
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name != "Sliding", 1));
        Assert.True(Mathf.Abs(player.Rigidbody.velocity.x) < 1);
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x, x - 1.5f, x - 0.5f);
    }

    [Fact]
    public void ClimbsARopeUpAndDownAndLeavesItOnTheGround()
    {
        Player player = Level(() => Scenes.Place(ItemPrefabs.Rope));
        // Up on the Jump axis grabs the rope and starts climbing.
        Host.SetAxis("Jump", 1);
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Climbing"));
        Host.Run(0.4f);
        Assert.InRange(player.transform.position.y, 1, 2);
        // Climbing turns gravity off. Leaving the rope at the ground restores a gravity scale of 2
        // and the player layer.
        Assert.Equal(0, player.Rigidbody.gravityScale);

        Host.SetAxis("Jump", -1);
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name != "Climbing"));
        Assert.Equal(0, player.transform.position.y, 1);
        Assert.Equal(2, player.Rigidbody.gravityScale);
        Assert.Equal(Prefabs.PlayerLayer, player.gameObject.layer);
    }

    [Fact]
    public void ALockedPlayerIgnoresInput()
    {
        Player player = Level();
        // NoMovement blocks both walking and jumping for the whole 0.5 s of held input.
        player.SetLockedState(PlayerLockedState.NoMovement);
        Host.SetAxis("Horizontal", 1);
        Host.SetButton("Jump", true);
        Host.Run(0.5f);

        Assert.Equal(0, player.transform.position.x, 2);
        Assert.Equal("Standing", player.GetStateMachine().CurrentState.Name);
    }

    [Fact]
    public void WalkingIntoTheKidKillsTheSmallPlayerAndFlashesTheKid()
    {
        TestGame.Boot();
        TestGame.Load("Level1");
        Player player = TestGame.Find<Player>();
        // In Level1 the small player walks right into the kid.
        Host.SetAxis("Horizontal", 1);

        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Dying"));
        Assert.Equal("SmallDie", player.SpriteAnimator.Animation.SpriteAnimation.name);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "DeathEffect(Clone)");
        Assert.Equal("Damager", TestGame.Find<Kid>().SpriteAnimator.Renderer.material.name);
        // The death costs one of the three starting lives.
        Assert.Equal(2, TestGame.Find<GameInfo>().GetLives());
    }

    [Fact]
    public void PickupsHoldThePoseGrowThePlayerAndDamageShrinksItForAWhile()
    {
        Player player = Level(() =>
        {
            // Walking right, the player meets the food can at 2, the facemask at 4 and then the
            // kid at 9, whose hit shrinks it back.
            Scenes.Place(ItemPrefabs.Foodcan, 2);
            Scenes.Place(Prefabs.Facemask, 4);
            Scenes.Place(Prefabs.Kid, 9, 0.5f);
        });
        var collider = (CapsuleCollider2D)player.GetCollider();
        Host.SetAxis("Horizontal", 1);

        // A pickup first holds a pose with sprite StandingPickup0 and then switches to Growing.
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "HoldItem"));
        Assert.Equal("StandingPickup0", player.SpriteAnimator.Renderer.sprite.name);
        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Growing"));
        Assert.Equal(PlayerState.Facemask, player.GetPlayerState());
        Assert.Equal("SmallGrowing", player.SpriteAnimator.Animation.SpriteAnimation.name);
        Assert.Equal(2, collider.size.y);

        Assert.True(TestGame.Until(() => player.GetStateMachine().CurrentState.Name == "Shrinking"));
        Assert.Equal(PlayerState.Normal, player.GetPlayerState());
        Assert.Equal(1, collider.size.y);
        // After the hit, the player is on the non-colliding layer and is back on the player layer
        // 1.1 s later.
        Assert.Equal(Prefabs.NonCollidingLayer, player.gameObject.layer);
        Host.Run(1.1f);
        Assert.Equal(Prefabs.PlayerLayer, player.gameObject.layer);
    }

    [Theory]
    [InlineData(PlayerState.Facemask, true, PlayerState.ABCSuit, "Growing")]
    [InlineData(PlayerState.ABCSuit, false, PlayerState.ABCSuit, "HoldItem")]
    public void AnItemOnlyRaisesTheForm(PlayerState form, bool suit, PlayerState after, string state)
    {
        Player player = Level(() => Scenes.Place(suit ? ItemPrefabs.Suit : Prefabs.Facemask, 2), form);
        Host.SetAxis("Horizontal", 1);

        // The wait lasts until the item has a parent, which is the point these checks are made.
        Assert.True(TestGame.Until(() => TestGame.Find<PlayerStateChangerItem>().transform.parent != null));
        Assert.Equal(after, player.GetPlayerState());
        Assert.Equal(state, player.GetStateMachine().CurrentState.Name);
        // The sprite name prefix shows which pose plays in each case.
        Assert.StartsWith(suit ? "BigGrowing" : "StandingPickup2", player.SpriteAnimator.Renderer.sprite.name);
    }

    [Fact]
    public void ASlideIntoAnEnemyHurtsTheEnemyInstead()
    {
        Player player = Level(() => Scenes.Place(Prefabs.Kid, 6, 0.5f));
        Kid kid = TestGame.Find<Kid>();
        Host.SetAxis("Horizontal", 1);
        // Down is pressed once the kid is less than 1.5 ahead, so the player slides into it.
        Assert.True(TestGame.Until(() => kid.transform.position.x - player.transform.position.x < 1.5f));
        Host.SetAxis("Jump", -1);

        Assert.True(TestGame.Until(() => kid.GetStateMachine().CurrentState.Name == "Knockout"));
        Assert.Equal("Sliding", player.GetStateMachine().CurrentState.Name);
        // The knockout adds 30 to the score.
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void TheSuitShootsAProjectileThatKnocksOutTheKidAndSplashes()
    {
        TestGame.Boot();
        TestGame.Find<GameInfo>().SetPlayerState(PlayerState.ABCSuit);
        TestGame.Load("Level1");
        Host.SetButton("Fire1", true);
        Host.Step();

        PlayerProjectile shot = TestGame.Find<PlayerProjectile>();
        // The shot appears at (0.6, 1), in front of the player.
        Assert.Equal(new Vector3(0.6f, 1, 0), shot.transform.position);
        Assert.True(TestGame.Until(() => TestGame.Find<Kid>().GetStateMachine().CurrentState.Name == "Knockout"));
        Assert.Equal(PlayerState.ABCSuit, TestGame.Find<Player>().GetPlayerState());
        // One step after the hit the shot plays Splash, and within 0.5 s it is gone.
        Host.Step();
        Assert.Equal("Splash", shot.SpriteAnimator.Animation.SpriteAnimation.name);
        Host.Run(0.5f);
        Assert.Null(TestGame.Find<PlayerProjectile>());
    }

    [Theory]
    [InlineData(PlayerState.Facemask, 0)]
    [InlineData(PlayerState.ABCSuit, 2)]
    public void FiresOncePerPressAfterItsCooldownOnlyInTheSuitClearingBarriers(PlayerState form, int shots)
    {
        Level(() => Scenes.Place(ItemPrefabs.Barrier, 3), form);
        // The first press is held for 0.5 s and the next two for 0.1 s, each followed by one
        // released step, so the presses are both long and close together.
        foreach (float hold in new[] { 0.5f, 0.1f, 0.1f })
        {
            Host.SetButton("Fire1", true);
            Host.Run(hold);
            Host.SetButton("Fire1", false);
            Host.Step();
        }

        Assert.Equal(shots, UnityEngine.Object.FindObjectsOfType<PlayerProjectile>().Length);
        // The barrier at 3 remains only when no shot was fired.
        Assert.Equal(shots == 0, TestGame.Find<DestroyedByPlayerBullets>() != null);
    }

    /// <summary>
    /// Builds the level with the given placements and form, then runs 0.1 s so the player has
    /// settled before any input.
    /// </summary>
    private static Player Level(Action place = null, PlayerState form = PlayerState.Normal)
    {
        TestGame.Level(place, form);
        Host.Run(0.1f);
        return TestGame.Find<Player>();
    }
}
