/// <summary>
/// Marks a trigger collider's object that ClimbingComponent lets the player climb.
/// </summary>
public interface IClimbable
{
}
