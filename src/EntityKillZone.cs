/*
 * Removes any Entity entering the trigger: damageable ones go through KillOff, and others have
 * their whole GameObject destroyed. Colliders without an Entity component are ignored.
 */
using UnityEngine;

public class EntityKillZone : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Entity entity = collision.GetComponent<Entity>();
        if(entity != null)
        {
            if(entity is IDamagable damagable)
            {
                damagable.KillOff();
            } else
            {
                Destroy(collision.gameObject);
            }
        }
    }
}
