/*
 * Create builds each prefab in turn with the Block and Trigger helpers below or with Host.Prefab.
 * It attaches behaviour through Prefabs.Add, with children, animators and animations made inline
 * as arguments. DemoPlayer comes last and needs Prefabs.Player already built, because it reads
 * that prefab's private settings by reflection. Prefabs.Create calls CreatePlayer before this
 * Create, which meets that need.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Prefabs of the level's blocks and world objects and of the main menu's demo player, built with
/// Prefabs' helpers; Prefabs.Create calls it.
/// </summary>
public static class WorldPrefabs
{
    public static GameObject SpawnerBlock, TeleporterBlock, LoadSceneBlock, CameraTarget, CameraMin, Follower;
    public static GameObject DamageZone, KillZone, ShowZone, Bouncer, JumpPad, Spawner, Door, Flowerpot;
    public static GameObject Pidgeon, Clouds, Watcher, Poster, Sign, Bubble, Title, DemoPlayer;

    public static void Create()
    {
        SpawnerBlock = Block("SpawnerBlock");
        // Animated is called inside the argument list, so the block's renderer and animator are
        // added before SpawnerBlock. The spawn path runs from the block's centre to one unit above
        // it.
        Prefabs.Add<SpawnerBlock>(SpawnerBlock, "objectToSpawn", SpawnableObjects.Item_Facemask,
            "spawnStartLocation", Prefabs.Child(SpawnerBlock, "SpawnStart", Vector3.zero).transform,
            "spawnEndLocation", Prefabs.Child(SpawnerBlock, "SpawnEnd", Vector3.up).transform,
            "interactAnimation", Prefabs.Animation("BlockUsed", 1, false), "animator", Prefabs.Animated(SpawnerBlock));
        TeleporterBlock = Block("TeleporterBlock");
        // The teleport target is a child at local (-6, -2.5), so it moves with the block.
        Prefabs.Add<TeleporterBlock>(TeleporterBlock, "targetTransform", Prefabs.Child(TeleporterBlock, "Target", new Vector3(-6, -2.5f)).transform);
        LoadSceneBlock = Block("LoadSceneBlock");
        Prefabs.Add<LoadSceneBlock>(LoadSceneBlock);

        // The field named CameraTarget holds the cutscene trigger prefab. Its target child carries
        // z -10.
        CameraTarget = Trigger("CutsceneTrigger", new Vector2(1, 3));
        Prefabs.Add<CutsceneTrigger>(CameraTarget, "targetPos", Prefabs.Child(CameraTarget, "Target", new Vector3(3, 4, -10)).transform);
        CameraMin = Host.Prefab("CameraMin", null, typeof(CameraMinDefiner));
        Prefabs.Child(CameraMin, "Left", new Vector3(-10, -12));
        Prefabs.Child(CameraMin, "Right", new Vector3(10, -8));
        Follower = Host.Prefab("Follower");
        Prefabs.Add<FollowPlayer>(Follower, "offset", new Vector3(0, 2));

        DamageZone = Trigger("DamageZone", new Vector2(1, 2));
        Prefabs.Add<EntityDamageZone>(DamageZone, "onlyDamagePlayer", true, "destroyAfterContact", true);
        KillZone = Trigger("KillZone", new Vector2(1, 2));
        Prefabs.Add<EntityKillZone>(KillZone);
        ShowZone = Trigger("ShowZone", new Vector2(1, 2));
        GameObject hint = Prefabs.Child(ShowZone, "Hint", Vector3.up);
        // The hint starts inactive and is shown by EnableOnPlayerTrigger on the zone.
        hint.SetActive(false);
        Prefabs.Add<EnableOnPlayerTrigger>(ShowZone, "toEnable", hint);
        Bouncer = Host.Prefab("Bouncer");
        GameObject push = Prefabs.Child(Bouncer, "Push", Vector3.zero);
        // Bouncer's own root has no collider. Its Push child has a solid 1 × 1 box standing on the
        // pivot, which PushAway sits beside.
        Prefabs.Box(push, new Vector2(1, 1), new Vector2(0, 0.5f));
        Prefabs.Add<PushAway>(push, "force", 5f);
        JumpPad = Trigger("JumpPad", new Vector2(1, 0.3f));
        Prefabs.Add<JumpPad>(JumpPad, "multiplyer", 1.5f);

        Spawner = Host.Prefab("Spawner");
        Prefabs.Add<Spawner>(Spawner, "objToSpawn", SpawnableObjects.Kid, "startDelay", 0.5f, "delayBetweenSpawns", 1f,
            "onlySpawnIfPlayerIsInRange", true, "range", 8f);
        Door = Trigger("Door", new Vector2(1, 2));
        Prefabs.Add<AutomaticDoor>(Door, "spriteAnim", Prefabs.Animated(Door),
            "doorOpenAnim", Prefabs.Animation("DoorOpen", 2, false), "doorCloseAnim", Prefabs.Animation("DoorClose", 2, false));
        Flowerpot = Host.Prefab("Flowerpot");
        // The flowerpot is a kinematic body with a trigger box, so gravity does not act on it; its
        // fall speed comes from FallingFlowerpot's fields.
        Prefabs.Box(Flowerpot, new Vector2(0.6f, 0.6f), new Vector2(0, 0.3f), true, RigidbodyType2D.Kinematic);
        Prefabs.Animated(Flowerpot);
        Prefabs.Add<FallingFlowerpot>(Flowerpot, "startSpeed", new Vector3(0, -1), "speedPerSec", new Vector3(0, -10),
            "breakingAnim", Prefabs.Animation("PotBreak", 2, false));

        Pidgeon = Trigger("Pidgeon", new Vector2(0.5f, 0.5f));
        Prefabs.Animated(Pidgeon);
        Prefabs.Add<Pidgeon>(Pidgeon, "idleAnim", Prefabs.Animation("PidgeonIdle", 2, true), "flyAnim", Prefabs.Animation("PidgeonFly", 2, true),
            "flySpeed", 10f, "xOffsetRange", new Vector2(-2, 2));
        Clouds = Trigger("Clouds", new Vector2(10, 4));
        Prefabs.Add<CloudArea>(Clouds, "speed", 2f);
        Prefabs.Child(Clouds, "Cloud", new Vector3(4, 1), typeof(SpriteRenderer), typeof(CloudBehaviour));
        Watcher = Host.Prefab("Watcher", null, typeof(SpriteRenderer));
        Prefabs.Add<ScaleToPlayerDirection>(Watcher, "delay", 0.2f);
        // The watcher picks from sprites Face0, Face1 and Face2.
        Prefabs.Add<SpriteRandomizer>(Watcher, "sprites", new List<Sprite>(Prefabs.Arts("Face", 3)));
        Poster = Host.Prefab("Poster", null, typeof(PlaySFXOnStart));
        Prefabs.Animated(Poster);
        Prefabs.Add<SpriteAnimationRandomizer>(Poster, "spriteAnimations", new List<SpriteAnimation> { Prefabs.Animation("PosterA", 2, true), Prefabs.Animation("PosterB", 2, true) });
        Prefabs.Add<Selfdestruct>(Poster, "destructAfterSeconds", 0.5f);
        // PlaySFXOnStart was added by Host.Prefab, so its field is set on that component directly;
        // Add would attach a second one.
        Host.SetField(Poster.GetComponent<PlaySFXOnStart>(), "soundToPlay", PlayableSounds.Cheering);
        Sign = Trigger("Sign", new Vector2(0.5f, 2));
        Prefabs.Animated(Sign);
        Prefabs.Add<TriggerSpriteAnimationOnCollision>(Sign, "animation", Prefabs.Animation("SignWobble", 2, false), "soundToPlay", PlayableSounds.CollectItem);
        Bubble = Host.Prefab("Bubble", null, typeof(Animator));
        Prefabs.Text(Bubble, "Text", Vector3.zero);
        Prefabs.Child(Bubble, "Back", Vector3.zero, typeof(SpriteRenderer));
        Prefabs.Add<Speechbubble>(Bubble, "textsDE", new[] { "Hallo" }, "textsENG", new[] { "Hello" }, "textDuration", 10f);
        Title = Host.Prefab("Title");
        Prefabs.Child(Title, "A", Vector3.zero);
        Prefabs.Child(Title, "B", Vector3.right);
        // c1 rises linearly from 0 to 1 over one second. c2 has a curve with no keys.
        Prefabs.Add<LetterOffset>(Title, "c2", new LetterOffset.CurveInfo { Curve = new AnimationCurve(), Duration = 1 },
            "c1", new LetterOffset.CurveInfo { Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), OffsetPerLetter = 0.25f, PosPerUnit = 1, Duration = 1 });

        DemoPlayer = Host.Prefab("DemoPlayer");
        DemoPlayer.layer = Prefabs.PlayerLayer;
        Prefabs.Animated(DemoPlayer);
        DemoPlayer.AddComponent<Rigidbody2D>().gravityScale = 2;
        // The capsule size and offset repeat the player's small collider values.
        DemoPlayer.AddComponent<CapsuleCollider2D>().size = new Vector2(0.8f, 1);
        DemoPlayer.GetComponent<CapsuleCollider2D>().offset = new Vector2(0, 0.5f);
        // The field is private and declared on PlayerBase, so reflection reads it there from the
        // Player prefab's component. The demo player thus gets the same PlayerSettings instance.
        object settings = typeof(PlayerBase).GetField("settings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Prefabs.Player.GetComponent<Player>());
        Prefabs.Add<SimplePlayerAI>(DemoPlayer,
            "jumpingComponent", Prefabs.Add<JumpingComponent>(DemoPlayer, "jumpBaseVelocity", 9f, "jumpCd", 0.1f),
            "movementComponent", Prefabs.Add<MovementComponent>(DemoPlayer, "moveMaxSpeed", 4f),
            "climbingComponent", DemoPlayer.AddComponent<ClimbingComponent>(), "pickupComponent", DemoPlayer.AddComponent<PickupComponent>(),
            "settings", settings, "loopTime", 2f, "jumpTimeStamp", 0.25f,
            "horizontalCurve", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1), new Keyframe(0.55f, -1), new Keyframe(1, -1)));
    }

    /// <summary>
    /// Blocks are solid ground-layer 1 × 1 boxes centred on the pivot. This differs from Trigger,
    /// whose boxes stand on the pivot.
    /// </summary>
    private static GameObject Block(string name)
    {
        GameObject block = Host.Prefab(name);
        block.layer = Prefabs.GroundLayer;
        Prefabs.Box(block, new Vector2(1, 1), new Vector2(0, 0));
        return block;
    }

    /// <summary>
    /// Trigger boxes are offset up by half their height. For example, the 2-tall DamageZone spans y
    /// 0 to 2 above its pivot.
    /// </summary>
    private static GameObject Trigger(string name, Vector2 size)
    {
        GameObject go = Host.Prefab(name);
        Prefabs.Box(go, size, new Vector2(0, size.y / 2), true);
        return go;
    }
}
