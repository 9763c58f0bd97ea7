/*
 * Score item that also switches a Player picker into targetState; other entity types only get the
 * normal pickup.
 */
using UnityEngine;

public class PlayerStateChangerItem : ScoreGivingItem
{
    [SerializeField] private PlayerState targetState = default;

    public override void NotifyPickup(PickupComponent picker)
    {
        if(picker.Entity is Player player)
        {
            player.SetToState(targetState);
        }

        base.NotifyPickup(picker);
    }
}
