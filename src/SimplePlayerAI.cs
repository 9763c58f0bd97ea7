/*
 * Drives a player character from a repeating timeline instead of from input. Horizontal input
 * follows an animation curve sampled at the loop phase, and one jump-off fires each loop once the
 * phase passes jumpTimeStamp. Jump, shoot and vertical input always report nothing.
 */
using System;
using UnityEngine;

public class SimplePlayerAI : PlayerBase
{
    [SerializeField] private AnimationCurve horizontalCurve;

    [SerializeField] private float loopTime;
    [SerializeField] private float jumpTimeStamp;

    private float spawnStamp;
    private bool consumedJump = false;

    protected override void Awake()
    {
        base.Awake();
        spawnStamp = Time.time;
    }

    protected override void Start()
    {
        base.Start();
        // The upper bound 3 is excluded, so the state is one of the first three PlayerState
        // values.
        state = (PlayerState)UnityEngine.Random.Range(0, 3);
        UpdateAnimationsToState();
    }
    protected override float GetHorizontal()
    {
        return GetNow(horizontalCurve);
    }


    // Can't jump
    protected override bool GetJump() { return false; }
    protected override bool GetJumpDown() { return false; }

    protected override float GetShoot() { return 0; }
    protected override float GetVertical() { return 0; }

    protected override void Update()
    {
        base.Update();

        // The phase is the elapsed time divided by loopTime, wrapped into [0, 1). For example, a
        // loopTime of 4 with 5 s elapsed gives 0.25. When the phase wraps below jumpTimeStamp,
        // consumedJump is cleared, which allows the next loop's jump.
        float now = (Time.time - spawnStamp) / loopTime % 1f;
        if (now > jumpTimeStamp)
        {
            if(!consumedJump)
            {
                TriggerJumpoff();
                consumedJump = true;
            }
        }
        else
        {
            consumedJump = false;
        }

    }


    private float GetNow(AnimationCurve ac)
    {
        float now = (Time.time - spawnStamp) / loopTime % 1f;
        return ac.Evaluate(now);
    }

}
