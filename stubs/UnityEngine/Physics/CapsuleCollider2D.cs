// Stand-in for Unity's CapsuleCollider2D (not the engine): counts as the box around the capsule.
namespace UnityEngine
{
    /// <summary>
    /// A capsule collider, tested as its bounding box.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Size => size;
    }
}
