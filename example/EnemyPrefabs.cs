/*
 * Create builds each enemy through the Enemy helper, which gives the shared layer, a sprite
 * animator and a box standing on the pivot. It then adds the enemy's behaviour, with the helper
 * components built inline as arguments. Since arguments are evaluated first, those components are
 * on the object before the behaviour that references them. Toss is later registered in the object
 * factory for both enemy projectile kinds, so this Create must run before Prefabs.CreateServices.
 */
using UnityEngine;
using static Prefabs;

/// <summary>
/// The enemies beside the kid: jogger, prepper, tissue enemy, flyer and their thrown object.
/// </summary>
public static class EnemyPrefabs
{
    /// <summary>
    /// These stay null until Create runs; Prefabs.CreateServices reads Toss.
    /// </summary>
    public static GameObject Jogger, Prepper, Tissue, Flyer, Toss;

    /// <summary>
    /// Builds the enemies; Prefabs.Create calls it.
    /// </summary>
    public static void Create()
    {
        // Only Jogger and Toss get a Rigidbody2D, dynamic with gravity scale 2, from Box.
        Jogger = Enemy("Jogger", new Vector2(0.8f, 1), RigidbodyType2D.Dynamic);
        // The two probes sit 0.6 ahead of and behind the pivot and 0.6 below it. They are passed
        // to the MovementComponent as forward and backward walk-off checks with a 0.2 check box.
        GameObject ahead = Child(Jogger, "Ahead", new Vector3(0.6f, -0.6f, 0));
        GameObject behind = Child(Jogger, "Behind", new Vector3(-0.6f, -0.6f, 0));
        Add<Jogger>(Jogger, "activationRange", 15f, "scoreToAdd", 10, "haveWalkRange", true, "walkRange", 3f,
            "movementComponent", Add<MovementComponent>(Jogger, "moveMaxSpeed", 2f, "checkWalkOff", true, "forwardCheck", ahead.transform,
                "backwardsCheck", behind.transform, "walkOffCheckSize", new Vector2(0.2f, 0.2f), "collisionLayer", (LayerMask)(1 << GroundLayer)),
            "an_Walk", Animation("JoggerWalk", 2, true), "an_Knockout", Animation("JoggerKnockout", 2, false),
            "an_Turn", Animation("JoggerTurn", 2, false));

        // A null body type leaves the Prepper without a Rigidbody2D. The same holds for the tissue
        // enemy and the flyer.
        Prepper = Enemy("Prepper", new Vector2(0.8f, 1.5f), null);
        // The projectile spawns at Hand, and Aim is handed over as the direction transform. Aim
        // lies one unit right of and one unit above Hand.
        GameObject hand = Child(Prepper, "Hand", new Vector3(0.7f, 1.2f, 0));
        GameObject aim = Child(Prepper, "Aim", new Vector3(1.7f, 2.2f, 0));
        Add<Prepper>(Prepper, "activationRange", 15f, "interval", 1f,
            "shootingComponent", Add<ShootingComponent>(Prepper, "effectToSpawn", SpawnableObjects.Prepper_Projectile,
                "spawnLocation", hand.transform, "direction", aim.transform, "force", 300f),
            "an_idle", Animation("PrepperIdle", 2, true), "an_fire", Animation("PrepperFire", 2, false),
            "an_hide", Animation("PrepperHide", 4, false), "an_comeOut", Animation("PrepperComeOut", 2, false));

        Tissue = Enemy("TissueEnemy", new Vector2(0.8f, 1), null);
        GameObject head = Child(Tissue, "Head", new Vector3(0, 1, 0));
        // Box returns the collider it adds, so the head's 0.6 × 0.2 trigger, at y 1 on top of the
        // 1-tall body, goes straight into headJumpCollider.
        Add<TissueEnemy>(Tissue, "headJumpCollider", Box(head, new Vector2(0.6f, 0.2f), new Vector2(0, 0), true),
            "activationRange", 15f, "scoreToAdd", 20, "toSpawn", SpawnableObjects.Tissue_Projectile,
            "delayBeforeSpawn", 0.1f, "offset", new Vector3(0, -1, 0),
            "an_Drop", Animation("TissueDrop", 6, false), "an_Death", Animation("TissueDeath", 2, false));

        Flyer = Enemy("FlyingEnemy", new Vector2(0.8f, 0.8f), null);
        // Enemy builds a solid box, so the flyer's box is switched to a trigger afterwards.
        Flyer.GetComponent<BoxCollider2D>().isTrigger = true;
        Add<FlyingEnemy>(Flyer, "activationRange", 20f, "scoreToAdd", 10, "speed", 3f, "destroyX", 5f);

        Toss = Enemy("Toss", new Vector2(0.4f, 0.4f), RigidbodyType2D.Dynamic);
        // useActivationRange is turned off for the thrown object, unlike the enemies, which all
        // set an activationRange.
        Add<KillableProjectile>(Toss, "useActivationRange", false);
    }

    /// <summary>
    /// Enemy offsets the box up by half its height, so its bottom rests on the pivot. For example,
    /// Prepper's 1.5-tall box gets offset 0.75 and spans y 0 to 1.5. A null body leaves the object
    /// static.
    /// </summary>
    private static GameObject Enemy(string name, Vector2 size, RigidbodyType2D? body)
    {
        GameObject enemy = Host.Prefab(name);
        enemy.layer = EnemyLayer;
        Animated(enemy);
        Box(enemy, size, new Vector2(0, size.y / 2), false, body);
        return enemy;
    }
}
