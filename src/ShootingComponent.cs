/*
 * Spawns an effect through the injected IUtilityFactory when input changes from released to
 * pressed, and launches it from spawnLocation toward the direction transform.
 */
using UnityEngine;

public class ShootingComponent : MonoBehaviour, IInputConsumerComponent, IInjectableObject
{
    [SerializeField] private SpawnableObjects effectToSpawn;
    [SerializeField] private Transform spawnLocation;
    [SerializeField] private Transform direction;
    [SerializeField] private float force = 10f;
    [SerializeField] private float cooldown;

    private TimeStamp cooldownStamp = new TimeStamp();
    
    private bool previousInput;
    private IUtilityFactory utilityFactory;
    
    [Inject]
    public IUtilityFactory InjectUtilityFactory
    {
        set => utilityFactory = value;
    }
    
    public void ConsumeInput(float value)
    {
        // Only values of 1 or more count as pressed, and previousInput makes a held button fire
        // only once.
        bool currentInput = value >= 1;
        if (previousInput == false && currentInput && effectToSpawn != SpawnableObjects.None && cooldownStamp.Elapsed(cooldown))
        {
            GameObject spawnedEffect = utilityFactory.SpawnAt(this.effectToSpawn, spawnLocation.position);
            IProjctile projctile = spawnedEffect.GetComponent<IProjctile>(); 
            if (projctile != null)
            {
                // The velocity is the unit vector from spawnLocation to direction times force, so
                // the distance between the transforms does not affect speed.
                projctile.Setup((direction.position - spawnLocation.position).normalized * force);
            }
            cooldownStamp.Mark();
        }
        // Updated on every call, even when the cooldown blocks firing, so a button held through
        // the cooldown does not fire when it ends.
        previousInput = currentInput;
    }

    public void SetEntity(Entity e)
    {
        
    }

    private void OnDrawGizmos()
    {
        if (spawnLocation != null && direction != null)
        {
            Gizmos.DrawLine(spawnLocation.position, direction.position);
        }
    }
}
