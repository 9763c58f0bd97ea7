/*
 * Destroys its GameObject either after a fixed delay or once a SpriteAnimator reports done, as
 * chosen by waitForAnimator, and the inspector shows only the field for the chosen mode. If it is
 * waiting but no animator is assigned or found on the object, it logs a warning and removes only
 * this component, leaving the object alive.
 */
using UnityEngine;
using NaughtyAttributes;

public class Selfdestruct : MonoBehaviour
{
    [SerializeField] private bool waitForAnimator;
    [ShowIf("waitForAnimator")][SerializeField] private SpriteAnimator animator;
    [HideIf("waitForAnimator")][SerializeField] private float destructAfterSeconds;

    private void Start()
    {
        if (waitForAnimator)
        {
            if (animator == null)
            {
                animator = GetComponent<SpriteAnimator>();
            }

            if (animator == null)
            {
                Debug.LogWarning("No Animator for selfdestruct");
                // Disabling stops Update from running with a null animator before the deferred
                // Destroy takes effect.
                enabled = false;
                Destroy(this);
                return;
            }
        } else
        {
            Destroy(gameObject, destructAfterSeconds);
        }
    }

    private void Update()
    {
        if(waitForAnimator && animator.IsDone())
        {
            Destroy(gameObject);
        }
    }

}
