using UnityEngine;
using static Prefabs;

/// <summary>
/// Items and level parts beside the face mask: a food can giving score with a bubble effect, a
/// one-up, the suit, a climbable rope, a barrier the player's bullets remove and a solid crate.
/// </summary>
public static class ItemPrefabs
{
    public static GameObject Foodcan, OneUp, Suit, Bubbles, Rope, Barrier, Crate;

    /// <summary>
    /// Builds them; Prefabs.Create calls it.
    /// </summary>
    public static void Create()
    {
        Bubbles = Host.Prefab("Bubbles", null, typeof(ParticleSystem));
        Add<Selfdestruct>(Bubbles, "destructAfterSeconds", 1f);

        Foodcan = Item("Foodcan");
        Add<ScoreGivingItem>(Foodcan, "pickup", PickupObject.Foodcan, "scoreAmount", 10, "effectOnDestroy", SpawnableObjects.BubbleEffect);
        OneUp = Item("OneUp");
        Add<OneUpItem>(OneUp, "pickup", PickupObject.None, "effectOnDestroy", SpawnableObjects.BubbleEffect);
        Suit = Item("Suit");
        Add<PlayerStateChangerItem>(Suit, "targetState", PlayerState.ABCSuit, "pickup", PickupObject.ABC, "scoreAmount", 5);

        Rope = Host.Prefab("Rope", null, typeof(Climbable));
        Box(Rope, new Vector2(0.4f, 4), new Vector2(0, 2), true);
        Barrier = Host.Prefab("Barrier", null, typeof(DestroyedByPlayerBullets));
        Box(Barrier, new Vector2(0.4f, 3), new Vector2(0, 1.5f), true);
        Crate = Host.Prefab("Crate");
        Crate.layer = GroundLayer;
        Box(Crate, Vector2.one, new Vector2(0, 0.5f));
    }

    private static GameObject Item(string name)
    {
        GameObject item = Host.Prefab(name);
        Animated(item);
        Box(item, new Vector2(0.6f, 0.6f), Vector2.one * 0.3f, true);
        return item;
    }
}
