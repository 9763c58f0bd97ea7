/*
 * Pickable item. When a PickupComponent collects it, the item attaches to the picker at its
 * offset, plays its sound and loses its collider so it can't be picked twice. It then despawns at
 * once for PickupObject.None, or after a 0.3 second delay otherwise. Subclasses extend
 * NotifyPickup and call base last.
 */
using System.Collections;
using UnityEngine;

public class Item : Entity, IPickupable, IInjectableObject
{
    [SerializeField] private PickupObject pickup = default;
    [SerializeField] private PlayableSounds onPickupSound = PlayableSounds.CollectItem;

    private ISoundLibrary soundLibrary;
    [Inject]
    public ISoundLibrary InjectSoundLibrary { set { soundLibrary = value; } }

    public PickupObject GetPickupObject()
    {
        return pickup;
    }

    public virtual void NotifyPickup(PickupComponent picker)
    {
        // Set Transform
        transform.parent = picker.transform;
        // As a child of the picker it follows the picker until it is destroyed.
        transform.localPosition = picker.PickupOffset();

        // Play Clip

        soundLibrary.Play(onPickupSound);

        // Prevent being picked again
        Collider2D collider = GetComponent<Collider2D>();
        if(collider != null)
        {
            Destroy(collider);
        }

        StartCoroutine(PickupRoutine());
    }

    private IEnumerator PickupRoutine()
    {
        // The pickup sound has already played for None; only the scale reset and the delay are
        // skipped.
        if (pickup == PickupObject.None)
        {
            Destroy(gameObject);

            yield break;
        }

        // Set to default size
        transform.localScale = Vector3.one;

        // Wait for animation to play
        yield return new WaitForSeconds(0.3f);

        // Despawn
        Destroy(gameObject);
    }

    public Transform GetTransform()
    {
        return transform;
    }

}
