/*
 * Game-mode hooks for scene start and quit and for setting a checkpoint.
 */
using UnityEngine;

[Injectable]
public interface IGameMode
{
    void OnSceneQuit();
    void OnSceneStart();
    void SetCheckpoint(int index);
}
