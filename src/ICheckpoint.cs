/*
 * A checkpoint in a level with a position, an index setter and an enabled toggle.
 */
using UnityEngine;

public interface ICheckpoint
{
    Vector3 GetPosition();
    
    public void SetCheckpoint(int index);
    public void SetTo(bool enabled);
}
