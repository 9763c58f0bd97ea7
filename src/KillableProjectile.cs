/*
 * Enemy projectile that is launched by a force and removed when it hits anything damageable.
 */
using UnityEngine;

public class KillableProjectile : Enemy, IProjctile
{
    [SerializeField] private bool stepOnKillsIt = default;

    public void Setup(Vector3 direction)
    {
        rigidbody.AddForce(direction);
    }

    protected override void SetupStateMachine()
    {
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        IDamagable damagable = collision.gameObject.GetComponent<IDamagable>();

        if(damagable != null)
        {
            // A player landing on it goes through Enemy's collision handling only when
            // stepOnKillsIt is set; every other damageable contact just destroys the projectile.
            if(damagable is IPlayer)
            {
                if(stepOnKillsIt)
                {
                    base.OnCollisionEnter2D(collision);

                    return;
                }
            }

            Destroy(gameObject);
        }
    }
}
