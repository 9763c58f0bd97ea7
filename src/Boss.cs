/*
 * Runs a two-stage boss fight as a state machine built on Enemy. In stage one the boss idles until
 * the player comes near. It then plays an intro that fills the vomit area, and afterwards walks
 * between the arena bounds, turning at each side. ApplyDamage lowers health from player stomps or
 * the weakspot's Trigger. When health reaches zero in stage one, ApplyDamage forces the
 * transformation, which resets health to stage2Health and loops through fly to a side, climb,
 * vomit while crossing, descend, flex and chop a platform that releases a flying enemy. Reaching
 * zero in stage two forces the death state, whose exit loads the next scene.
 */
using System.Collections;
using UnityEngine;

public class Boss : Enemy, IBoss, ICheatDefiner {
    [SerializeField] int startHealth = 10;
    /// <summary>
    /// Applied only when the transformation animation ends; GetMaxHealth keeps reporting
    /// startHealth.
    /// </summary>
    [SerializeField] int stage2Health;

    [SerializeField] MovementComponent movementComponent;
    [SerializeField] ClimbingComponent climbingComponent;

    [SerializeField] string sceneToLoadOnDefeat;

    /// <summary>
    /// Positive means heading toward bossAreaRangePosX, which is the bound SideReached checks;
    /// turns negate it and stage-two states reassign it.
    /// </summary>
    [SerializeField] float inputDir = 1;
    /// <summary>
    /// ReachedCeiling and ReachedFloor compare the boss's y with these, and floorHeight + 1 also
    /// decides whether the vomit stream fills the vomit area.
    /// </summary>
    [SerializeField] float ceilHeight = 20f;
    [SerializeField] float floorHeight;

    /// <summary>
    /// x bounds of the arena: SideReached tests against one of them by the sign of inputDir, and
    /// IsRightSide divides by their difference, so PosX must be greater than NegX.
    /// </summary>
    [SerializeField] float bossAreaRangeNegX;
    [SerializeField] float bossAreaRangePosX;

    [SerializeField] SpriteRenderer vomit;

    [SerializeField] Vector2 vomitOffset;
    [SerializeField] LayerMask vomitLayerMask;

    [SerializeField] SpriteAnimation an_Walk;
    [SerializeField] SpriteAnimation an_Turn;
    [SerializeField] SpriteAnimation an_Hurt;
    [SerializeField] SpriteAnimation an_Intro;
    [SerializeField] SpriteAnimation an_Transform;
    [SerializeField] SpriteAnimation an_Fly;
    [SerializeField] SpriteAnimation an_Flex;
    [SerializeField] SpriteAnimation an_Chop;
    [SerializeField] SpriteAnimation an_Death;
    [SerializeField] SpriteAnimation an_Idle;
    [SerializeField] GameObject hurtParticles;

    [SerializeField] GameObject platformsS1;
    [SerializeField] GameObject platformsS2;
    [SerializeField] SpawnableObjects objectToSpawn;
    [SerializeField] Transform spawnPointRight;
    [SerializeField] Transform spawnPointLeft;
    [SerializeField] Weakspot weakspot;
    [SerializeField] VomitArea vomitArea;

    [SerializeField] GameObject punchObject;

    [SerializeField] float mutationShakeDuration;
    [SerializeField] float mutationShakeMagnitude;

    [SerializeField] float punchDelay;
    [SerializeField] float punchDuration;

    [SerializeField] SpriteAnimator wingsAnimator;
    [SerializeField] SpriteAnimation an_WingsIdle;
    [SerializeField] SpriteAnimation an_WingsFly;

    [SerializeField] string stage2SortingLayer;

    [SerializeField] SpriteAnimator platformRightAnimator;
    [SerializeField] SpriteAnimator platformLeftAnimator;

    [SerializeField] SpriteAnimation an_PlatformWarning;
    [SerializeField] SpriteAnimation an_PlatformEffect;
    [SerializeField] CapsuleCollider2D collider;

    [SerializeField] GameObject virusEnemyPrefab;

