/*
 * Moves a player who bumps this block from below to targetTransform's position; if no target is
 * set, the bump does nothing.
 */
using UnityEngine;

public class TeleporterBlock : InteractableBlock
{
    [SerializeField] private Transform targetTransform;
    
    protected override void OnPlayerBumped(IPlayer target)
    {
        if (targetTransform != null)
        {
            target.SetPosition(targetTransform.position);
        }
    }
}
