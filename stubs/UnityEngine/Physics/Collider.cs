// Stand-in for Unity's 3D Collider (not the engine): a type only; 2D colliders are not Colliders.
namespace UnityEngine
{
    /// <summary>
    /// The 3D collider type; the game's objects carry none, so GetComponent&lt;Collider&gt;() finds nothing.
    /// </summary>
    public class Collider : Component
    {
    }
}
