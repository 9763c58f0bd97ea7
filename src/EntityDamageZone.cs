/*
 * Damages IDamagable colliders that touch this trigger, on entry and, when alsoCheckOnStay is set,
 * on every physics step while they stay. onlyDamagePlayer limits the targets to IPlayer. Before
 * dealing damage it can start a temporary material change on its own sprite, and it can destroy
 * itself after the first hit.
 */
using UnityEngine;

public class EntityDamageZone : MonoBehaviour, IInjectableObject 
{ 
    [Inject] public IGameInfo InjectGameInfo { set => gameInfo = value; }

    [SerializeField] private bool onlyDamagePlayer;
    [SerializeField] private bool alsoCheckOnStay;
    [SerializeField] private bool destroyAfterContact;
    [SerializeField] private bool makeWhiteOnDamage;

    protected IGameInfo gameInfo;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        CheckForDamage(collision);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(alsoCheckOnStay)
        {
            CheckForDamage(collision);
        }
    }

    private void CheckForDamage(Collider2D collider)
    {
        var entity = collider.GetComponent<IDamagable>();
        if (entity != null)
        {
            if (!onlyDamagePlayer || entity is IPlayer)
            {
                if(makeWhiteOnDamage)
                {
                    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
                    if(spriteRenderer != null)
                    {
                        StartCoroutine(gameInfo.SetMaterialTemp(spriteRenderer, 1, 8));
                    } 
                }
                entity.TakeDamage(gameObject);
                if(destroyAfterContact)
                {
                    // Destroy takes effect at the end of the frame, so the damage already dealt
                    // stands, and the material coroutine started on this component stops along
                    // with the object.
                    Destroy(gameObject);
                }
            }
        }
    }
}
