/*
 * Creates objects by SpawnableObjects key, optionally at a given world position.
 */
using UnityEngine;

[Injectable]
public interface IUtilityFactory
{
    GameObject Spawn(SpawnableObjects type);
    GameObject SpawnAt(SpawnableObjects type, Vector3 position);
}
