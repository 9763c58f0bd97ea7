/*
 * Boots the game and steps the demo player 200 times. It checks that the player jumps twice, walks
 * 4 to 5 units out and comes back near its start on the ground, and that its animation name begins
 * with its form.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J28: the main menu's demo player.
/// </summary>
public class DemoPlayerTests
{
    [Fact]
    public void WalksAlongItsCurveAndJumpsOncePerLoopInItsRandomForm()
    {
        TestGame.Boot();
        SimplePlayerAI demo = TestGame.Find<SimplePlayerAI>();
        float start = demo.transform.position.x;

        int jumps = 0;
        float farthest = 0;
        for (int i = 0; i < 200; i++)
        {
            float before = demo.Rigidbody.velocity.y;
            Host.Step();
            // A jump counts only on the step where vertical speed goes from under 1 to over 5, so
            // each rising arc is counted once.
            jumps += demo.Rigidbody.velocity.y > 5 && before < 1 ? 1 : 0;
            farthest = Mathf.Max(farthest, demo.transform.position.x - start);
        }

        Assert.Equal(2, jumps);
        Assert.InRange(farthest, 4, 5);
        Assert.InRange(demo.transform.position.x - start, -0.5f, 1);
        Assert.Equal(0, demo.transform.position.y, 1);
        // The array is indexed by the value of GetPlayerState, so Small, Big and Suit must follow
        // the enum's order.
        string form = new[] { "Small", "Big", "Suit" }[(int)demo.GetPlayerState()];
        Assert.StartsWith(form, demo.SpriteAnimator.Animation.SpriteAnimation.name);
    }
}
