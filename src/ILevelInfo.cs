/*
 * Per-level service giving access to the player, the camera, and score awarded at world positions.
 */
using UnityEngine;

[Injectable]
public interface ILevelInfo
{
    Vector3 GetPlayerPosition();

    IPlayer GetPlayer();
    ICameraBehaviour GetCamera();

    void AddScore(int amount, Vector3 location);
    int GetScoreInARow();

    void SetStopAddingScore(bool val);
}
