// Stand-in for Unity's ForceMode2D (not the engine): the one mode the game uses.
namespace UnityEngine
{
    /// <summary>
    /// How Rigidbody2D.AddForce applies its force.
    /// </summary>
    public enum ForceMode2D
    {
        Force = 0
    }
}
