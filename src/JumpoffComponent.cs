using System;
using UnityEngine;

/// <summary>
/// Trigger jumpoff if a jumpoff trigger is touched (see <see cref="IJumpoffTrigger"/>)
/// </summary>
public class JumpoffComponent : MonoBehaviour
{
    [SerializeField] private Collider2D collider;

    public event Action JumpoffTriggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        IJumpoffTrigger jumpoffTrigger = collision.GetComponent<IJumpoffTrigger>();
        if (jumpoffTrigger != null)
        {
            // Listeners are notified before the trigger runs its own jumpoff.
            JumpoffTriggered?.Invoke();
            jumpoffTrigger.TriggerJumpoff();
        }
    }
}
