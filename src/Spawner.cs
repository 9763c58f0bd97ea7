/*
 * Repeatedly spawns the configured object at the spawner's own position through the injected
 * factory, optionally only while the player is within range. Both injected services must be set
 * before the coroutine's first spawn, which comes after startDelay.
 */
using System.Collections;
using UnityEngine;

public class Spawner : MonoBehaviour, IInjectableObject
{
    /// <summary>
    /// Systems
    /// </summary>
    [SerializeField] private SpawnableObjects objToSpawn;
    [SerializeField] private float startDelay = 1f;
    [SerializeField] private float delayBetweenSpawns = 1f;
    [SerializeField] private bool onlySpawnIfPlayerIsInRange = false;
    [SerializeField] private float range;
    private IUtilityFactory utilityFactory;
    private ILevelInfo levelInfo;

    /// <summary>
    /// Injection
    /// </summary>
    [Inject]
    public IUtilityFactory InjectUtilityFactory { set => utilityFactory = value; }
    [Inject]
    public ILevelInfo InjectLevelInfo { set => levelInfo = value; }


    private void Start()
    {
        // Choosing None disables the spawner, because no coroutine is started.
        if (objToSpawn != SpawnableObjects.None)
        {
            StartCoroutine(SpawnRoutine());
        }
    }

    private IEnumerator SpawnRoutine()
    {
        yield return new WaitForSeconds(startDelay);
        while (true)
        {
            // Check if player is close enough 
            if (!onlySpawnIfPlayerIsInRange || Vector3.Distance(levelInfo.GetPlayerPosition(), transform.position) < range)
            {
                utilityFactory.SpawnAt(objToSpawn, transform.position);
            }
            yield return new WaitForSeconds(delayBetweenSpawns);
        }
    }
}