    [SerializeField] Vector3 spawnOffset;

    [SerializeField] Speechbubble speechbubble;

    /// <summary>
    /// Captured in Start before any stage-two state swaps layers, so flexing can restore the body
    /// and wings to it.
    /// </summary>
    string normalSortingLayer;

    int health;

    [Inject] public IGameMode InjectGameMode { set { gameMode = value; } }
    IGameMode gameMode;

    [Inject] public IUtilityFactory InjectFactory { set { utilityFactory = value; } }
    IUtilityFactory utilityFactory;

    /// <summary>
    /// Starts false and first becomes true when the stage-one intro ends. No stage-two state sets
    /// it back to true, so after the transformation only TakeInstantDamage lowers health and every
    /// body collision hurts the player.
    /// </summary>
    bool damagable;

    /// <summary>
    /// Kept as fields because ApplyDamage and KillOff jump to these states with ForceTransitionTo;
    /// no transition leads into them.
    /// </summary>
    StateMachine.State s1_hurtState;
    StateMachine.State s2_intro;
    StateMachine.State deathState;

    public enum Stage {
        Stage1, Stage2
    }
    private Stage stage;

    /// <summary>
    /// hitBossInS2 is set by any non-lethal stage-two hit and never cleared. firstStageOfS2 is true
    /// from the end of the transformation until the first chop finishes. The speech bubble shows on
    /// descent only when both are false.
    /// </summary>
    bool hitBossInS2;
    bool firstStageOfS2;

    /// <summary>
    /// Fired after every health change, including the initial assignment in Start and the reset to
    /// stage2Health.
    /// </summary>
    event System.Action HealthChanged;

    /// <summary>
    /// Health is set before base.Start builds and starts the state machine, so states and listeners
    /// never see an unset value.
    /// </summary>
    protected override void Start() {
        health = startHealth;
        HealthChanged?.Invoke();

        movementComponent.SetEntity(this);
        climbingComponent.SetEntity(this);
        weakspot.Trigger += TakeInstantDamage;
        normalSortingLayer = spriteAnimator.Renderer.sortingLayerName;
        levelInfo.SetStopAddingScore(true);
        base.Start();
    }


    #region StateMachine
    /// <summary>
    /// Stage two loops transition, fly up, flomit, fly down, flex and chop, then returns to
    /// transition until ApplyDamage forces death.
    /// </summary>
    protected override void SetupStateMachine() {
        var s1_Idle = stateMachine.NewState("S1 Idle", S1_idleBegin);
        var s1_intro = stateMachine.NewState("S1 Intro", S1_IntroBegin, S1_IntroUpdate, S1_IntroExit);
        var s1_walk = stateMachine.NewState("S1 Walk", S1_WalkBegin, S1_WalkUpdate);
        var s1_turn = stateMachine.NewState("S1 Turn", S1_TurnBegin, S1_TurnUpdate, S1_TurnExit);
        var s1_hurt = stateMachine.NewState("S1 Hurt", S1_HurtBegin, null, S1_HurtExit);

        var s2_intro = stateMachine.NewState("S2 Intro", S2_IntroBegin, null, S2_IntroExit);
        
        var s2_transition = stateMachine.NewState("S2 Transition", S2_TransitionBegin, S2_transitionUpdate, S2_TransitionExit);

        var s2_flyUp = stateMachine.NewState("S2 Fly Up", S2_FlyUpBegin, S2_FlyUpUpdate);
        var s2_flomit = stateMachine.NewState("S2 Flomiting", S2_FlomitBegin, S2_FlomitUpdate);
        var s2_flyDown = stateMachine.NewState("S2 Fly Down", S2_FlyDownBegin, S2_FLyDownUpdate, S2_FlyDownExit);
        var s2_flex = stateMachine.NewState("S2 Flexing", S2_FlexBegin, null, S2_FlexExit);
        var s2_chop = stateMachine.NewState("S2 Chop", S2_ChopBegin, null, S2_ChopExit);
        var s_death = stateMachine.NewState("Death", DeathBegin, DeathUpdate, DeathExit);

        // Has no callbacks; leaving the death state for it is what runs DeathExit once the death
        // animation finishes.
        var empty = stateMachine.NewState("Empty");

        s1_Idle.AddTransition(PlayerInActivationRange, s1_intro);

        s1_walk.AddTransition(SideReached, s1_turn);

        s1_turn.AddTransition(AnimationDone, s1_walk);
        s1_turn.AddTransition(AnimationDone, s1_walk);

        s1_intro.AddTransition(AnimationDone, s1_walk);

        s1_hurt.AddTransition(AnimationDone, s1_walk);

        s2_intro.AddTransition(AnimationDone, s2_transition);

        //enter first side of boss arena
        s2_transition.AddTransition(SideReached, s2_flyUp);

        //hit ceiling
        s2_flyUp.AddTransition(ReachedCeiling, s2_flomit);
        // position for spit spawn
        s2_flomit.AddTransition(SideReached, s2_flyDown);
        //fly down
        s2_flyDown.AddTransition(ReachedFloor, s2_flex);
        //flex arms at floor
        s2_flex.AddTransition(AnimationDone, s2_chop);
        //chop arms at enemy platform
        s2_chop.AddTransition(AnimationDone, s2_transition);

        s_death.AddTransition(AnimationDone, empty);

        this.s1_hurtState = s1_hurt;
        this.s2_intro = s2_intro;
        this.deathState = s_death;
    }

