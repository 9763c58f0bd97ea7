/*
 * SpriteAnimator is tested directly on bare GameObjects, without a boot: Play hands it a
 * SpriteAnimation, and each step writes the current frame's sprite into the SpriteRenderer.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J30: a SpriteAnimator plays an animation's frames into its SpriteRenderer.
/// </summary>
public class SpriteAnimatorTests
{
    private static SpriteAnimator Animator()
    {
        // Host is reset before the object is built, since these tests never call TestGame.Boot.
        Host.Reset();
        return new GameObject("Sprite", typeof(SpriteRenderer), typeof(SpriteAnimator)).GetComponent<SpriteAnimator>();
    }

    [Fact]
    public void LoopingAnimationWrapsAndPlayingItAgainDoesNotRestartIt()
    {
        SpriteAnimator animator = Animator();
        SpriteAnimation walk = Prefabs.Animation("Walk", 3, true);
        animator.Play(walk);
        var shown = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 4; i++)
        {
            shown.Add(animator.Renderer.sprite.name);
            Host.Step(1 / 12f);
            // Calling Play with the animation already playing must not restart it, so the names
            // run 0, 1, 2 and then wrap to 0.
            animator.Play(walk);
        }

        Assert.Equal(new[] { "Walk0", "Walk1", "Walk2", "Walk0" }, shown);
        Host.Step(1 / 12f);
        // Passing true forces a restart at frame 0, even when that animation is already playing.
        animator.Play(walk, true);
        Assert.Equal(0, animator.Animation.CurrentFrameIndex);
        Assert.False(animator.IsDone());
    }

    [Fact]
    public void OneShotAnimationIsDoneAfterItsLastFrameHasShownItsFullTime()
    {
        SpriteAnimator animator = Animator();
        SpriteAnimator other = new GameObject("Other", typeof(SpriteRenderer), typeof(SpriteAnimator)).GetComponent<SpriteAnimator>();
        SpriteAnimation die = Prefabs.Animation("Die", 2, false);
        animator.Play(die);
        Host.Step(1 / 12f);
        // Both animators share the Die asset, yet the second starts at frame 0, so frame position
        // is kept per animator.
        other.Play(die);

        Assert.Equal("Die1", animator.Renderer.sprite.name);
        Assert.Equal(0, other.Animation.CurrentFrameIndex);
        Assert.False(animator.IsDone());
        Host.Step(1 / 12f);
        // The animation is done only after the last frame has shown for its full step, and the
        // renderer stays on that last frame.
        Assert.True(animator.IsDone());
        Assert.Equal("Die1", animator.Renderer.sprite.name);
    }
}
