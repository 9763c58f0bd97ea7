/*
 * Drives sprite animation from Unity's frame loop. Awake starts the serialized start animation
 * unless Play already ran. Update advances the current playback by Time.deltaTime and copies its
 * sprite into the SpriteRenderer. Play swaps in a fresh playback.
 */
using UnityEngine;

/// <summary>
/// Plays SpriteAnimations frame by frame into the SpriteRenderer on its object.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
    [SerializeField] private SpriteAnimation startAnimation;

    private SpriteRenderer spriteRenderer;

    public SpriteAnimationPlayback Animation { get; private set; }

    public SpriteRenderer Renderer
    {
        get
        {
            // The renderer is fetched on first use and cached, so Play still works when another
            // script calls it before this one's Awake.
            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
            }
            return spriteRenderer;
        }
    }

    private void Awake()
    {
        // Animation is already set if Play ran before Awake, and that choice wins over
        // startAnimation.
        if (Animation == null && startAnimation != null)
        {
            Play(startAnimation);
        }
    }

    private void Update()
    {
        if (Animation != null)
        {
            Animation.Advance(Time.deltaTime);
            Renderer.sprite = Animation.CurrentSprite;
        }
    }

    /// <summary>
    /// The animation already running is left as it is unless restart; null stops animating.
    /// </summary>
    public void Play(SpriteAnimation animation, bool restart = false)
    {
        // A finished non-looping run does not count as playing, so asking for the same animation
        // again starts it over.
        if (!restart && IsPlaying(animation))
        {
            return;
        }

        Animation = animation != null ? new SpriteAnimationPlayback(animation) : null;
        if (Animation != null)
        {
            // Shows the first frame at once instead of waiting for the next Update.
            Renderer.sprite = Animation.CurrentSprite;
        }
    }

    public bool IsPlaying(SpriteAnimation animation)
    {
        return Animation != null && Animation.SpriteAnimation == animation && !Animation.IsDone;
    }

    public bool IsDone()
    {
        // With no animation set, the animator counts as done.
        return Animation == null || Animation.IsDone;
    }
}
