// Stand-in for Unity's KeyCode (not the engine): the keys the game reads.
namespace UnityEngine
{
    /// <summary>
    /// Keyboard keys.
    /// </summary>
    public enum KeyCode
    {
        None,
        C,
        D,
        Space,
        RightArrow
    }
}
