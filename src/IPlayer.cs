/*
 * Player contract combining damage and jump-off with physics access, position, grounding events, a
 * movement lock and the player's current state.
 */
using System;
using UnityEngine;

/// <summary>
/// None is the zero value, so an unassigned PlayerLockedState means no lock.
/// </summary>
public enum PlayerLockedState
{
    None,
    NoMovement,
}

public interface IPlayer : IDamagable, IJumpoffTrigger
{
    public Vector3 GetPosition();

    public Rigidbody2D GetRigidbody();
    public Collider2D GetCollider();

    public void SetPosition(Vector3 pos);
    public void SubscribeToOnGrounded(Action action);

    public void SetLockedState(PlayerLockedState lockedState);
    public PlayerState GetPlayerState();
    void TriggerCheckpointBurst();
}
