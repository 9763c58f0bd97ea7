/*
 * Base for blocks that react when a player hits them from below: on collision it checks the
 * direction from the block to the player and calls OnPlayerBumped only when that direction points
 * mostly down.
 */
using UnityEngine;

public abstract class InteractableBlock : MonoBehaviour
{
    [SerializeField] private float impactAngle = 0.8f;

    [Cheat]
    protected abstract void OnPlayerBumped(IPlayer target);

    private void OnCollisionEnter2D(Collision2D collision)
    {
        IPlayer player = collision.transform.GetComponent<IPlayer>(); 
        if (player != null)
        {
            Vector3 impactDirection = (player.GetPosition() - transform.position).normalized;
            Debug.DrawLine(player.GetPosition(), transform.position, Color.white, 3f);
            // The dot product with down is the cosine of the angle from straight down, so the
            // default 0.8 accepts players within about 37 degrees of directly below.
            if (Vector3.Dot(impactDirection, Vector3.down) > impactAngle)
            {
                OnPlayerBumped(player);
            }
        }
    }
}
