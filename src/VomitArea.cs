using UnityEngine;

/// <summary>
/// A pool that fills with vomit up to a maximum, its sprite growing with the level, and colours
/// the particles of whatever stands in it.
/// </summary>
public class VomitArea : MonoBehaviour, IParticleComponentTrigger
{
    [SerializeField] private float maxVomit = 100f;
    [SerializeField] private float fullHeight = 1f;
    [SerializeField] private Color color = Color.green;
    [SerializeField] private float duration = 1f;

    private SpriteRenderer spriteRenderer;
    private float vomit;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateHeight();
    }

    public void AddVomit(float amount)
    {
        vomit = Mathf.Min(vomit + amount, maxVomit);
        UpdateHeight();
    }

    private void UpdateHeight()
    {
        spriteRenderer.size = new Vector2(spriteRenderer.size.x, vomit / maxVomit * fullHeight);
    }

    public Color GetColor()
    {
        return color;
    }

    public float GetDuration()
    {
        return duration;
    }
}
