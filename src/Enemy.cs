/*
 * Base for enemies driven by a StateMachine. Awake creates it, Start lets the subclass add states
 * in SetupStateMachine and then starts it, and Update steps it only while the player is within
 * activationRange or when the range is disabled. Player contacts go through CheckDamage: a stomp
 * from above or an overlap with the head collider damages the enemy and bounces the player, and
 * any other contact hurts the player. Default damage kills at once, and KillOff adds scoreToAdd
 * and destroys the object.
 */
using NaughtyAttributes;
using UnityEngine;

public abstract class Enemy : Entity, IStateMachineUser, IInjectableObject, IDamagable {
    [SerializeField] private string stateMachineName = "Enemy";
    [SerializeField] private bool useActivationRange = true;
    [SerializeField] int scoreToAdd;
    [SerializeField] protected float activationRange;
    /// <summary>
    /// In degrees, measured from straight up; CheckDamage and Boss compare the player's direction
    /// against it.
    /// </summary>
    [SerializeField] protected float jumpedOnAngleCheck = 70;
    [SerializeField] private Collider2D headJumpCollider;
    protected ILevelInfo levelInfo;
    [Inject] public ILevelInfo InjectLevelInfo { set { levelInfo = value; } }
    protected ISoundLibrary soundLibrary;
    [Inject] public ISoundLibrary InjectSoundLibrary { set { soundLibrary = value; } }
    protected IGameInfo gameInfo;
    [Inject] public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    protected StateMachine stateMachine;

    protected abstract void SetupStateMachine();

    protected override void Awake() {
        base.Awake();
        stateMachine = new StateMachine(stateMachineName);
    }

    /// <summary>
    /// Subclasses that override must call this so the state machine exists and starts; Jogger calls
    /// it first and Boss last.
    /// </summary>
    protected virtual void Start() {
        SetupStateMachine();
        stateMachine.Start();
    }

    public void Update() {
        if (IsInActivationRange()) {
            stateMachine.Update();
        }
        else if (useActivationRange && rigidbody != null) {
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
        }
    }

    public StateMachine GetStateMachine() {
        return stateMachine;
    }

    protected bool AnimationFinished() {
        return spriteAnimator.IsDone();
    }
    protected void AddScore() {
        levelInfo.AddScore(scoreToAdd, transform.position);
    }
    protected bool IsInActivationRange() {
        return !useActivationRange || Vector3.Distance(transform.position, levelInfo.GetPlayerPosition()) < activationRange;
    }

    protected virtual void OnCollisionEnter2D(Collision2D collision) {
        CheckDamage(collision.transform);
    }

    /// <summary>
    /// Returns true for any player contact, whether the enemy or the player took the damage, and
    /// false when the transform has no IPlayer.
    /// </summary>
    protected bool CheckDamage(Transform t) {
        var player = t.GetComponent<IPlayer>();
        if (player != null) {
            float angle = Mathf.Acos(Vector3.Dot((player.GetPosition() - transform.position).normalized, Vector3.up)) * Mathf.Rad2Deg;
            bool hit = headJumpCollider != null && headJumpCollider.bounds.Intersects(player.GetCollider().bounds);
            if ((angle < jumpedOnAngleCheck && player.GetRigidbody().velocity.y < 0) || hit) {
                TakeDamage(t.gameObject);
                player.TriggerJumpoff();
                return true;
            }
            player.TakeDamage(gameObject);
            StartCoroutine(gameInfo.SetMaterialTemp(spriteAnimator.Renderer, 1, 8));
            return true;
        }
        return false;
    }
    protected virtual void OnDrawGizmosSelected() {
        if (useActivationRange) {
            Gizmos.color = Color.white;
            Gizmos.DrawWireSphere(transform.position, activationRange);
        }
    }

    /// <summary>
    /// Any damage source kills outright unless a subclass overrides this.
    /// </summary>
    public virtual void TakeDamage(GameObject source) {
        KillOff();
    }
    public void SubscribeToOnDeath(System.Action action) {
        Destroyed += action;
    }

    public virtual void KillOff() {
        AddScore();
        Destroy(gameObject);
    }
}
