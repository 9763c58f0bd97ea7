/*
 * Once, at Start, plays a random one of the listed animations on the object's SpriteAnimator, but
 * only when the list has more than one entry, then removes this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimationRandomizer : MonoBehaviour
{
    private SpriteAnimator spriteAnimator;

    [SerializeField] private List<SpriteAnimation> spriteAnimations;

    private void Start()
    {
        spriteAnimator = GetComponent<SpriteAnimator>();
        if(spriteAnimator != null && spriteAnimations != null && spriteAnimations.Count > 1)
        {
            spriteAnimator.Play(spriteAnimations[Random.Range(0, spriteAnimations.Count)], false);
        }

        Destroy(this);
    }
}
