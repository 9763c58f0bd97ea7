/*
 * Create builds the flyer first and then the arena. Every later child hangs from the arena root
 * through Child or through the Inactive and Platform helpers, so Arena must be assigned before
 * those helpers run. The Boss component is wired last. C# evaluates its argument list left to
 * right, so the movement and climbing components, platforms, spawn points and punch object all
 * exist on the boss or arena before Boss itself is added. The health bar UI and the intro section
 * are then wired to that boss. BossIntro ties boss, UI, lock-off wall, camera target and decor
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

/// <summary>
/// The boss arena as one prefab: the prewarm trigger, the intro trigger with its lock-off wall and
/// camera target, the boss (inactive until the intro ends) with its weakspot, wings and vomit, the
/// vomit pool, the chop platforms, a speech bubble and the boss health bar; and the flyer the boss
/// spawns. The boss's bounds are world positions, set for the arena's place at the end of Level1.
/// The intro trigger is active only while the player is in the arena, right of the lock-off wall:
/// BossIntro's Start records the visit and, on a later one, starts the fight at once, so it must
/// not start with the level.
/// </summary>
public static class BossPrefabs
{
    /// <summary>
    /// Where Level1 places the arena.
    /// </summary>
    public const float ArenaX = 30;

    /// <summary>
    /// Both are null until Create runs. Prefabs.CreateServices registers Virus in the object
    /// factory, so Prefabs.Create must call this Create before that.
    /// </summary>
    public static GameObject Arena, Virus;

    public static void Create()
    {
        Virus = Host.Prefab("Virus");
        Virus.layer = EnemyLayer;
        // Animated runs before Box, so the renderer and sprite animator are on the object before
        // the trigger box is added.
        Animated(Virus);
        // The trigger box is centred on the pivot and has no Rigidbody, because no body type is
        // passed to Box.
        Box(Virus, new Vector2(0.8f, 0.8f), new Vector2(0, 0), true);
        Add<FlyingEnemy>(Virus, "activationRange", 30f, "speed", 3f, "destroyX", 10f);

        Arena = Host.Prefab("BossArena");
        // The prewarm trigger is 0.5 wide and 3 tall. It is offset up 1.5 so its bottom sits on
        // the arena's ground line, at local x 1.5, just right of the lock-off wall at 1.
        Box(Child(Arena, "PrewarmTrigger", new Vector3(1.5f, 0), typeof(StartBossMusic)), new Vector2(0.5f, 3), new Vector2(0, 1.5f), true);
        GameObject lockOff = Child(Arena, "LockOff", new Vector3(1, 0));
        // The lock-off wall is on the ground layer and is solid, because Box defaults trigger to
        // false. It is 6 tall, standing on the pivot.
        lockOff.layer = GroundLayer;
        Box(lockOff, new Vector2(0.5f, 6), new Vector2(0, 3));
        // The wall is built inactive and handed to BossIntro as lockOffColliders, so it blocks the
        // way back only once BossIntro turns it on.
        lockOff.SetActive(false);
        // IntroDecor is created as an inactive child at local x 0 and handed to BossIntro as
        // toEnable.
        GameObject toEnable = Inactive("IntroDecor", 0);
        GameObject vomitArea = Child(Arena, "VomitArea", new Vector3(8, -1), typeof(SpriteRenderer), typeof(VomitArea));
        // The vomit trigger is 4 wide and centred on local x 8, so it spans x 6 to 10. Its 1.2
        // height is offset up 0.6 from the child's y of -1.
        Box(vomitArea, new Vector2(4, 1.2f), new Vector2(0, 0.6f), true);
        GameObject bubble = Child(Arena, "Speechbubble", new Vector3(8, 3), typeof(Animator));
        Text(bubble, "Text", Vector3.zero);
        Child(bubble, "Back", Vector3.zero, typeof(SpriteRenderer));
        // dontStartLoop is set, so the bubble waits to be driven by the Boss that holds it as
        // speechbubble.
        Add<Speechbubble>(bubble, "textsDE", new[] { "Hilfe" }, "textsENG", new[] { "Help" }, "textDuration", 1f, "dontStartLoop", true);

        // The boss sits at local x 9. With ArenaX 30 that is world x 39, inside the bounds set
        // below.
        GameObject boss = Child(Arena, "Boss", new Vector3(9, 0));
        boss.layer = EnemyLayer;
        Animated(boss);
        var body = boss.AddComponent<Rigidbody2D>();
        // The gravity scale of 2 matches what Box gives every other dynamic body.
        body.gravityScale = 2;
        var capsule = boss.AddComponent<CapsuleCollider2D>();
        capsule.size = new Vector2(1, 1.5f);
        // The capsule is 1.5 tall and offset up 0.75, so its bottom rests on the boss's pivot.
        capsule.offset = new Vector2(0, 0.75f);
        GameObject weakspot = Child(boss, "Weakspot", new Vector3(0, 1), typeof(SpriteRenderer), typeof(SpriteAnimator));
        // The weakspot's trigger box is centred one unit above the boss's pivot, inside the
        // capsule's upper half.
        Box(weakspot, new Vector2(0.6f, 0.6f), new Vector2(0, 0), true);
        Add<Weakspot>(weakspot, "hitAnimation", Animation("WeakspotHit", 2, false));
        // The weakspot, wings and vomit are all built inactive; the Boss receives them as fields.
        weakspot.SetActive(false);
        GameObject wings = Child(boss, "Wings", Vector3.zero, typeof(SpriteRenderer), typeof(SpriteAnimator));
        wings.SetActive(false);
        GameObject vomit = Child(boss, "Vomit", Vector3.zero, typeof(SpriteRenderer));
        vomit.SetActive(false);
        // Bounds are world x: ArenaX + 5 = 35 and ArenaX + 11 = 41, which is arena-local 5 to 11.
        // These match the left and right platform x positions, and they enclose the boss at 9 and
        // the spawn points at 6 and 10. The vomit mask is 1 << 8 = 256, the ground layer only.
        // Arguments run left to right, so PlatformsS1, the spawn points and the punch object
        // become arena children in that order before Boss is added.
        Add<Boss>(boss, "stateMachineName", "Boss", "activationRange", 30f, "startHealth", 3, "stage2Health", 3,
            "movementComponent", Add<MovementComponent>(boss, "moveMaxSpeed", 1.5f),
            "climbingComponent", Add<ClimbingComponent>(boss, "climbingSpeed", 3f, "horizontalSpeed", 3f),
            "ceilHeight", 5f, "floorHeight", 0.5f, "bossAreaRangeNegX", ArenaX + 5, "bossAreaRangePosX", ArenaX + 11,
            "vomit", vomit.GetComponent<SpriteRenderer>(), "vomitOffset", new Vector2(0.5f, 0), "vomitLayerMask", (LayerMask)(1 << GroundLayer),
            "an_Walk", Animation("BossWalk", 2, true), "an_Turn", Animation("BossTurn", 2, false), "an_Hurt", Animation("BossHurt", 2, false),
            "an_Intro", Animation("BossIntro", 2, false), "an_Transform", Animation("BossTransform", 4, false), "an_Fly", Animation("BossFly", 2, true),
            "an_Flex", Animation("BossFlex", 2, false), "an_Chop", Animation("BossChop", 2, false), "an_Death", Animation("BossDeath", 4, false),
            "an_Idle", Animation("BossIdle", 2, true), "hurtParticles", Inactive("HurtParticles", 9),
            "platformsS1", Child(Arena, "PlatformsS1", Vector3.zero), "platformsS2", Inactive("PlatformsS2", 0),
            "objectToSpawn", SpawnableObjects.Kid, "spawnPointRight", Child(Arena, "SpawnRight", new Vector3(10, 1)).transform,
            "spawnPointLeft", Child(Arena, "SpawnLeft", new Vector3(6, 1)).transform, "weakspot", weakspot.GetComponent<Weakspot>(),
            "vomitArea", vomitArea.GetComponent<VomitArea>(), "punchObject", Inactive("Punch", 8),
            "mutationShakeDuration", 0.3f, "mutationShakeMagnitude", 4f, "punchDelay", 0.1f, "punchDuration", 0.2f,
            "wingsAnimator", wings.GetComponent<SpriteAnimator>(), "an_WingsIdle", Animation("WingsIdle", 2, true),
            "an_WingsFly", Animation("WingsFly", 2, true), "stage2SortingLayer", "Front",
            "platformRightAnimator", Platform("PlatformRight", 11), "platformLeftAnimator", Platform("PlatformLeft", 5),
            "an_PlatformWarning", Animation("PlatformWarning", 2, false), "an_PlatformEffect", Animation("PlatformEffect", 2, false),
            "collider", capsule, "spawnOffset", new Vector3(0, 3), "speechbubble", bubble.GetComponent<Speechbubble>());
        // The boss is deactivated only after all its components and children are in place.
        // BossIntro holds it as bossGO.
        boss.SetActive(false);

        GameObject ui = Child(Arena, "BossUI", Vector3.zero, typeof(RectTransform));
        GameObject bar = Child(ui, "HealthBar", Vector3.zero, typeof(RectTransform));
        // The five bar parts are added in this order as children of the bar, which BossUIHandler
        // receives as layoutGroup.
        foreach (string part in new[] { "BarStart", "Health1", "Health2", "Health3", "BarEnd" })
        {
            Child(bar, part, Vector3.zero, typeof(RectTransform), typeof(Image));
        }
        // Health is its own root prefab, not a child of the arena. The same object serves as the
        // health-part prefab for both stages.
        GameObject health = Host.Prefab("Health", null, typeof(RectTransform), typeof(Image));
        Add<BossUIHandler>(ui, "boss", boss.GetComponent<Boss>(), "bossHealthPartS1", health, "bossHealthPartS2", health,
            "lostHealthSprite", Art("HealthLost"), "layoutGroup", bar);
        // The boss UI starts inactive; BossIntro holds it as bossGUI.
        ui.SetActive(false);

        // The intro section is inactive until the zone below enables it, so BossIntro's Start does
        // not run with the level.
        GameObject section = Inactive("IntroSection", 0);
        GameObject zone = Child(Arena, "IntroZone", new Vector3(2.5f, 0));
        // The zone starts at local x 2.5 with an 11.5-wide box offset by half its width, so it
        // covers x 2.5 to 14. It is 20 tall from the ground up, and it lies wholly right of the
        // lock-off wall at 1.
        Box(zone, new Vector2(11.5f, 20), new Vector2(5.75f, 10), true);
        Add<EnableOnPlayerTrigger>(zone, "toEnable", section);
        // The intro trigger is placed at local x 3 within the section. The section sits at the
        // arena origin, so the trigger is at arena x 3, inside the zone.
        GameObject intro = Child(section, "IntroTrigger", new Vector3(3, 0));
        Box(intro, new Vector2(0.5f, 3), new Vector2(0, 1.5f), true);
        // The camera target's z of -10 sets the depth the camera is given, not only its x and y.
        Add<BossIntro>(intro, "bossGO", boss, "bossGUI", ui, "cutSceneLenght", 1f, "lockOffColliders", lockOff,
            "cameraTarget", Child(Arena, "CameraTarget", new Vector3(8, 3, -10)).transform, "toEnable", toEnable);
    }

    /// <summary>
    /// Inactive makes a child of Arena at (x, 0) and deactivates it before returning. It therefore
    /// needs Arena to be already created.
    /// </summary>
    private static GameObject Inactive(string name, float x)
    {
        GameObject go = Child(Arena, name, new Vector3(x, 0));
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Platform starts from an inactive arena child, then overrides its height. For example,
    /// Platform("PlatformRight", 11) ends at local (11, 6) and returns that object's
    /// SpriteAnimator.
    /// </summary>
    private static SpriteAnimator Platform(string name, float x)
    {
        GameObject platform = Inactive(name, x);
        platform.transform.localPosition = new Vector3(x, 6);
        Animated(platform);
        return platform.GetComponent<SpriteAnimator>();
    }
}
