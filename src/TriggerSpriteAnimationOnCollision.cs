/*
 * On the first trigger entry by any collider, plays the configured animation if both it and a
 * SpriteAnimator exist, plays the sound, and removes this component so later entries do nothing.
 */
using UnityEngine;

public class TriggerSpriteAnimationOnCollision : MonoBehaviour, IInjectableObject {
    [Inject]
    public ISoundLibrary InjectSoundLibrary {
        set => soundLibrary = value;
    }

    [SerializeField] private SpriteAnimation animation;
    [SerializeField] private PlayableSounds soundToPlay;

    private ISoundLibrary soundLibrary;
    private SpriteAnimator animator;

    private void OnTriggerEnter2D(Collider2D collision) {
        animator = GetComponent<SpriteAnimator>();
        if (animator != null && animation != null) {
            animator.Play(animation, true);
        }

        soundLibrary.Play(soundToPlay);

        Destroy(this);
    }
}
