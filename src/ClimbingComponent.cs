/*
 * Lets the entity climb while it overlaps a trigger whose collider has an IClimbable component,
 * driving the rigidbody directly from input. EnterClimbingMode saves the gravity scale, then
 * zeroes gravity and velocity; ExitClimbingMode restores the saved scale, so the two calls must be
 * paired and SetEntity must run before either. CanClimb and ShouldExitClimb expose the trigger
 * flag and a below-contact flag so a caller can decide when to switch modes.
 */
using UnityEngine;

/// <summary>
/// Component that controls climbing on stuff which has the <see cref="IClimbable"/>-Tag.
/// </summary>
public class ClimbingComponent : MonoBehaviour, IInputConsumerComponent
{
    [SerializeField] private float climbingSpeed;
    [SerializeField] private float horizontalSpeed;

    private Entity entity;
    private bool inClimbTrigger;
    private float prevGravScale;
    private bool hitGroundCollider;

    public bool CanClimb() => inClimbTrigger;
    public bool ShouldExitClimb() => !inClimbTrigger || hitGroundCollider;

    public void ConsumeInput(float value)
    {
        // Replaces the whole velocity, so any horizontal speed is dropped; calling
        // ConsumeHorizontal afterwards keeps the vertical part set here.
        entity.Rigidbody.velocity = Vector3.up * value * climbingSpeed;
    }
    
    public void ConsumeHorizontal(float value)
    {
        entity.Rigidbody.velocity = new Vector2(value * horizontalSpeed, entity.Rigidbody.velocity.y);
    }

    public void SetEntity(Entity e)
    {
        entity = e;
    }

    public void EnterClimbingMode()
    {
        prevGravScale = entity.Rigidbody.gravityScale;
        entity.Rigidbody.gravityScale = 0;
        entity.Rigidbody.velocity = Vector3.zero;
        // Clears any ground contact seen before climbing started, since the flag is set only on
        // collision enter and is not cleared anywhere else.
        hitGroundCollider = false;
    }

    public void ExitClimbingMode()
    {
        entity.Rigidbody.gravityScale = prevGravScale;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<IClimbable>() != null)
        {
            inClimbTrigger = true;
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<IClimbable>() != null)
        {
            inClimbTrigger = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first contact point is tested: a contact below the object's pivot counts as
        // ground, e.g. pivot y 2.0 and contact y 1.5 sets the flag.
        if (transform.position.y > collision.GetContact(0).point.y)
        {
            hitGroundCollider = true;
        }
    }
}
