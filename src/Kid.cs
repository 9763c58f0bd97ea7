/*
 * Walking enemy driven by a state machine. It walks until a raycast finds something in front, then
 * plays a fall animation, turns non-colliding and, when that animation ends, cries. KillOff
 * bypasses this by forcing a Knockout state that has no exits; that state drops the movement
 * component, waits delayBeforeDespawn, spawns an effect and destroys the object. Start must run
 * the base first and then hand this entity to the movement component.
 */
using UnityEngine;

public class Kid : Enemy, IInjectableObject
{
    [SerializeField] private MovementComponent movementComponent = default;

    [SerializeField] private SpriteAnimation an_Walk = default;
    [SerializeField] private SpriteAnimation an_Knockout = default;
    [SerializeField] private SpriteAnimation an_fall = default;
    [SerializeField] private SpriteAnimation an_cry = default;
    [SerializeField] private SpawnableObjects effectOnDestroy = default;
    [SerializeField] private LayerMask layerMask = default;

    private IUtilityFactory utilityFactory;
    [Inject]
    public IUtilityFactory InjectUtilityFactory { set { utilityFactory = value; } }

    private StateMachine.State knockoutState;

    [SerializeField] private float delayBeforeDespawn = 1f;
    [SerializeField] private float hitDistance = 0.1f;

    protected override void Start()
    {
        base.Start();
        movementComponent.SetEntity(this);
    }

    protected override void SetupStateMachine()
    {
        // Walk -> Fall -> Crying
        StateMachine.State walkState = stateMachine.NewState("Walk", WalkBegin, WalkUpdate);
        // Knockout is kept in a field because only KillOff reaches it, through a forced
        // transition.
        knockoutState = stateMachine.NewState("Knockout", KnockoutBegin);
        StateMachine.State fallState = stateMachine.NewState("Fall", FallBegin);
        StateMachine.State cryingState = stateMachine.NewState("Crying", CryingBegin);

        walkState.AddTransition(ForwardBlocked, fallState);
        fallState.AddTransition(AnimationDone, cryingState);
    }

    private void WalkBegin()
    {
        spriteAnimator.Play(an_Walk);
    }

    private void WalkUpdate()
    {
        // Called on each update while walking; a constant input of 1 keeps it moving.
        movementComponent.ConsumeInput(1);
    }

    private void FallBegin()
    {
        spriteAnimator.Play(an_fall);
        MakeNonColliding();
    }
    private void CryingBegin()
    {
        spriteAnimator.Play(an_cry);
    }

    private bool AnimationDone()
    {
        return spriteAnimator.IsDone();
    }

    private bool ForwardBlocked()
    {
        // Triggers are excluded, so only solid colliders on layerMask count as blocking.
        ContactFilter2D fil = default;
        fil.useTriggers = false;
        fil.SetLayerMask(layerMask);
        System.Collections.Generic.List<RaycastHit2D> list = new System.Collections.Generic.List<RaycastHit2D>();
        // The ray starts one unit left of the Kid and runs hitDistance further left; with the
        // default 0.1 any hit between 1 and 1.1 units out counts.
        if (Physics2D.Raycast(transform.position + Vector3.left, Vector2.left, fil, list, hitDistance) > 0)
        {
            return true;
        }
        return false;
    }

    private void KnockoutBegin()
    {
        spriteAnimator.Play(an_Knockout);
        Destroy(movementComponent);
        StartCoroutine(DestroyDelayedRoutine(delayBeforeDespawn));
    }

    private System.Collections.IEnumerator DestroyDelayedRoutine(float time)
    {
        MakeNonColliding();

        yield return new WaitForSeconds(time);
        utilityFactory.SpawnAt(effectOnDestroy, transform.position);
        Destroy(gameObject);
    }

    public override void KillOff()
    {
        stateMachine.ForceTransitionTo(knockoutState);
        AddScore();
    }
}
