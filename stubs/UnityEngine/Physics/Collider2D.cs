// Stand-in for Unity's Collider2D (not the engine): an axis-aligned box that Physics2D tests.
namespace UnityEngine
{
    /// <summary>
    /// Base of the 2D colliders: trigger flag, offset and the world box.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        /// <summary>
        /// The world box: offset and size scaled by the lossy scale (a negative x scale mirrors the offset).
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 position = transform.position;
                var center = new Vector3(position.x + offset.x * scale.x, position.y + offset.y * scale.y, 0f);
                return new Bounds(center, new Vector3(Size.x * Mathf.Abs(scale.x), Size.y * Mathf.Abs(scale.y), 0f));
            }
        }

        internal virtual Vector2 Size => new Vector2();

        /// <summary>
        /// The Rigidbody2D on this object or the nearest parent.
        /// </summary>
        internal Rigidbody2D Body => gameObject.GetComponentInParent<Rigidbody2D>();
    }
}
