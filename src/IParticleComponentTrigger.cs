/*
 * Supplies the duration and color for a particle effect.
 */
using UnityEngine;

public interface IParticleComponentTrigger
{
    public float GetDuration();
    public Color GetColor();
}
