/*
 * Plays a sound each time the chosen sprite animation, while playing, returns to its first frame.
 */
using UnityEngine;

public class PlaySFXAtAnimationBegin : MonoBehaviour, IInjectableObject {
    [Inject]
    public ISoundLibrary InjectSoundLibrary {
        set => soundLibrary = value;
    }

    [SerializeField] private PlayableSounds sound;
    [SerializeField] private SpriteAnimator spriteAnimator;
    [SerializeField] private SpriteAnimation spriteAnimation;

    private ISoundLibrary soundLibrary;

    int prevFrame;

    private void Update() {
        if (spriteAnimator != null && spriteAnimator.IsPlaying(spriteAnimation)) {
            int curFrame = spriteAnimator.Animation.CurrentFrameIndex;

            // Fires only on a change to frame 0 from another frame, so the first play (prevFrame
            // starts at 0) and frames held at 0 stay silent. prevFrame updates only while this
            // animation plays.
            if (curFrame == 0 && prevFrame != 0) {
                soundLibrary.Play(sound);
            }

            prevFrame = curFrame;
        }
    }
}
