/*
 * Walks along its inputDir and turns when blocked ahead or, if enabled, when farther than
 * walkRange from where it started. KillOff forces a knockout state that plays the knockout
 * animation, removes movement and, after delayBeforeDespawn, spawns effectOnDestroy and destroys
 * the object.
 */
using UnityEngine;
using NaughtyAttributes;

public class Jogger : Enemy {
    [SerializeField] float delayBeforeDespawn = 1;
    [SerializeField] MovementComponent movementComponent;
    [SerializeField] float inputDir = 1;

    [SerializeField] SpriteAnimation an_Walk;
    [SerializeField] SpriteAnimation an_Knockout;
    [SerializeField] SpriteAnimation an_Turn;

    [SerializeField] SpawnableObjects effectOnDestroy;

    StateMachine.State knockoutState;

    [SerializeField] bool haveWalkRange;
    [SerializeField, ShowIf(nameof(haveWalkRange))] float walkRange;
    Vector3 spawnPosition;

    [Inject] public IUtilityFactory InjectUtilityFactory { set { utilityFactory = value; } }
    IUtilityFactory utilityFactory;

    protected override void Start() {
        // base.Start builds and starts the state machine before movement is wired, and
        // spawnPosition is recorded only here.
        base.Start();
        movementComponent.SetEntity(this);
        spawnPosition = transform.position;
    }
    protected override void SetupStateMachine() {
        StateMachine.State walkState = stateMachine.NewState("Walk", WalkBegin, WalkUpdate);
        StateMachine.State turnState = stateMachine.NewState("Turn", TurnBegin, TurnUpdate, TurnExit);
        walkState.AddTransition(ShouldTurnAround, turnState);
        walkState.AddTransition(WalkingOutOfRange, turnState);
        turnState.AddTransition(DoneTurning, walkState);

        // No transitions lead here; only KillOff enters it, and it never leaves.
        knockoutState = stateMachine.NewState("Knockout", KnockoutBegin);
    }

    void WalkBegin() {
        spriteAnimator.Play(an_Walk);
    }
    void WalkUpdate() {
        movementComponent.ConsumeInput(inputDir);
    }

    void TurnBegin() {
        spriteAnimator.Play(an_Turn);
    }
    void TurnUpdate() {
        movementComponent.ConsumeInput(0f);
    }
    void TurnExit() {
        TurnTowards(!movementComponent.IsFacingRight());
        inputDir *= -1;
    }

    void KnockoutBegin() {
        spriteAnimator.Play(an_Knockout);
        // Removing the movement component stops walking input during the knockout.
        Destroy(movementComponent);
        StartCoroutine(DestroyDelayedRoutine(delayBeforeDespawn));
    }

    bool ShouldTurnAround() {
        return movementComponent.IsBlockedForeward();
    }

    bool DoneTurning() {
        return spriteAnimator.IsDone();
    }

    bool WalkingOutOfRange() {
        if (!haveWalkRange) {
            return false;
        }

        // Measured along inputDir: spawn x 0, walkRange 3, inputDir -1 and x -3.5 give 3.5, so the
        // jogger turns.
        return (transform.position.x - spawnPosition.x) * inputDir > walkRange;
    }

    System.Collections.IEnumerator DestroyDelayedRoutine(float time) {
        // Collisions are disabled before the wait so the knocked-out jogger no longer interacts
        // during the delay.
        MakeNonColliding();
        yield return new WaitForSeconds(time);
        utilityFactory.SpawnAt(effectOnDestroy, transform.position);
        Destroy(gameObject);
    }

    public override void KillOff() {
        // Scores immediately but leaves destruction to the knockout coroutine, instead of the base
        // destroy.
        stateMachine.ForceTransitionTo(knockoutState);
        AddScore();
    }

    protected override void OnDrawGizmosSelected() {
        base.OnDrawGizmosSelected();
        if (haveWalkRange) {
            Vector3 pos = spawnPosition;
            // spawnPosition is zero until Start runs, so in the editor the range is drawn around
            // the current position.
            if (pos == Vector3.zero) {
                pos = transform.position;
            }
            Gizmos.DrawWireSphere(pos, walkRange);
        }
    }

}