    #region S1
    void S1_idleBegin() {
        spriteAnimator.Play(an_Idle);
    }

    void S1_WalkBegin() {
        spriteAnimator.Play(an_Walk);
    }
    void S1_WalkUpdate() {
        movementComponent.ConsumeInput(inputDir);
    }

    void S1_TurnBegin() {
        spriteAnimator.Play(an_Turn);
    }
    /// <summary>
    /// Zero input keeps the boss in place while the turn animation plays.
    /// </summary>
    void S1_TurnUpdate() {
        movementComponent.ConsumeInput(0f);
    }
    /// <summary>
    /// Runs after the turn animation, so the flip and reversed direction take effect as walking
    /// resumes. For example, with inputDir 1 and x past PosX, inputDir becomes -1 and SideReached
    /// then waits for x below NegX.
    /// </summary>
    void S1_TurnExit() {
        TurnTowards(!movementComponent.IsFacingRight());
        inputDir *= -1;
        soundLibrary.Play(PlayableSounds.BossSmallCharge);
    }
    /// <summary>
    /// Clearing damagable makes further stomps during the hurt animation hurt the player instead of
    /// counting.
    /// </summary>
    void S1_HurtBegin() {
        spriteAnimator.Play(an_Hurt);
        hurtParticles.SetActive(true);
        damagable = false;
        movementComponent.ConsumeInput(0f);
    }
    void S1_IntroBegin() {
        spriteAnimator.Play(an_Intro);
        soundLibrary.Play(PlayableSounds.SmallBossPuke);
    }
    void S1_IntroUpdate() {
        // Called every frame of the intro, so the amount added depends on how many frames the
        // intro animation lasts.
        vomitArea.AddVomit(0.3f);
    }
    void S1_IntroExit() {
        damagable = true;
    }

    void S1_HurtExit() {
        hurtParticles.SetActive(false);
        damagable = true;
    }
    #endregion

