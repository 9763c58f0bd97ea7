/*
 * Raises Pickup and notifies any IPickupable whose trigger this object enters, passing itself so
 * the pickup can read Entity and PickupOffset. The offset depends on the player's state, so
 * SetEntity must receive an entity that is also an IPlayer.
 */
using System;
using UnityEngine;

/// <summary>
/// Trigger picking up if a pickup object is touched (see <see cref="IPickupable"/>)
/// </summary>
public class PickupComponent : MonoBehaviour, IInputConsumerComponent
{
    [SerializeField] private Vector2 offsetPickup;
    [SerializeField] private Vector2 offsetPickupBig;
    
    private Entity entity;
    private IPlayer player;
    
    public Entity Entity => entity;
    
    public event Action<IPickupable> Pickup;
    public Vector3 PickupOffset()
    {
        // The Normal state uses offsetPickup; every other state uses offsetPickupBig.
        if (player.GetPlayerState() == PlayerState.Normal)
        {
            return new Vector3(offsetPickup.x, offsetPickup.y, 0);
        }

        return new Vector3(offsetPickupBig.x, offsetPickupBig.y, 0);
    }

    public void ConsumeInput(float value)
    {
    }

    public void SetEntity(Entity e)
    {
        entity = e;
        // This direct cast throws InvalidCastException if the entity does not implement IPlayer.
        player = (IPlayer)e;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        IPickupable pickupable = collision.GetComponent<IPickupable>();
        if (pickupable != null)
        {
            Pickup?.Invoke(pickupable);
            pickupable.NotifyPickup(this);
        }
    }

}
