using UnityEngine;

/// <summary>
/// A sprite animation asset: its frames, shown at FrameRate frames per second, once or looping.
/// </summary>
[CreateAssetMenu(menuName = "Core/SpriteAnimation")]
public class SpriteAnimation : ScriptableObject
{
    public Sprite[] Frames;
    public float FrameRate = 12f;
    public bool Loop = true;
}
