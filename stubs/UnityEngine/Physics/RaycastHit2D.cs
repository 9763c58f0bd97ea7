// Stand-in for Unity's RaycastHit2D (not the engine): what a ray hit; false when nothing.
namespace UnityEngine
{
    /// <summary>
    /// A ray's hit: point, distance, collider and the hit object's transform.
    /// </summary>
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
        }

        public Vector2 point { get; }

        public float distance { get; }

        public Collider2D collider { get; }

        /// <summary>
        /// The hit collider's body transform, or the collider's own when it has no body.
        /// </summary>
        public Transform transform => collider == null ? null : collider.Body != null ? collider.Body.transform : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
