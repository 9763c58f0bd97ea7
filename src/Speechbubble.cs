/*
 * Shows text lines in a speech bubble in the current language, English or German. Start finds the
 * child text, the sprite renderer and an optional Animator, then either loops showing and hiding
 * lines after a random wait of up to 6 s, or hides the bubble. TriggerText shows a single line for
 * a given time. Lines are picked at random, or cycled in order when showInSequence is set. Start
 * also unparents the object, so it keeps its world position but no longer follows its former
 * parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class Speechbubble : MonoBehaviour, IInjectableObject
{
    [SerializeField] private string[] textsDE;
    [SerializeField] private string[] textsENG;
    [SerializeField] private float textDuration;
    [SerializeField] private float textPause;
    [SerializeField] private bool dontStartLoop;
    [SerializeField] private bool showBig;
    [SerializeField] private bool showInSequence;

    private int sequenceCount;

    private TMP_Text textDisplay;
    private SpriteRenderer spriteRenderer;
    private Animator animator;

    [Inject]
    public ITextLibrary InjectTextLibrary { set => textLibrary = value; }
    private ITextLibrary textLibrary;

	private void Start()
    {
        textDisplay = GetComponentInChildren<TMP_Text>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool("big", showBig);
        }
        // The loop needs both language arrays to be non-empty and dontStartLoop to be off;
        // otherwise the bubble starts hidden.
        if (textDisplay != null && spriteRenderer != null && textsDE.Length > 0 && textsENG.Length > 0 && !dontStartLoop)
        {
            StartCoroutine(SpeechbubbleRoutine());
        } else
        {
            HideText();
        }
        transform.parent = null;
    }

	private IEnumerator SpeechbubbleRoutine()
    {
        yield return new WaitForSeconds(Random.value * 6);
        while (true)
        {
            ShowNewText();

            yield return new WaitForSeconds(textDuration);
            HideText();

            yield return new WaitForSeconds(textPause);
        }
    }

    public void TriggerText(float dur)
    {
        StartCoroutine(ToggleSingleSpeechbubble(dur));
    }

    private IEnumerator ToggleSingleSpeechbubble(float t)
    {
        ShowNewText();

        yield return new WaitForSeconds(t);
        HideText();
    }

    private void ShowNewText()
    {
        string text = "";

        // The index range comes from textsDE and is used on both arrays, so textsENG needs at
        // least as many entries.
        int index = showInSequence ? sequenceCount : Random.Range(0, textsDE.Length);

        if(textLibrary.GetLanguage() == Language.English)
        {
            text = textsENG[index];
        } else
        {
            text = textsDE[index];
        }

        textDisplay.text = text;
        if (animator != null)
        {
            animator.SetBool("show", true);
        } else
        {
            spriteRenderer.enabled = true;
        }

        if (showInSequence)
        {
            sequenceCount = (sequenceCount + 1) % textsDE.Length;
        }
    }

    /// <summary>
    /// With an Animator, only the show flag is cleared and the text is kept; without one, the
    /// sprite is disabled and the text emptied.
    /// </summary>
    private void HideText()
    {
        if (animator != null)
        {
            animator.SetBool("show", false);
        }
        else
        {
            spriteRenderer.enabled = false;

            textDisplay.text = "";
        }
    }
}
