using UnityEngine;

/// <summary>
/// Arguably this data should be stored in a property in the `Player` script but this was my initial design and it works.
/// </summary>
[CreateAssetMenu(menuName = "Core/PlayerSettings")]
public class PlayerSettings : ScriptableObject
{
    public float TurningFlexibility = 0.2f;
    public float StoppedMovingSpeed = 1f;
    public float SpeedToSlide = 10f;
    public float ClimbCooldown = 0.7f;
    public float InvulnerabilityDuration = 1f;
    public float HoldItemFrameDuration = 0.3f;


    /// <summary>
    /// Collider shape per size; which pair applies is chosen by code that reads these settings, so
    /// both pairs must be filled in.
    /// </summary>
    public Vector2 BigSizeColliderOffset;
    public Vector2 BigSizeColliderSize;
    public Vector2 SmallSizeColliderOffset;
    public Vector2 SmallSizeColliderSize;
    /// <summary>
    /// Layer indices, not masks, so they must be valid values in the range 0 to 31.
    /// </summary>
    public int NormalLayer;
    public int ClimbingLayer;
    public PlayerAnimationGroup AnimationsSmall;
    public PlayerAnimationGroup AnimationsBig;
    public PlayerAnimationGroup AnimationsFireFlower;
    /// <summary>
    /// Frame sequences for holding an item, used with HoldItemFrameDuration.
    /// </summary>
    public Sprite[] standingPickup;
    public Sprite[] slidePickup;
}
