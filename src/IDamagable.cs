/*
 * Anything that can take damage from a source object, be killed off and report its death.
 */
using UnityEngine;

public interface IDamagable
{
    public void TakeDamage(GameObject source);
    public void SubscribeToOnDeath(System.Action action);
    public void KillOff();
}
