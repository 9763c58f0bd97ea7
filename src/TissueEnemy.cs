/*
 * Enemy that drops things. Entering Drop plays an animation and, after delayBeforeSpawn, spawns
 * toSpawn at offset from itself and plays a toss sound. TakeDamage forces Death, which turns the
 * enemy non-colliding and plays the death animation; when that finishes, the state machine moves
 * on to Drop.
 */
using UnityEngine;

public class TissueEnemy : Enemy, IInjectableObject
{
    [SerializeField] private SpawnableObjects toSpawn = default;
    [SerializeField] private float delayBeforeSpawn = 1f;
    [SerializeField] private Vector3 offset = default;
    [SerializeField] private SpriteAnimation an_Drop = default;
    [SerializeField] private SpriteAnimation an_Death = default;

    private IUtilityFactory factory;
    [Inject]
    public IUtilityFactory InjectUtilityFactory { set { factory = value; } }

    private System.Collections.IEnumerator SpawningRoutine()
    {
        yield return new WaitForSeconds(delayBeforeSpawn);

        // The position is read after the delay, so the spawn follows any movement made in the
        // meantime.
        factory.SpawnAt(toSpawn, transform.position + offset);
        soundLibrary.Play(PlayableSounds.TissueDudeToss);
    }

    protected override void SetupStateMachine()
    {
        StateMachine.State enter = stateMachine.NewState("Enter");
        StateMachine.State dropState = stateMachine.NewState("Drop", DropEnter);
        // The fourth argument registers DeathExit, so KillOff runs when Death is left.
        var deathState = stateMachine.NewState("Death", DeathEnter, null, DeathExit);

        enter.AddTransition(True, dropState);

        dropState.AddTransition(AnimationDone, dropState);
        deathState.AddTransition(AnimationDone, dropState);

        this.deathState = deathState;
    }

    public override void TakeDamage(GameObject source)
    {
        stateMachine.ForceTransitionTo(deathState);
    }

    private void DeathEnter()
    {
        spriteAnimator.Play(an_Death);
        MakeNonColliding();
    }

    private void DeathExit()
    {
        KillOff();
    }

    private void DropEnter()
    {
        spriteAnimator.Play(an_Drop);
        StartCoroutine(SpawningRoutine());
    }

    private bool AnimationDone()
    {
        return spriteAnimator.IsDone();
    }

    private StateMachine.State deathState = default;

    private bool True()
    {
        return true;
    }
}
