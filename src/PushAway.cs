/*
 * When a player collides, replaces the player's velocity with (±1, 1) times force, pointing away
 * from this object's parent on x. The speed is therefore force times √2.
 */
using UnityEngine;

public class PushAway : MonoBehaviour
{
    [SerializeField] private float force;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        IPlayer player = collision.transform.GetComponent<IPlayer>();
        if (player != null)
        {
            Vector3 direction = new Vector3(-1, 1, 0);
            if(transform.parent.position.x < player.GetPosition().x)
            {
                direction = new Vector3(1, 1, 0);
            }

            player.GetRigidbody().velocity = direction * force;
        }
    }
}