    #region S2
    /// <summary>
    /// Faces away from the player and points inputDir away: with the player to the right, inputDir
    /// becomes -1. S2_TransitionBegin then reassigns it.
    /// </summary>
    void S2_IntroBegin() {
        damagable = false;
        levelInfo.GetCamera().StartShake(mutationShakeDuration, mutationShakeMagnitude);
        var playerIsRight = (levelInfo.GetPlayerPosition() - transform.position).x > 0;
        TurnTowards(!playerIsRight);
        inputDir = playerIsRight ? -1 : 1;
        soundLibrary.Play(PlayableSounds.BossTransformation);
        spriteAnimator.Play(an_Transform);
        MakeNonColliding();
    }
    void S2_IntroExit() {
        // Health is refilled only here, after the transform animation, not in ApplyDamage.
        health = stage2Health;
        HealthChanged?.Invoke();
        if (platformsS1 != null) {
            platformsS1.SetActive(false);
        }
        firstStageOfS2 = true;
    }
    //drive to left or right of the small-x ability arena
    void S2_TransitionBegin() {
        spriteAnimator.Play(an_Fly);
        wingsAnimator.gameObject.SetActive(true);
        wingsAnimator.Renderer.sortingLayerName =
            normalSortingLayer;
        // Wings stay on the normal layer with order -2 while the boss drives to a side.
        wingsAnimator.Renderer.sortingOrder = -2;
        wingsAnimator.Play(an_WingsIdle);
        // Heads toward the bound on the half the boss already occupies, e.g. right half gives
        // inputDir 1, so SideReached waits for x above bossAreaRangePosX.
        inputDir = IsRightSide() ? 1 : -1;
        TurnTowards(!IsRightSide());
    }
    void S2_transitionUpdate() {
        movementComponent.ConsumeInput(inputDir);
    }
    void S2_TransitionExit() {
        // Runs on every cycle; enabling an already active object again changes nothing.
        if (platformsS2 != null) {
            platformsS2.SetActive(true);
        }
    }
    void S2_FlyUpBegin() {
        // Reversing here makes the flomit state cross toward the opposite bound. For example,
        // arriving at the right edge with inputDir 1, it becomes -1 and flomiting ends once x
        // drops below NegX.
        inputDir *= -1;
        TurnTowards(inputDir < 0);
        climbingComponent.EnterClimbingMode();

        wingsAnimator.Play(an_WingsFly);
        // Both renderers move to the stage-two layer for the airborne part and return to the
        // normal layer in S2_FlexBegin.
        spriteAnimator.Renderer.sortingLayerName = stage2SortingLayer;
        wingsAnimator.Renderer.sortingLayerName = stage2SortingLayer;
    }
    void S2_FlyUpUpdate() {
        climbingComponent.ConsumeInput(1f);
    }
    void S2_FlomitBegin() {
        vomit.gameObject.SetActive(true);
        // The spawn point follows the half the boss is on when vomiting starts; nothing is spawned
        // while the player is in the ABCSuit state.
        if (levelInfo.GetPlayer().GetPlayerState() != PlayerState.ABCSuit) {
            Vector3 spawnPosition = IsRightSide() ? spawnPointRight.position : spawnPointLeft.position;
            utilityFactory.SpawnAt(objectToSpawn, spawnPosition);
        }
        soundLibrary.Play(PlayableSounds.BossPuke);
    }
    void S2_FlomitUpdate() {
        // Zero vertical input holds the boss at ceiling height while the horizontal input carries
        // it across.
        climbingComponent.ConsumeInput(0f);
        climbingComponent.ConsumeHorizontal(inputDir);
        UpdateVomit();
    }
    void S2_FlyDownBegin() {
        // The weakspot stays exposed from the start of the descent until flexing ends.
        weakspot.gameObject.SetActive(true);
        vomit.gameObject.SetActive(false);
        if (!(hitBossInS2 || firstStageOfS2)) {
            speechbubble.TriggerText(3f);
        }
    }
    void S2_FLyDownUpdate() {
        climbingComponent.ConsumeInput(-1f);
    }
    void S2_FlyDownExit() {

    }
    void S2_FlexBegin() {
        spriteAnimator.Play(an_Flex);
        TurnTowards(IsRightSide());
        wingsAnimator.Play(an_WingsIdle);
        spriteAnimator.Renderer.sortingLayerName = normalSortingLayer;
        wingsAnimator.Renderer.sortingLayerName = normalSortingLayer;
    }
    void S2_FlexExit() {
        // Picks the platform on the boss's current half; the chop later plays its effect on the
        // same side.
        SpriteAnimator target = IsRightSide() ? platformRightAnimator : platformLeftAnimator;

        if (target != null) {
            target.gameObject.SetActive(true);
            target.Play(an_PlatformWarning);
        }
        weakspot.gameObject.SetActive(false);

    }
    void S2_ChopBegin() {
        spriteAnimator.Play(an_Chop);
        // The punch timing runs in a coroutine that is not tied to the chop state, which ends on
        // its own when the chop animation is done.
        StartCoroutine(StartHit());
    }

