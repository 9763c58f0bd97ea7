// Stand-in for Unity's ContactPoint2D (not the engine): where two colliders touch.
namespace UnityEngine
{
    /// <summary>
    /// A point on the touching face and the normal pointing from the other collider to the receiver.
    /// </summary>
    public struct ContactPoint2D
    {
        internal ContactPoint2D(Vector2 point, Vector2 normal)
        {
            this.point = point;
            this.normal = normal;
        }

        public Vector2 point { get; }

        public Vector2 normal { get; }
    }
}
