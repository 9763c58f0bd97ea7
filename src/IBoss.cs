/*
 * A damageable boss that exposes its health and notifies listeners when health changes.
 */
using UnityEngine;

public interface IBoss : IDamagable
{
    int GetMaxHealth();
    int GetHealth();
    void SubscribeToHealthChanged(System.Action action);
    void UnsubscribeFromHealthChanged(System.Action action);
}
