// Stand-in for Unity's Bounds (not the engine): an axis-aligned box given by centre and size.
namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box; colliders report their world box as one.
    /// </summary>
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }

        public Vector3 size
        {
            get => extents * 2f;
            set => extents = value * 0.5f;
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x
                && min.y <= other.max.y && max.y >= other.min.y
                && min.z <= other.max.z && max.z >= other.min.z;
        }
    }
}
