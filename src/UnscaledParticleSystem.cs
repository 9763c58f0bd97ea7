/*
 * While time is nearly stopped (scale below 0.01), advances the particle system and its children
 * by unscaled frame time without restarting it, so it keeps moving.
 */
using UnityEngine;

public class UnscaledParticleSystem : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;

    private void Update()
    {
        if(Time.timeScale < 0.01f)
        {
            particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
