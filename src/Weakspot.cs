using System;
using UnityEngine;

/// <summary>
/// The boss's weak spot: a player entering its trigger plays the hit animation and raises Trigger.
/// </summary>
public class Weakspot : MonoBehaviour
{
    [SerializeField] private SpriteAnimation hitAnimation;

    public event Action Trigger;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<IPlayer>() != null)
        {
            PlayHitAnimation();
            Trigger?.Invoke();
        }
    }

    public void PlayHitAnimation()
    {
        GetComponent<SpriteAnimator>().Play(hitAnimation, true);
    }
}
