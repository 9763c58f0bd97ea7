/*
 * Animates a curtain by driving the "_Percent" float of a material from 0 to 1 when closing and
 * back to 0 when opening. It uses unscaled time, so it still runs when Time.timeScale is 0.
 * Callers can yield on the coroutines or poll IsDone, and the cheat methods start the coroutines
 * on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneTransitionEffects : MonoBehaviour, ICheatDefiner, ISceneTransitionEffects
{
    [SerializeField] private Material closureMaterial;
    [SerializeField] private float closureDuration;

    [SerializeField] private float openDuration;

    private bool done;

    private void Start()
    {
        // Resetting on start and on destroy keeps the material from staying partly closed.
        closureMaterial.SetFloat("_Percent", 0);
    }

    private void OnDestroy()
    {
        closureMaterial.SetFloat("_Percent", 0);
    }

    [Cheat]
    public void StartCloseCurtain()
    {
        StartCoroutine(CloseCurtain());
    }

    [Cheat]
    public void StartOpenCurtain()
    {
        StartCoroutine(OpenCurtain());
    }

    public IEnumerator CloseCurtain()
    {
        closureMaterial.SetFloat("_Percent", 0);
        done = false;
        for (float t = 0; t < closureDuration; t += Time.unscaledDeltaTime)
        {
            // With closureDuration 0.5, a frame at t = 0.25 sets 0.5; a zero duration skips the
            // loop and jumps straight to 1.
            closureMaterial.SetFloat("_Percent", t / closureDuration);
            yield return null;
        }
        closureMaterial.SetFloat("_Percent", 1);
        done = true;


    }

    public IEnumerator OpenCurtain()
    {
        closureMaterial.SetFloat("_Percent", 1);
        done = false;
        for (float t = 0; t < openDuration; t += Time.unscaledDeltaTime)
        {
            closureMaterial.SetFloat("_Percent", 1 - t / openDuration);
            yield return null;
        }
        closureMaterial.SetFloat("_Percent", 0);
        done = true;
    }

    public bool IsDone()
    {
        return done;
    }
}
