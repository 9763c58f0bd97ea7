using System;
using System.Collections;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// Base class for all players of the game that holds all core behaviors and functionalities
/// Such as killing off, growing and turning back into normal state
/// </summary>
public abstract class PlayerBase : Entity, IPlayer, IDamagable, IJumpoffTrigger, IStateMachineUser, ICheatDefiner, IInjectableObject
{
    /// <summary>
    /// State machine of the player that handles animations and movement
    /// should they be able to move or not.
    /// </summary>
    private StateMachine stateMachine;

    /// <summary>
    /// Component that handles all jumping and bouncing there is on the player
    /// </summary>
    [SerializeField] private JumpingComponent jumpingComponent = null;

    /// <summary>
    /// Component that handles the movement of the player. May be done with rb or however else you want to
    /// </summary>
    [SerializeField] private MovementComponent movementComponent = null;

    /// <summary>
    /// Component that handles the climbing of the player.
    /// Is used when a player is 'climbing' on a rope.
    /// </summary>
    [SerializeField] private ClimbingComponent climbingComponent = null;

    /// <summary>
    /// Pick ups components used for picking up items from the world
    /// </summary>
    [SerializeField] private PickupComponent pickupComponent = null;

    /// <summary>
    /// Component used for shooting inside player when in ABC suit mode.
    /// </summary>
    [SerializeField] private ShootingComponent shootingComponent = null;

    /// <summary>
    /// Component that allows playing checkpoint trigger particle system effect
    /// </summary>
    [SerializeField] private ParticleSystemComponent checkpointTriggerComponent = null;

    /// <summary>
    /// All settings that are bound to the player
    /// </summary>
    [SerializeField] private PlayerSettings settings = null;

    /// <summary>
    /// State machine's jumping state
    /// </summary>
    private StateMachine.State jumpingState;

    /// <summary>
    /// State machine's dying state
    /// </summary>
    private StateMachine.State dyingState;

    /// <summary>
    /// State machien's sliding state
    /// </summary>
    private StateMachine.State slidingState;

    private StateMachine.State growingState;

    private StateMachine.State shrinkingState;

    private StateMachine.State pickupState;

    /// <summary>
    /// Injectable soundLibrary for playing proper sounds
    /// </summary>
    private ISoundLibrary soundLibrary;

    /// <summary>
    /// Injectable GameInfo for checking score
    /// </summary>
    private IGameInfo gameInfo;

    /// <summary>
    /// Injectable LevelInfo for checking stuff related to current level
    /// </summary>
    private ILevelInfo levelInfo;

    /// <summary>
    /// Injectable UtilityFactory for spawning death PS
    /// </summary>
    private IUtilityFactory utilityFactory;

    /// <summary>
    /// Climb stamp of the player
    /// </summary>
    private float climbStamp;

    /// <summary>
    /// Animations reference for current state of the player
    /// </summary>
    private PlayerAnimationGroup animations;

    /// <summary>
    /// Collider of the player
    /// </summary>
    private CapsuleCollider2D collider;

    /// <summary>
    /// Frame timer stamp
    /// </summary>
    private float timerStamp;

    /// <summary>
    /// Picked up object
    /// </summary>
    private PickupObject pickupObject;

    /// <summary>
    /// Little bool to keep track of whether we picked stuff from the ground or while in mid air
    /// </summary>
    private bool prevStateIsSlide;

    /// <summary>
    /// State (Small, Fat, Flower)
    /// </summary>
    protected PlayerState state;

    /// <summary>
    /// Control lockage of the player
    /// </summary>
    protected PlayerLockedState lockedState;

    /// <summary>
    /// 'Event' for when the player gets killed off
    /// </summary>
    protected event Action Killed;

    /// <summary>
    /// Getting jump
    /// </summary>
    /// <returns></returns>
    protected abstract bool GetJump();

    /// <summary>
    /// Getting jump down
    /// </summary>
    /// <returns></returns>
    protected abstract bool GetJumpDown();

    /// <summary>
    /// Gets shoot
    /// </summary>
    /// <returns></returns>
    protected abstract float GetShoot();

