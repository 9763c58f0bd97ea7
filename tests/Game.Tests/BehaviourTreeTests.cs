/*
 * Drives a WhileTimer of 0.5 s over a 0.1 s and a 10 s wait, one Host.Step per frame for 30
 * frames. It checks that Continue is returned until a single Failure near frame 25, that the first
 * child has handed over by then, and that the timer starts again from child 0.
 */
using System.Collections.Generic;
using BTAI;
using UnityEngine;
using Xunit;

/// <summary>
/// J29: a WhileTimer runs its children only while its wait runs.
/// </summary>
public class BehaviourTreeTests
{
    [Fact]
    public void WhileTimerTicksChildrenWhileItsWaitRunsThenFailsAndResetsThem()
    {
        Host.Reset();
        var timer = new WhileTimer(0.5f);
        timer.OpenBranch(new Wait(0.1f), new Wait(10f));
        var results = new List<BTState>();
        for (int frame = 0; frame < 30; frame++)
        {
            results.Add(timer.Tick());
            if (frame == 20)
            {
                // By frame 20 the 0.1 s first child has finished, so the timer has moved on to the
                // 10 s wait at index 1.
                Assert.Equal(1, TestGame.Field(timer, "activeChild"));
            }
            Host.Step();
        }

        int failure = results.IndexOf(BTState.Failure);
        Assert.InRange(failure, 24, 26);
        Assert.All(results.GetRange(0, failure), r => Assert.Equal(BTState.Continue, r));
        // The tick after the Failure starts over from a reset, so it gives Continue again.
        Assert.Equal(BTState.Continue, results[failure + 1]);
        Assert.Equal(0, TestGame.Field(timer, "activeChild"));
    }
}
