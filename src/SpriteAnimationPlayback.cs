/*
 * Turns elapsed time into a frame for one run of a SpriteAnimation. Advance adds the delta time,
 * wraps it into the duration when the animation loops, and clamps to the last frame otherwise. The
 * index starts at 0, so a new playback already shows the first frame.
 */
using UnityEngine;

/// <summary>
/// One animator's run of a SpriteAnimation: the time played and the frame it shows.
/// </summary>
public class SpriteAnimationPlayback
{
    private float time;

    public SpriteAnimation SpriteAnimation { get; }
    public int CurrentFrameIndex { get; private set; }
    public Sprite CurrentSprite => SpriteAnimation.Frames[CurrentFrameIndex];
    public bool IsDone => !SpriteAnimation.Loop && time >= Duration;
    private float Duration => SpriteAnimation.Frames.Length / SpriteAnimation.FrameRate;

    public SpriteAnimationPlayback(SpriteAnimation spriteAnimation)
    {
        SpriteAnimation = spriteAnimation;
    }

    public void Advance(float deltaTime)
    {
        time += deltaTime;
        int frameCount = SpriteAnimation.Frames.Length;
        if (SpriteAnimation.Loop)
        {
            time %= Duration;
            // time is already below Duration here, but rounding in time times FrameRate can still
            // reach frameCount, and the modulo maps that back to 0. For example, with 8 frames at
            // 10 per second, a time of 0.85 wraps to 0.05, which gives frame 0.
            CurrentFrameIndex = (int)(time * SpriteAnimation.FrameRate) % frameCount;
        }
        else
        {
            // time is not wrapped here, so IsDone can see it pass Duration, while the index stays
            // on the last frame.
            CurrentFrameIndex = Mathf.Min((int)(time * SpriteAnimation.FrameRate), frameCount - 1);
        }
    }
}
