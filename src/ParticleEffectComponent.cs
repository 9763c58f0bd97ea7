/*
 * Plays a particle system tinted with the colour from an IParticleComponentTrigger that this
 * object touches from above, for the duration the trigger reports. Collision and trigger stay
 * events refresh the colour and timeLeft on every physics step while contact lasts. Update counts
 * timeLeft down and, on the frame it crosses zero, stops playback through UpdateParticleSystem.
 */
using NaughtyAttributes;
using UnityEngine;

public class ParticleEffectComponent : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;
    [SerializeField] private ParticleSystemRenderer particleSystemRenderer;

    [SerializeField] private float maxImpactAngle = 80f;
    
    [ReadOnly][SerializeField] private Color color;
    [ReadOnly][SerializeField] private float timeLeft;
    
    private Material material;

    private void Start()
    {
        // Reading renderer.material gives this renderer its own material instance, so tinting it
        // does not change other renderers that share the asset.
        material = particleSystemRenderer.material;
        
        UpdateParticleSystem();
    }

    private void Update()
    {
        float prev = timeLeft;
        
        timeLeft -= Time.deltaTime;
        // Acts only on the frame timeLeft crosses zero, so playback is stopped once rather than
        // every frame.
        if (prev > 0 && timeLeft <= 0)
        {
            UpdateParticleSystem();
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        CheckForParticleTrigger(collision.collider);
    }
    
    private void OnTriggerStay2D(Collider2D collision)
    {
        CheckForParticleTrigger(collision);
    }

    private void CheckForParticleTrigger(Collider2D collision)
    {
        IParticleComponentTrigger trigger = collision.gameObject.GetComponent<IParticleComponentTrigger>();

        var impactAngle = (transform.position - collision.transform.position).normalized;
        // Angle between up and the direction from the other object's centre to this one: 0 when
        // directly above, so the default 80 accepts nearly side-on contacts but rejects contacts
        // from below.
        float angle = Mathf.Acos(Vector3.Dot(Vector3.up, impactAngle)) * Mathf.Rad2Deg;

        if (angle > maxImpactAngle)
            return;
        
        if (trigger != null)
        {
            color = trigger.GetColor();
            timeLeft = trigger.GetDuration();

            UpdateParticleSystem();
        }
    }

    private void UpdateParticleSystem()
    {   
        if (particleSystem == null) 
            return;

        if (particleSystem.isPlaying && timeLeft <= 0)
        {
            particleSystem.Stop();
        }

        if (particleSystem.isStopped && timeLeft > 0)
        {
            particleSystem.Play();
        }

        material.color = color;
    }
}
