/*
 * Receives callbacks from a JumpingComponent when a jump starts and on landing.
 */
using UnityEngine;

public interface IJumpAffected
{
    void OnJump(JumpingComponent comp);
    void OnLand(JumpingComponent comp);
}
