/// <summary>
/// Marks a component whose public [Cheat] methods CheatFinder lists.
/// </summary>
public interface ICheatDefiner
{
}