    /// <summary>
    /// Waits punchDelay, then enables the punch object and plays the platform effect. After
    /// punchDuration more, it releases a flying virus at the platform plus spawnOffset, then
    /// disables the punch and the platform.
    /// </summary>
    IEnumerator StartHit() {
        yield return new WaitForSeconds(punchDelay);
        punchObject.SetActive(true);
        soundLibrary.Play(PlayableSounds.BossSmash);
        SpriteAnimator target = IsRightSide() ? platformRightAnimator : platformLeftAnimator;

        if (target != null) {
            target.Play(an_PlatformEffect);
        }
        yield return new WaitForSeconds(punchDuration);
        var fly = utilityFactory.SpawnAt(SpawnableObjects.FlyingVirusEnemy, target.transform.position+spawnOffset);
        // FlyingEnemy moves left at positive speed, so negating it makes the virus released from
        // the left half travel right.
        if (!IsRightSide()) {
            fly.GetComponent<FlyingEnemy>().Speed *= -1;
        }
        punchObject.SetActive(false);
        target.gameObject.SetActive(false);
        yield break;
    }

    void S2_ChopExit() {
        firstStageOfS2 = false;
    }
    #endregion

    #region Death
    void DeathBegin() {
        spriteAnimator.Play(an_Death);
        soundLibrary.Play(PlayableSounds.BossDeath);
        // Twice the transformation's duration and magnitude.
        levelInfo.GetCamera().StartShake(mutationShakeDuration * 2, mutationShakeMagnitude * 2);
        platformRightAnimator.gameObject.SetActive(false);
        platformLeftAnimator.gameObject.SetActive(false);
        wingsAnimator.gameObject.SetActive(false);
        weakspot.PlayHitAnimation();
    }
    void DeathUpdate() {
    }
    void DeathExit() {
        // Scene loading, special score and player lock happen only when the game mode is a
        // LevelGameMode.
        if (gameMode is LevelGameMode lgm) {
            lgm.LoadNextScene();
            gameInfo.AddScoreForSpecials();
            levelInfo.GetPlayer().SetLockedState(PlayerLockedState.NoMovement);
        }
    }
    #endregion
    #endregion

    bool PlayerInActivationRange() {
        return Vector3.Distance(levelInfo.GetPlayerPosition(), transform.position) < activationRange;
    }

    bool SideReached() {
        // With PosX 10 and inputDir 1, x 10.2 returns true; with negative input only x below NegX
        // counts.
        if (inputDir > 0) {
            return transform.position.x > bossAreaRangePosX;
        }
        return transform.position.x < bossAreaRangeNegX;
    }

    bool AnimationDone() {
        return spriteAnimator.IsDone();
    }

    bool ReachedCeiling() {
        return transform.position.y > ceilHeight;
    }

    bool ReachedFloor() {
        return transform.position.y < floorHeight;
    }

    bool IsRightSide() {
        // Normalises x into the arena: NegX -10, PosX 10 and x 3 give 13 / 20 = 0.65, so the boss
        // is on the right side.
        return (transform.position.x - bossAreaRangeNegX) / (bossAreaRangePosX - bossAreaRangeNegX) > 0.5f;
    }

