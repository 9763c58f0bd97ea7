/*
 * Stationary enemy that throws to the right and left on a timer. Its state machine moves from
 * Enter to Idle at once. From Idle it fires right or left once interval has passed since the last
 * throw, and it returns to Idle when the fire animation ends. Damage forces a Hide state, which
 * plays through hiding and coming out before Idle resumes. TimeStamp records when the last throw
 * started.
 */
using System.Collections;
using UnityEngine;

public class Prepper : Enemy
{
    [SerializeField] private bool leftOnly = default;
    [SerializeField] private bool rightOnly = default;
    [SerializeField] private float interval = default;
    [SerializeField] private ShootingComponent shootingComponent = default;
    [SerializeField] private SpriteAnimation an_idle = default;
    [SerializeField] private SpriteAnimation an_fire = default;
    [SerializeField] private SpriteAnimation an_hide = default;
    [SerializeField] private SpriteAnimation an_comeOut = default;
    [SerializeField] private float shootDelay = 0.1f;
    [SerializeField] private float shootSoundDelay = default;

    //  Sideeffect-Storage
    private TimeStamp timeStamp = new TimeStamp();
    /// <summary>
    /// Remembers which side fired last, so by default the throws alternate sides.
    /// </summary>
    private bool lastIsRight = false;

    private StateMachine.State hide = default;

    protected override void SetupStateMachine()
    {
        StateMachine.State enterState = stateMachine.NewState("Enter");
        StateMachine.State idleState = stateMachine.NewState("Idle", IdleStart);
        StateMachine.State rightState = stateMachine.NewState("Right", RightStart);
        StateMachine.State leftState = stateMachine.NewState("Left", LeftStart);
        StateMachine.State hideState = stateMachine.NewState("Hide", HideStart);
        StateMachine.State comeOutState = stateMachine.NewState("ComeOut", ComeoutStart);

        enterState.AddTransition(True, idleState);

        rightState.AddTransition(AnimationFinished, idleState);
        leftState.AddTransition(AnimationFinished, idleState);

        idleState.AddTransition(SwitchRight, rightState);
        idleState.AddTransition(SwithLeft, leftState);

        hideState.AddTransition(AnimationFinished, comeOutState);
        comeOutState.AddTransition(AnimationFinished, idleState);

        hide = hideState;
    }

    private void HideStart()
    {
        spriteAnimator.Play(an_hide);
    }

    private void ComeoutStart()
    {
        spriteAnimator.Play(an_comeOut);
    }

    private void IdleStart()
    {
        spriteAnimator.Play(an_idle);

        // Each return to Idle sends 0 to the shooting component shortly after the 1 that was sent
        // on throwing.
        StartCoroutine(prepperShotDelay());
    }

    private IEnumerator prepperShotDelay()
    {
        yield return new WaitForSeconds(shootDelay);
        shootingComponent.ConsumeInput(0);
    }

    private void RightStart()
    {
        timeStamp.Mark();

        TurnTowards(true);

        soundLibrary.Play(PlayableSounds.PrepperToss);
        shootingComponent.ConsumeInput(1);
        spriteAnimator.Play(an_fire);

        lastIsRight = true;
    }

    private void LeftStart()
    {
        timeStamp.Mark();

        TurnTowards(false);

        soundLibrary.Play(PlayableSounds.PrepperToss);
        shootingComponent.ConsumeInput(1);
        spriteAnimator.Play(an_fire);

        lastIsRight = false;
    }

    private bool SwitchRight()
    {
        // With neither flag set, right fires only after a left throw and left only after a right
        // throw, so they alternate. rightOnly disables left and lets right fire every interval,
        // and setting both flags blocks every throw.
        return leftOnly == false && IntervalPassed() && (lastIsRight == false || rightOnly == true);
    }

    private bool SwithLeft()
    {
        return rightOnly == false && IntervalPassed() && (lastIsRight == true || leftOnly == true);
    }

    private bool True()
    {
        return true;
    }

    private bool IntervalPassed()
    {
        return timeStamp.Elapsed(interval);
    }

    /// <summary>
    /// Empty override, so Enemy's collision handling never runs for this enemy.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
    }

    public override void TakeDamage(GameObject source)
    {
        // Damage taken while already hiding is ignored, so repeated hits don't restart the hide
        // animation.
        if(stateMachine.CurrentState.Name != "Hide")
        {
            stateMachine.ForceTransitionTo(hide);
        }
    }
}

public class TimeStamp
{
    public void Mark()
    {
        start = Time.time;
    }

    public bool Elapsed(float amount)
    {
        return Time.time - start > amount;
    }

    /// <summary>
    /// Starts far in the past so the first check passes: at Time.time 2 the difference is 1002,
    /// above any interval smaller than that.
    /// </summary>
    private float start = -1000;
}
