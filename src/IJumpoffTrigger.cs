/*
 * Anything that can be told to trigger a jump-off; IPlayer extends it.
 */
using UnityEngine;

public interface IJumpoffTrigger
{
    public void TriggerJumpoff();
}
