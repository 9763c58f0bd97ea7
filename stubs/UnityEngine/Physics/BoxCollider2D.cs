// Stand-in for Unity's BoxCollider2D (not the engine): a box of the given size.
namespace UnityEngine
{
    /// <summary>
    /// A box collider.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Size => size;
    }
}
