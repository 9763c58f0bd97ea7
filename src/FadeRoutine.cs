/*
 * Fades the alpha of a set of UI graphics from a start opacity to a target opacity on a 0–255
 * scale, as an IEnumerator that a coroutine can yield on. Each MoveNext first writes the current
 * alpha to every graphic, then steps it toward the target. The step is clamped, so the fade lands
 * exactly on the target.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FadeRoutine : IEnumerator
{
    private float opacity;
    private float opacityStart;
    private float opacityTarget;
    /// <summary>
    /// The sign sets the fade direction: positive fades in and negative fades out. It also picks
    /// which comparison ends the fade and which clamp is applied.
    /// </summary>
    private float direction;
    private float fadeDuration;
    private Graphic[] targets;

    public FadeRoutine(Graphic[] graphics, float opacityStart, float opacityTarget, float direction, float fadeDuration = 0.5f)
    {
        targets = graphics;
        this.opacityStart = opacityStart;
        this.opacityTarget = opacityTarget;
        this.direction = direction;
        this.fadeDuration = fadeDuration;
        Reset();
    }

    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        foreach (Graphic g in targets)
        {
            g.color = new Color(g.color.r, g.color.g, g.color.b, opacity / 255);
        }

        // The target itself is written before the fade ends.
        if (OpacityReached())
        {
            return false;
        }

        // Moves 255 per fadeDuration seconds. Example: a 0.5 s fade at 60 frames per second steps
        // by 255 * (1/60) / 0.5 = 8.5 per frame, so 0 reaches 255 in 30 frames.
        opacity += 255 * Time.deltaTime / fadeDuration * direction;
        opacity = direction > 0 ? Mathf.Min(opacity, opacityTarget) : Mathf.Max(opacity, opacityTarget);
        return true;
    }

    private bool OpacityReached()
    {
        if((direction>0 && opacity >= opacityTarget) || (direction < 0 && opacity <= opacityTarget))
        {
            return true;
        }
        return false;
    }

    public void Reset()
    {
        opacity = opacityStart;
    }
}