    void UpdateVomit() {
        // The x offset is multiplied by the scale's x, so a mirrored boss vomits from the mirrored
        // side.
        Vector3 origin = transform.position + new Vector3(vomitOffset.x * transform.localScale.x, vomitOffset.y);
        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.down, 1000f, vomitLayerMask.value);
        // Ends the stream 0.125 below the hit point. The sprite is centred halfway and sized to
        // the full drop: origin y 18 and hit y 2 give a height of 16.125 centred at y 9.9375.
        Vector3 toGround = (Vector3)(hit.point + Vector2.down * 0.125f) - origin;
        vomit.transform.position = origin + toGround * 0.5f;
        vomit.size = new Vector2(vomit.size.x, Mathf.Abs(toGround.y));
        var player = hit.transform.GetComponent<IPlayer>();
        if (player != null) {
            player.TakeDamage(gameObject);
        }
        // Only vomit landing within one unit above floorHeight fills the vomit area.
        if (hit.point.y < floorHeight + 1f) {
            vomitArea.AddVomit(1f);
        }
    }

    [Cheat]
    public override void KillOff() {
        stateMachine.ForceTransitionTo(deathState);
    }
    [Cheat]
    public void TakeInstantDamage() {
        ApplyDamage();
    }

    public override void TakeDamage(GameObject source) {
        if (!damagable) {
            return;
        }
        // Only player sources count; other damage sources are ignored.
        if (source.GetComponent<IPlayer>() != null) {
            ApplyDamage();
        }
    }

    /// <summary>
    /// Each call removes one point. With startHealth 10, the tenth hit switches stage before
    /// forcing the transformation, so a later zero takes the KillOff branch instead.
    /// </summary>
    void ApplyDamage() {
        health--;
        HealthChanged?.Invoke();
        if (health <= 0) {
            if (stage == Stage.Stage1) {
                soundLibrary.Play(PlayableSounds.BossSmallHeadSquish);
                stage = Stage.Stage2;
                stateMachine.ForceTransitionTo(s2_intro);
            }
            else {
                KillOff();
            }
        }
        else {
            if (stage == Stage.Stage1) {
                stateMachine.ForceTransitionTo(s1_hurtState);
                soundLibrary.Play(PlayableSounds.BossSmallHeadSquish);
            }
            else {
                hitBossInS2 = true;
                soundLibrary.Play(PlayableSounds.BossHeartHit);
            }
        }
    }

    /// <summary>
    /// Unlike Enemy.CheckDamage, this ignores the head collider and applies no flash, and it hurts
    /// the player outright whenever the boss is not damagable.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision) {
        var player = collision.transform.GetComponent<IPlayer>();
        if (player != null) {
            if (!damagable) {
                player.TakeDamage(gameObject);
                return;
            }
            // Angle between up and the direction to the player: a player straight above gives 0
            // degrees, and with the default 70 a falling player up to 70 degrees off vertical
            // counts as a stomp.
            float angle = Mathf.Acos(Vector3.Dot((player.GetPosition() - transform.position).normalized, Vector3.up)) * Mathf.Rad2Deg;
            if (angle < jumpedOnAngleCheck && player.GetRigidbody().velocity.y < 0) {
                TakeDamage(collision.gameObject);
                player.TriggerJumpoff();
            }
            else {
                player.TakeDamage(gameObject);
            }
        }
    }

    public int GetMaxHealth() {
        return startHealth;
    }

    public int GetHealth() {
        return health;
    }

    public void SubscribeToHealthChanged(System.Action action) {
        HealthChanged += action;
    }

    public void UnsubscribeFromHealthChanged(System.Action action) {
        HealthChanged -= action;
    }

    protected override void OnDrawGizmosSelected() {
        base.OnDrawGizmosSelected();
        // Draws both x bounds as vertical lines from floorHeight to ceilHeight, plus the
        // unmirrored vomit offset as a unit box.
        Gizmos.DrawLine(new Vector3(bossAreaRangePosX, floorHeight), new Vector3(bossAreaRangePosX, ceilHeight));
        Gizmos.DrawLine(new Vector3(bossAreaRangeNegX, floorHeight), new Vector3(bossAreaRangeNegX, ceilHeight));
        Gizmos.DrawWireCube(transform.position + (Vector3)vomitOffset, Vector2.one);
    }
}