    /// <summary>
    /// Getting horizontal
    /// </summary>
    protected abstract float GetHorizontal();

    /// <summary>
    /// Getting vertical
    /// </summary>
    protected abstract float GetVertical();

    #region Injects

    /// <summary>
    /// Start reads gameInfo, so this injection and the others must be done before Start runs, or
    /// Start throws on a null reference.
    /// </summary>
    [Inject]
    public ISoundLibrary InjectSoundLibrary
    {
        set
        {
            soundLibrary = value;
        }
    }

    [Inject]
    public IGameInfo InjectGameInfo
    {
        set
        {
            gameInfo = value;
        }
    }

    [Inject]
    public ILevelInfo InjectLevelInfo
    {
        set
        {
            levelInfo = value;
        }
    }

    [Inject]
    public IUtilityFactory InjectUtilityFactory
    {
        set
        {
            utilityFactory = value;
        }
    }

    #endregion

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    protected override void Awake()
    {
        //run base logic in awake
        base.Awake();

        // Establishing state machine
        stateMachine = new StateMachine("Player");

        // Setting up entities
        jumpingComponent.SetEntity(this);
        // Every component gets its owner in Awake because the transition checks set up in Start
        // call into these components.
        movementComponent.SetEntity(this);
        climbingComponent.SetEntity(this);
        pickupComponent.SetEntity(this);

        //Setting up animations
        animations = settings.AnimationsSmall;

        //Get collider
        collider = GetComponent<CapsuleCollider2D>();

        //Subscribe to pickup event
        pickupComponent.Pickup += OnPickup;
    }

