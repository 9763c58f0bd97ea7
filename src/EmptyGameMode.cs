/// <summary>
/// A GameMode with no behaviour beyond the base class, usable for scenes that need only scene
/// injection.
/// </summary>
public class EmptyGameMode : GameMode
{
}
