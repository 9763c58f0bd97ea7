/*
 * Applies horizontal input to the entity's Rigidbody2D on each ConsumeInput call. It adds input
 * times moveVelocity to the velocity, then either clamps x speed to moveMaxSpeed while input is
 * held or multiplies it by drag. Recent collision normals from OnCollisionStay2D let it ignore
 * input that pushes into a near-vertical wall. Optional walk-off checks use overlap boxes ahead
 * and behind to report when one side lacks ground. SetEntity must run first because it caches the
 * rigidbody.
 */
using UnityEngine;

/// <summary>
/// Add some basic movement functions to an <see cref="Entity"/>, Ensures consistent and customizable movement-handling.
/// </summary>
public class MovementComponent : MonoBehaviour, IInputConsumerComponent
{
    [Header("Movement")]
    [SerializeField] private float moveVelocity = 100f;
    [SerializeField] protected float moveMaxSpeed = 3f;
    [SerializeField] protected float drag = 0.8f;
    
    [Header("WalkOff Regulation")]
    [SerializeField] protected bool checkWalkOff = false;
    [SerializeField] private Transform forwardCheck;
    [SerializeField] private Transform backwardsCheck;
    [SerializeField] private Vector2 walkOffCheckSize;
    [SerializeField] private LayerMask collisionLayer;

    [Header("Debug")]
    [SerializeField] private bool debugImpactNormal;
    [SerializeField] private bool debugMoveDirection;

    private Entity entity;
    protected Rigidbody2D rigidbody;
    protected SpriteAnimator animator;

    protected float verticalInput;

    private bool blockedForward;
    private bool blockedBackward;

    private float impactStamp;
    private Vector3 lastImpactNormal;
    
    private Vector3 diagonalRight;
    private Vector3 diagonalDownRight;

    void Start()
    {
        diagonalRight = new Vector3(1f, 1f, 0).normalized;
        diagonalDownRight = new Vector3(1f, -1f, 0).normalized;
    }

    public void ConsumeInput(float value)
    {
        UpdateMovement(value);
        if(checkWalkOff)
        {
            UpdateWalkOff();
        }
    }

    public void SetEntity(Entity e)
    {
        entity = e;
        rigidbody = entity.Rigidbody;
    }

    private void UpdateMovement(float inputX)
    {
        // Kinematic and static bodies are left untouched.
        if (rigidbody.bodyType != RigidbodyType2D.Dynamic)
        {
            return;
        }

        Vector3 right = Vector3.right;

        Vector2? impactNormal = GetImpactNormal();
        Vector2 moveForce = inputX * right * moveVelocity;
        // An absolute dot above 0.9 means the normal is within about 26 degrees of horizontal,
        // i.e. a wall; the XOR is true when the input points against the normal, e.g. a wall on
        // the right has a normal with negative x, so input of +1 returns here and makes no change.
        if (impactNormal != null && Mathf.Abs(Vector2.Dot(impactNormal.Value, Vector2.right)) > 0.9 
                                 && impactNormal.Value.x > 0 ^ inputX > 0)
        {
            return;
        }

        rigidbody.velocity = rigidbody.velocity + moveForce;

        float currentSpeedX = rigidbody.velocity.x;
        float capSpeedX = moveMaxSpeed;
        // Clamps only while input is nonzero; otherwise drag decays the speed each call, e.g. x
        // speed 4 with cap 3 becomes 3 while input is held, and 4 × 0.8 = 3.2 with no input.
        if (Mathf.Abs(currentSpeedX) > capSpeedX && Mathf.Abs(inputX) > 0)
        {
            rigidbody.velocity = new Vector2(currentSpeedX > 0 ? capSpeedX : -capSpeedX, rigidbody.velocity.y);
        }
        else
        {
            rigidbody.velocity = new Vector2(currentSpeedX * drag, rigidbody.velocity.y);
        }
    }

    private void UpdateWalkOff()
    {
        blockedForward = false;
        blockedBackward = false;

        int collisionCount = 0;
        Collider2D[] overlaps = Physics2D.OverlapBoxAll(forwardCheck.position, walkOffCheckSize, 0f, collisionLayer);

        foreach (var coll in overlaps)
        {
            if (!coll.isTrigger)
            {
                collisionCount++;   
            }
        }
        // Exactly one solid collider counts as clear ground; zero (a drop) or more than one both
        // mark the side as blocked.
        blockedForward = collisionCount != 1;

        collisionCount = 0;
        overlaps = Physics2D.OverlapBoxAll(backwardsCheck.position, walkOffCheckSize, 0f, collisionLayer);

        foreach (var coll in overlaps)
        {
            if (!coll.isTrigger)
            {
                collisionCount++;   
            }
        }
        blockedBackward = collisionCount != 1;
    }

    public bool IsBlockedForeward()
    {
        // True only when the forward side alone is flagged; if both sides are flagged, both
        // queries return false.
        return checkWalkOff && blockedForward && !blockedBackward;
    }

    public bool IsBlockedBackward()
    {
        return checkWalkOff && !blockedForward && blockedBackward;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        if (checkWalkOff)
        {
            Gizmos.DrawWireCube(forwardCheck.position, walkOffCheckSize);
            Gizmos.DrawWireCube(backwardsCheck.position, walkOffCheckSize);
        }
    }

    public bool IsFacingRight() => transform.localScale.x > 0;

    private Vector2? GetImpactNormal()
    {
        // A normal counts only if a stay event arrived within the last fixed timestep, so old
        // contacts are ignored.
        if (Time.time - impactStamp < Time.fixedDeltaTime)
        {
            return lastImpactNormal;
        }
        return null;
    }
    
    private void OnCollisionStay2D(Collision2D collision)
    {
        impactStamp = Time.time;
        
        // Only the first contact's normal is kept.
        lastImpactNormal = collision.contacts[0].normal;
        if (debugImpactNormal)
        {
            Debug.DrawLine(transform.position, transform.position + lastImpactNormal, Color.green, 2f);
        }
    }
}