    /// <summary>
    /// Receives an item we picked
    /// </summary>
    /// <param name="obj">Object we have picked</param>
    private void OnPickup(IPickupable obj)
    {
        //Get pickup object
        pickupObject = obj.GetPickupObject();

        //In case it's not none..
        if (pickupObject != PickupObject.None)
        {  
            //Set prev state to whether we jumped or stood on ground when grabbed stuff
            prevStateIsSlide = stateMachine.CurrentState.Name == "Sliding";

            //Move into picking up state
            stateMachine.ForceTransitionTo(pickupState);
        }
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods are called the first time.
    /// </summary>
    protected virtual void Start()
    {
        // States subscribing
        StateMachine.State standing = stateMachine.NewState("Standing", StandingEnter, StandingUpdate);
        // State names are also compared as strings in OnPickup and Update ("Sliding", "Climbing"),
        // so renaming a state here silently breaks those checks.
        StateMachine.State jumping = stateMachine.NewState("Jumping", JumpingEnter, JumpingUpdate);
        StateMachine.State crouchJumping = stateMachine.NewState("CrouchJumping", CrouchJumpEnter, CrouchJumpUpdate);
        StateMachine.State crouching = stateMachine.NewState("Crouching", CrouchingEnter, null, CrouchingExit);
        StateMachine.State sliding = stateMachine.NewState("Sliding", SlidingEnter);
        StateMachine.State dying = stateMachine.NewState("Dying", DyingEnter);
        StateMachine.State climbing = stateMachine.NewState("Climbing", ClimbEnter, ClimbUpdate, ClimbExit);
        StateMachine.State growing = stateMachine.NewState("Growing", GrowingEnter, GrowingUpdate);
        // Shrinking reuses GrowingUpdate, so the player can still move sideways while the shrink
        // animation plays.
        StateMachine.State shrinking = stateMachine.NewState("Shrinking", ShrinkingEnter, GrowingUpdate);
        // The pickup state only leaves through AwaitTimer, and it is entered only by force from
        // OnPickup.
        StateMachine.State pickingUp = stateMachine.NewState("HoldItem", HoldItemBegin, HoldItemUpdate);

        // Defining transitions...
        standing.AddTransition(ShouldStartClimbing, climbing);
        // TryStartJump is not a pure check: when it returns true it has already launched the jump
        // and played its sound.
        standing.AddTransition(TryStartJump, jumping);
        // Walking off a ledge enters jumping without a jump, so the fall animation and the later
        // landing go through the same path.
        standing.AddTransition(NotGrounded, jumping);

        // Leaving crouching runs CrouchingExit, so a crouch jump uses the full-size collider again
        // until it lands back in crouching.
        crouching.AddTransition(TryStartJump, crouchJumping);
        crouching.AddTransition(NotGrounded, crouchJumping);
        // Crouching next to a rope while holding down past -0.5 starts climbing downward.
        crouching.AddTransition(ShouldStartClimbingDown, climbing);
        // Sliding is reached only from crouching, whose exit has already restored the full-size
        // collider.
        sliding.AddTransition(TryStartJump, jumping);

        standing.AddTransition(CrouchRequested, crouching);
        // The enter and exit thresholds differ, so vertical input between -0.3 and 0 keeps the
        // current state; for example, -0.1 neither starts nor ends a crouch.
        crouching.AddTransition(CrouchRequestEnded, standing);

        jumping.AddTransition(IsGrounded, standing);
        jumping.AddTransition(ShouldStartClimbing, climbing);

        crouchJumping.AddTransition(IsGrounded, crouching);
        // Releasing down in mid-air turns a crouch jump into a normal jump, and that one lands in
        // standing.
        crouchJumping.AddTransition(CrouchRequestEnded, jumping);

        sliding.AddTransition(StoppedMoving, standing);

        crouching.AddTransition(ShouldSlide, sliding);

        // Climbing has only this exit, so leaving a rope always goes through standing.
        climbing.AddTransition(ShouldEndClimbing, standing);

        // Growing and shrinking hand back control once the sprite animator reports the animation
        // as done.
        growing.AddTransition(AnimationDone, standing);

        shrinking.AddTransition(AnimationDone, standing);

        // A jump cuts the grow or shrink animation short, but the new size and collider have
        // already been applied.
        growing.AddTransition(TryStartJump, jumping);

        shrinking.AddTransition(TryStartJump, jumping);

        // The pickup pose always ends in jumping, even on the ground; jumping then moves to
        // standing once IsGrounded is true.
        pickingUp.AddTransition(AwaitTimer, jumping);

        // Start!
        stateMachine.Start();

        // Getting jumping state
        jumpingState = jumping;

        // Label
        dyingState = dying;

        // These fields are set only in Start, so a forced transition through them before Start
        // runs would pass a null state.
        slidingState = sliding;

        growingState = growing;

        shrinkingState = shrinking;

        pickupState = pickingUp;

        //Get player state from gameInfo
        state = gameInfo.GetPlayerState();

        // Update animations
        UpdateAnimationsToState();
        UpdateColliderToState(state);
    }

    /// <summary>
    /// Fires when standing state returns
    /// </summary>
    private void StandingEnter()
    {

    }

    /// <summary>
    /// Standing state update
    /// </summary>
    private void StandingUpdate()
    {
        // Movement
        movementComponent.ConsumeInput(GetHorizontal());

        // Animating player
        if (StoppedMoving())
        {
            // The early return stops the walk animation from replacing idle in the same frame.
            spriteAnimator.Play(animations.Idle);

            return;
        }

        // Playing walk animation...
        spriteAnimator.Play(animations.Walk);
    }

    /// <summary>
    /// Jumping enter
    /// </summary>
    private void JumpingEnter()
    {
        spriteAnimator.Play(animations.Jump, true);
    }

    /// <summary>
    /// Jumping state update
    /// </summary>
    private void JumpingUpdate()
    {
        // Movement
        movementComponent.ConsumeInput(GetHorizontal());

        // Playing falling animation
        if (rigidbody.velocity.y < 0)
        {
            // Only a negative vertical speed switches to the fall animation; at exactly zero the
            // jump animation stays.
            spriteAnimator.Play(animations.Fall, true);
        }
    }

    /// <summary>
    /// Sprites are looked up by (int)state, so slidePickup and standingPickup need one entry per
    /// PlayerState value, in enum order.
    /// </summary>
    private void HoldItemBegin()
    {
        //Update timer stamp
        timerStamp = Time.time;

        //Play idle anim always
        spriteAnimator.Play(null, true);

        //Check whether we need to pick up from land or air
        if (prevStateIsSlide)
        {
            //Set sprite to proper pickup type
            spriteAnimator.Renderer.sprite = settings.slidePickup[(int)state];
        }

        else
        {
            //Set sprite to proper pickup type
            spriteAnimator.Renderer.sprite = settings.standingPickup[(int)state];
        }
    }

    /// <summary>
    /// prevStateIsSlide is fixed when the pickup begins and is not re-evaluated while the pose is
    /// held.
    /// </summary>
    private void HoldItemUpdate()
    {
        //Do not allow movement when picking items in place
        //reason is the floating nature of the upper half, but left half still being attached, causing issues
        //with skew when in the air..
        if (!prevStateIsSlide)
        {
            //Move as usual
            movementComponent.ConsumeInput(GetHorizontal());
        }
    }

    /// <summary>
    /// Crouch jumping enter
    /// </summary>
    private void CrouchJumpEnter()
    {
        spriteAnimator.Play(animations.CrouchJump, true);
    }

    /// <summary>
    /// Crouch jumping update
    /// </summary>
    private void CrouchJumpUpdate()
    {
        // Movement
        movementComponent.ConsumeInput(GetHorizontal());

        // Playing falling animation
        if (rigidbody.velocity.y < 0)
        {
            spriteAnimator.Play(animations.CrouchFall, true);
        }
    }

    /// <summary>
    /// Crouching state enter
    /// </summary>
    private void CrouchingEnter()
    {
        spriteAnimator.Play(animations.Crouch, true);

        // A crouch always uses the small collider, whatever size the player has.
        UpdateColliderToState(PlayerState.Normal);
    }

    /// <summary>
    /// Crouching exit
    /// </summary>
    private void CrouchingExit()
    {
        // Restores the collider of the real size; any exit from crouching, including a crouch jump
        // or a slide, goes through here.
        UpdateColliderToState(state);
    }

    /// <summary>
    /// Sliding leaves the collider alone, so it keeps the size restored by CrouchingExit.
    /// </summary>
    private void SlidingEnter()
    {
        spriteAnimator.Play(animations.Slide, true);
    }

    /// <summary>
    /// Dying enter
    /// </summary>
    private void DyingEnter()
    {
        //"Die" animation
        spriteAnimator.Play(animations.Die, true);

        //Play death sound
        soundLibrary.Play(PlayableSounds.PlayerDeath);

        //Spawn general dead PS around where we are
        utilityFactory.SpawnAt(SpawnableObjects.Death_PS, transform.position + 0.5f * Vector3.up);

        //End in 1 second
        StartCoroutine(DeathCoroutine());
    }

    /// <summary>
    /// Collision is turned off first so nothing can hit the body again during the one-second wait
    /// before it is destroyed.
    /// </summary>
    private IEnumerator DeathCoroutine()
    {
        MakeNonColliding();

        //Signal death
        Killed?.Invoke();

        // Killed has already fired, so listeners run a full second before the object is destroyed.
        yield return new WaitForSeconds(1f);

        //Destroy us, we're dead, no killing behind a corpse..
        Destroy(gameObject);
    }

    /// <summary>
    /// Climbing state enter
    /// </summary>
    private void ClimbEnter()
    {
        //Climb stamp
        climbStamp = Time.time;

        //Enter climbing mode climbing component gives player/caller- access to climb component
        //functions/information
        climbingComponent.EnterClimbingMode();

        //Change the layer to climb 
        gameObject.layer = settings.ClimbingLayer;

        //Make our camera go into climb mode
        levelInfo.GetCamera().SetInClimb(true);
    }

    /// <summary>
    /// Climb state update
    /// </summary>
    private void ClimbUpdate()
    {
        // Movement
        climbingComponent.ConsumeInput(GetVertical());

        // Horizontal guiding
        climbingComponent.ConsumeHorizontal(GetHorizontal());

        //Check if not moving
        if (StoppedMoving())
        {
            // The early return keeps the climb-move animation from replacing the idle one.
            spriteAnimator.Play(animations.ClimbIdle);

            return;
        }

        // Playing climbing
        spriteAnimator.Play(animations.ClimbMove);
    }

    /// <summary>
    /// Climb exit state
    /// </summary>
    private void ClimbExit()
    {
        //Exiting climbing mode
        climbingComponent.ExitClimbingMode();

        //Restoring layer
        gameObject.layer = settings.NormalLayer;

        //Exiting climbing mode
        levelInfo.GetCamera().SetInClimb(false);
    }

    /// <summary>
    /// Growing state enter
    /// </summary>
    private void GrowingEnter()
    {
        //Grow
        spriteAnimator.Play(animations.Growing, true);

        //Play sound
        soundLibrary.Play(PlayableSounds.StateUp);
    }

    /// <summary>
    /// Shrinking state enter
    /// </summary>
    private void ShrinkingEnter()
    {
        //Shrink
        spriteAnimator.Play(animations.Shrinking, true);

        //Shrink sound
        soundLibrary.Play(PlayableSounds.StateDown);
    }

    /// <summary>
    /// Growing state update
    /// </summary>
    private void GrowingUpdate()
    {
        // Movement
        movementComponent.ConsumeInput(GetHorizontal());
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool TryStartJump()
    {
        // Getting jumping result
        bool result = jumpingComponent.TryJump();

        // Only one sound plays per jump: the jump pad sound when the multiplier is above 1,
        // otherwise the normal jump sound.
        if (result)
        {
            if (jumpingComponent.JumpMultiplyer > 1)
            {
                // Play jump pad jump
                soundLibrary.Play(PlayableSounds.JumpPad);

                // Returns here so the normal jump sound is not played on top of the jump pad
                // sound.
                return result;
            }

            // Play player jump sound
            soundLibrary.Play(PlayableSounds.PlayerJump);
        }

        // Return
        return result;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool IsGrounded()
    {
        // Besides being a transition check, this is also what ends a jump.
        return jumpingComponent.IsGrounded();
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool NotGrounded()
    {
        // Used to enter the airborne states whenever ground contact is lost without a jump.
        return !IsGrounded();
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool CrouchRequested()
    {
        // Crouch start
        return GetVertical() < -0.3;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool CrouchRequestEnded()
    {
        // Crouch ended
        return GetVertical() >= 0;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool StoppedMoving()
    {
        // Stopped moving
        return rigidbody.velocity.magnitude < settings.StoppedMovingSpeed;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool ShouldSlide()
    {
        // Getting velocity
        return rigidbody.velocity.magnitude > settings.SpeedToSlide;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool ShouldStartClimbing()
    {
        // Getting climbing result
        return climbingComponent.CanClimb() && GetVertical() > 0.5f && Time.time - climbStamp > settings.ClimbCooldown;
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool ShouldStartClimbingDown()
    {
        // Getting climbing result
        return climbingComponent.CanClimb() && GetVertical() < -0.5f && Time.time - climbStamp > settings.ClimbCooldown;
    }

    /// <summary>
    /// State machine's transitino
    /// </summary>
    /// <returns></returns>
    private bool ShouldEndClimbing()
    {
        // Getting end climbing result
        return climbingComponent.ShouldExitClimb();
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool AnimationDone()
    {
        // Used as the exit for both growing and shrinking.
        return spriteAnimator.IsDone();
    }

    /// <summary>
    /// State machine's transition
    /// </summary>
    /// <returns></returns>
    private bool AwaitTimer()
    {
        // Compared against Time.time, so HoldItemFrameDuration is in seconds despite its name; for
        // example, 0.25 holds the pose for just over a quarter second.
        return Time.time - timerStamp > settings.HoldItemFrameDuration;
    }

    /// <summary>
    /// Update is called every frame, if the
    /// MonoBehaviour is enabled.
    /// </summary>
    protected virtual void Update()
    {
        // Jumping
        jumpingComponent.ConsumeInput(GetJumpDown() ? 1 : 0);
        // Jump input is fed in before the state machine updates, so TryStartJump sees this frame's
        // press.
        jumpingComponent.ConsumeJumpHeld(GetVertical());

        // Orientation and shooting run after the state update so they see this frame's state.
        stateMachine.Update();

        // Orientation
        UpdateOrientation();

        // Checking abc suit
        if (shootingComponent != null && state == PlayerState.ABCSuit)
        {
            // Get current state
            string currentState = stateMachine.CurrentState.Name;

            // Check disallowed states
            if (currentState != "Sliding" && currentState != "Climbing")
            {
                // Shooting
                shootingComponent.ConsumeInput(GetShoot());
            }
        }
    }

    /// <summary>
    /// Updates orientation of the player
    /// </summary>
    protected virtual void UpdateOrientation()
    {
        // Check for null rigidbody (may be in mid air due to jump of player's death)
        if (rigidbody == null)
        {
            return;
        }

        // The ±0.2 dead zone keeps the current facing while the player is nearly still. Flipping
        // localScale.x mirrors the whole object, children included.
        if (rigidbody.velocity.x < -0.2f)
        {
            // Move orientation to left
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (rigidbody.velocity.x > 0.2f)
        {
            // Move orientation to right
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Getting position of player
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPosition()
    {
        // This is the transform's world position, not the collider centre.
        return transform.position;
    }

    /// <summary>
    /// Subscribing to death event of player
    /// </summary>
    /// <param name="action"></param>
    public void SubscribeToOnDeath(Action action)
    {
        // Subscribe to killed event
        Killed += action;
    }

    /// <summary>
    /// Gets state machine
    /// </summary>
    /// <returns></returns>
    public StateMachine GetStateMachine()
    {
        // Returns state machine
        return stateMachine;
    }

    /// <summary>
    /// Trigger jumpoff event
    /// </summary>
    [Cheat]
    public void TriggerJumpoff()
    {
        // Execute jump off
        jumpingComponent.Jump();

        // Pitch depends on level info's score in row
        if (levelInfo != null)
        {
            // Play jump on sound
            soundLibrary.PlayWithPitch(PlayableSounds.JumpOn, 1f + (levelInfo.GetScoreInARow() - 1f) / 4f);
        }

        // Start jumping
        stateMachine.ForceTransitionTo(jumpingState);
    }

    /// <summary>
    /// Take damage and decrement state
    /// </summary>
    /// <param name="source"></param>
    public void TakeDamage(GameObject source)
    {
        // Check if player is sliding
        if (stateMachine.CurrentState == slidingState)
        {
            // Get damagable interface of source
            IDamagable damagable = source.GetComponent<IDamagable>();

            // While sliding, a source with IDamagable takes the damage instead of the player. A
            // source without it still costs the player a state.
            if (damagable != null)
            {
                // Damage interface
                damagable.TakeDamage(gameObject);

                // Returns so a successful slide hit does not also lower the player's state.
                return;
            }
        }

        // Lower state
        LowerState();
    }

    /// <summary>
    /// Cheat: Lowering state of the player, if poosible
    /// </summary>
    [Cheat]
    public void LowerState()
    {
        // Update state
        --state;

        // Check state
        if (state < PlayerState.Normal)
        {
            // Kill
            KillOff();

            // Returns so the shrink transition below does not replace the dying state that KillOff
            // just forced.
            return;
        }

        // Set to shrinking
        stateMachine.ForceTransitionTo(shrinkingState);

        // Make non colliding for X time
        StartCoroutine(MakeInvincibleFor(settings.InvulnerabilityDuration));

        // Update state
        UpdateAnimationsToState();

        // Update collider
        UpdateColliderToState(state);
    }

    /// <summary>
    /// Coroutine to make player non colliding for X amount of time
    /// </summary>
    /// <param name="time">Time in seconds to be non colliding for</param>
    /// <returns></returns>
    private IEnumerator MakeInvincibleFor(float time)
    {
        // Make non colliding
        MakeNonColliding();

        // Wait for given time
        yield return new WaitForSeconds(time);

        // Enable back collision
        gameObject.layer = stateMachine.CurrentState.Name == "Climbing" ? settings.ClimbingLayer : settings.NormalLayer;
    }

    /// <summary>
    /// Cheat: Increasing state of the player, if possible
    /// </summary>
    [Cheat]
    public void IncreaseState()
    {
        // Update state
        SetToState((PlayerState)Mathf.Min((int)state + 1, (int)PlayerState.ABCSuit));
    }

    /// <summary>
    /// Updates animations to current state
    /// </summary>
    protected void UpdateAnimationsToState()
    {
        // Switch state
        switch (state)
        {
            // The state values are matched by name here and used as numbers elsewhere (the pickup
            // sprite index, the clamp in IncreaseState), so reordering the enum affects both.
            case PlayerState.Normal:

                // Update size animations
                animations = settings.AnimationsSmall;

                break;

            case PlayerState.Facemask:

                // Update size animations
                animations = settings.AnimationsBig;

                break;

            case PlayerState.ABCSuit:

                // Update size animations
                animations = settings.AnimationsFireFlower;

                break;

            // An unhandled state keeps the previous animation group.
            default:

                // Unhandled state..
                break;
        }
    }

    /// <summary>
    /// Updates collider to state
    /// </summary>
    /// <param name="state">Player state</param>
    private void UpdateColliderToState(PlayerState state)
    {
        // Switch state
        switch (state)
        {
            // Also used by CrouchingEnter to force the small collider.
            case PlayerState.Normal:

                // Reset collider
                collider.offset = settings.SmallSizeColliderOffset;
                collider.size = settings.SmallSizeColliderSize;

                break;

            case PlayerState.Facemask:

                // Update collider for big size
                collider.offset = settings.BigSizeColliderOffset;
                collider.size = settings.BigSizeColliderSize;

                break;


            // The suit form shares the big collider with Facemask.
            case PlayerState.ABCSuit:

                // Update collider for big size
                collider.offset = settings.BigSizeColliderOffset;
                collider.size = settings.BigSizeColliderSize;

                break;

            // An unhandled state leaves the collider as it was.
            default:

                // Unhandled state..
                break;
        }
    }

    /// <summary>
    /// Sets state to state
    /// </summary>
    /// <param name="state"></param>
    public void SetToState(PlayerState state)
    {
        // Check state
        if (state > this.state)
        {
            // Set to state
            this.state = state;

            // Switching to growing state
            stateMachine.ForceTransitionTo(growingState);

            // Update state
            UpdateAnimationsToState();

            // Update collider
            UpdateColliderToState(this.state);
        }
    }

    /// <summary>
    /// Setting position of player
    /// </summary>
    /// <param name="pos"></param>
    public void SetPosition(Vector3 pos)
    {
        // Update position
        transform.position = pos;
    }

    /// <summary>
    /// Cheat: Killing off player
    /// </summary>
    [Cheat]
    public void KillOff()
    {
        // State machine dying state
        stateMachine.ForceTransitionTo(dyingState);
    }

    /// <summary>
    /// Subscribing to onGrounded event
    /// </summary>
    /// <param name="action"></param>
    public void SubscribeToOnGrounded(Action action)
    {
        // Action to Grounded
        jumpingComponent.Grounded += action;
    }

    /// <summary>
    /// Sets locked state
    /// </summary>
    /// <param name="lockedState"></param>
    public void SetLockedState(PlayerLockedState lockedState)
    {
        // Assign locked state
        this.lockedState = lockedState;
    }

    /// <summary>
    /// Getting player state
    /// </summary>
    /// <returns></returns>
    public PlayerState GetPlayerState()
    {
        // Gets player state
        return state;
    }

    /// <summary>
    /// Getting players's rigidody
    /// </summary>
    /// <returns></returns>
    public Rigidbody2D GetRigidbody()
    {
        // Returning rigidbody
        return rigidbody;
    }

    /// <summary>
    /// Getting player's capsule collider
    /// </summary>
    /// <returns></returns>
    public Collider2D GetCollider()
    {
        // Return collider
        return collider;
    }

    /// <summary>
    /// Method to trigger checkpoint burst
    /// </summary>
    public void TriggerCheckpointBurst()
    {
        // Triggering checkpoint component burst
        checkpointTriggerComponent.Play();
    }
}
