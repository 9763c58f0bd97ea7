/*
 * Implements buffered jumping on the entity's Rigidbody2D. ConsumeInput records the jump button,
 * and Update feeds it into a short press buffer, adds extra upward velocity while the jump is held
 * and still rising, and applies extra fall acceleration with a terminal-speed clamp. Ground
 * contacts from OnCollisionStay2D refresh a grounded buffer, and TryJump fires only when both
 * buffers are live, the cooldown has passed and the button was released since the last jump.
 * SetEntity must be called before Update runs.
 */
using System;
using UnityEngine;

/// <summary>
/// Add some basic jump functions to an <see cref="IInputConsumerComponent"/>. Ensures consistent and customizable jump-handling.
/// </summary>
public class JumpingComponent : MonoBehaviour, IInputConsumerComponent
{    
    [SerializeField] private float jumpHoldExtraVelocity = 0.05f;
    [SerializeField] private float groundedBuffer = 0.1f;
    [SerializeField] private float jumpPressedBuffer = 0.1f;
    [SerializeField] private float groundedCheckMaxAngle = 60f;

    [Header("Fall Regulation")]
    [SerializeField] private float terminalFallSpeed = -15f;
    [SerializeField] private float extraFallingForce = 0.3f;
    
    /// <summary>
    /// Scales jumpBaseVelocity in Jump; it is changed only through SetJumpMultiplyer.
    /// </summary>
    private float jumpBaseMultiplyer = 1f;

    private Entity entity;
    [Header("Jump")]
    [SerializeField] private float jumpBaseVelocity;
    [SerializeField] private float jumpCd;
    [SerializeField] private LayerMask collisionLayer;
    
    private float lastJumpStamp;
    protected bool isJumping;
    private bool brokeExtraForce;
    private bool samePressedAsLastJump;
    private Vector3 lastImpactNormal;

    private bool lastInput;
    private float jumpHeldValue;
    
    InputBuffer grounded;
    InputBuffer jumpPressed;
    private Collider2D lastFootCheck;
    
    public event Action Grounded;
    public float JumpMultiplyer => jumpBaseMultiplyer; 

    public void ConsumeInput(float value)
    {
        lastInput = (value > 0);
        // The re-jump lock is cleared only when the button is released, so holding the button
        // through a landing does not trigger another jump.
        if (samePressedAsLastJump && !lastInput)
        {
            samePressedAsLastJump = false;
        }
    }

    public void ConsumeJumpHeld(float val)
    {
        jumpHeldValue = val;
    }

    public void SetEntity(Entity e)
    {
        entity = e;
    }

    private void Awake()
    {
        jumpPressed = new InputBuffer(jumpPressedBuffer);
        grounded = new InputBuffer(groundedBuffer);
    }

    private void Update()
    {
        UpdateJump();
        UpdateFallRegulation();
    }

    private void UpdateJump()
    {
        // Set(false) leaves the timestamp alone, so a press stays valid for jumpPressedBuffer
        // seconds after the last frame it was held.
        jumpPressed.Set(lastInput);

        if (isJumping && !brokeExtraForce)
        {
            // Adds jumpHoldExtraVelocity per second while the jump is held; once the button is
            // released or upward speed is gone, brokeExtraForce stops the boost until the next
            // Jump.
            SetYVelocity(entity.Rigidbody.velocity.y + jumpHoldExtraVelocity * Time.deltaTime);
            if (jumpHeldValue <= 0 || entity.Rigidbody.velocity.y <= 0)
            {
                brokeExtraForce = true;
            }
        }
    }

    public bool IsGrounded()
    {
        // The cooldown hides the contact that is still present at takeoff, e.g. with jumpCd 0.2
        // and a jump at t=5.0, this stays false until after t=5.2.
        return grounded.Value && Time.time - lastJumpStamp > jumpCd;
    }

    public bool TryJump()
    {
        if (jumpPressed.Value && IsGrounded() && !samePressedAsLastJump)
        {
            Jump();
            return true;
        }
        return false;
    }

    public void SetJumpMultiplyer(float val)
    {
        jumpBaseMultiplyer = val;
    }

    public virtual void Jump()
    {
        SetYVelocity(jumpBaseVelocity * jumpBaseMultiplyer);
        lastJumpStamp = Time.time;
        
        // Clearing both buffers stops the same press or the same ground contact from producing a
        // second jump.
        jumpPressed?.Reset();
        grounded.Reset();
        
        isJumping = true;
        brokeExtraForce = false;
        samePressedAsLastJump = true;
        
        if (lastFootCheck != null)
        {
            IJumpAffected jumpAffected = lastFootCheck.GetComponent<IJumpAffected>();
            jumpAffected?.OnJump(this);
        }
    }

    private void UpdateFallRegulation()
    {
        float yVelocity = entity.Rigidbody.velocity.y;
        // Both checks use the speed read before the extra force is added; the clamp keeps x and
        // sets y to exactly terminalFallSpeed.
        if (yVelocity < 0)
        {
            entity.Rigidbody.velocity += Vector2.down * extraFallingForce * Time.deltaTime;
        }

        if (yVelocity < terminalFallSpeed)
        {
            entity.Rigidbody.velocity = new Vector2(entity.Rigidbody.velocity.x, terminalFallSpeed);
        }
    }

    private void SetYVelocity(float val)
    {
        entity.Rigidbody.velocity = new Vector2(entity.Rigidbody.velocity.x, val);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Angle between the first contact normal and up, in degrees: a flat floor gives 0 and a
        // wall gives 90, so with the default 60 only floor-like surfaces ground the entity.
        float angle = Mathf.Acos(Vector3.Dot(collision.GetContact(0).normal, Vector3.up)) * Mathf.Rad2Deg;
        if (angle < groundedCheckMaxAngle)
        {
            // OnLand fires only when the grounded buffer had already expired, i.e. on landing
            // rather than on every stay frame.
            if (!grounded.Value)
            {
                IJumpAffected jumpAffected = collision.gameObject.GetComponent<IJumpAffected>();
                jumpAffected?.OnLand(this);
            }
            grounded.Set();
            lastFootCheck = collision.collider;

            Grounded?.Invoke();
            // isJumping stays true during the cooldown so the takeoff contact does not end the
            // hold boost.
            if (Time.time - lastJumpStamp > jumpCd)
            {
                isJumping = false;
            }
        }
    }
}

/// <summary>
/// Reports true for bufferDuration seconds after the last Set, e.g. with duration 0.1 and a Set at
/// t=3.00, Value stays true until t=3.10.
/// </summary>
public class InputBuffer
{
    /// <summary>
    /// The start value of -10 keeps Value false at startup as long as bufferDuration is under 10
    /// seconds.
    /// </summary>
    private float lastTrueTimestamp = -10f;

    private float bufferDuration;
    public bool Value => Time.time - lastTrueTimestamp <= bufferDuration;

    public InputBuffer(float bufferDuration)
    {
        this.bufferDuration = bufferDuration;
    }
    public void Set(bool val = true)
    {
        if (val)
        {
            lastTrueTimestamp = Time.time;
        }
    }

    public void Reset()
    {
        lastTrueTimestamp = -10f;
    }
}
