/*
 * When bumped from below, spawns the configured object at the start point through the injected
 * factory and slides it to the end point over transitionDuration with a coroutine. useCount allows
 * one spawn; after it, the interact animation plays and further bumps do nothing. The hit sound
 * plays on every bump while uses remain, and with no object configured useCount never drops, so
 * the block keeps playing the sound.
 */
using System.Collections;
using UnityEngine;

public class SpawnerBlock : InteractableBlock, IInjectableObject
{
    [SerializeField] private SpawnableObjects objectToSpawn;
    [SerializeField] private Transform spawnStartLocation;
    [SerializeField] private Transform spawnEndLocation;
    
    [SerializeField] private SpriteAnimation interactAnimation;
    [SerializeField] private SpriteAnimator animator;
    
    [SerializeField] private float transitionDuration = 0.25f;

    private int useCount = 1;
    
    private IUtilityFactory utilityFactory;
    private ISoundLibrary soundLibrary;
    
    [Inject]
    public IUtilityFactory InjectUtilityFactory
    {
        set => utilityFactory = value;
    }
    
    [Inject]
    public ISoundLibrary InjectSoundLibrary
    {
        set => soundLibrary = value;
    }

    protected override void OnPlayerBumped(IPlayer player)
    {
        if (useCount <= 0)
        {
            return;
        }

        if (objectToSpawn != SpawnableObjects.None)
        {
            GameObject spawnObject = utilityFactory.SpawnAt(this.objectToSpawn, spawnStartLocation.position);
            StartCoroutine(MoveToPosition(spawnObject.transform, spawnStartLocation.position, spawnEndLocation.position, transitionDuration));
            useCount--;
            if (useCount == 0)
            {
                animator.Play(interactAnimation, true);
            }
        }
        
        soundLibrary.Play(PlayableSounds.SpawnBlockHit);
    }

    IEnumerator MoveToPosition(Transform target, Vector3 start, Vector3 end, float time)
    {
        float t = 0.0f;
        while (t < time)
        {
            // t/time runs from 0 toward 1, and the line after the loop snaps the object to the
            // end; a time of 0 skips the loop and places the object at the end at once.
            target.position = Vector3.Lerp(start, end, t / time);
            yield return null;
            t += Time.deltaTime;
        }
        target.position = end;
    }
}
