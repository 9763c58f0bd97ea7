/*
 * A player projectile picks a random animation variant, damages the first non-player damageable it
 * hits, and plays a matching finish animation before it removes itself. Setup plays a sound
 * through the injected library, so injection has to happen before Setup runs. Both the lifetime
 * timeout and a hit go through DestroyRoutine, and the destroyed flag guards it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PlayerProjectile : Entity, IProjctile, IInjectableObject
{
    [SerializeField] private SpriteAnimation[] animations;
    [SerializeField] private SpriteAnimation[] animationsFinished;
    [SerializeField] private float destroyDelay;

    private int index = 0;
    private ISoundLibrary soundLibrary;

    //IInjectableObject
    [Inject]
    public ISoundLibrary InjectSoundLibrary { set => soundLibrary = value; }


    public void Setup(Vector3 direction)
    {
        rigidbody.AddForce(direction);
        soundLibrary.Play(PlayableSounds.ABCSuitToss);
    }

    private void Start()
    {
        // The integer Range excludes its upper bound, so three animations give an index of 0, 1 or
        // 2. The same index selects the finish animation, so animationsFinished needs at least as
        // many entries as animations.
        index = Random.Range(0, animations.Length);
        spriteAnimator.Play(animations[index], true);
        StartCoroutine(DestroyRoutine(destroyDelay));
    }

    protected void OnCollisionEnter2D(Collision2D collision)
    {
        var damagable = collision.gameObject.GetComponent<IDamagable>();
        if (damagable != null && damagable is not IPlayer && !destroyed)
        {
            damagable.TakeDamage(gameObject);
            soundLibrary.Play(PlayableSounds.ABCSuitProjectileHit);
            StartCoroutine(DestroyRoutine());
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<DestroyedByPlayerBullets>() != null)
        {
            GameObject.Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// This is set once the finish sequence starts. It stops later hits from dealing damage and
    /// keeps a second DestroyRoutine from repeating the sequence.
    /// </summary>
    private bool destroyed = false;
    private IEnumerator DestroyRoutine(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        if (!destroyed)
        {
            // The projectile drops to 30% of its speed and loses its collider, so it cannot hit
            // anything while the finish animation plays.
            rigidbody.velocity = rigidbody.velocity * 0.3f;
            destroyed = true;
            GameObject.Destroy(GetComponent<Collider2D>());
            spriteAnimator.Play(animationsFinished[index], true);
            while (!spriteAnimator.IsDone())
                yield return null;
            GameObject.Destroy(gameObject);
        }
    }
}
