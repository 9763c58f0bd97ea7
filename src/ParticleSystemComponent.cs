/*
 * Lets other code start the assigned particle system.
 */
using UnityEngine;

public class ParticleSystemComponent : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;

    public void Play()
    {
        particleSystem.Play();
    }
}
