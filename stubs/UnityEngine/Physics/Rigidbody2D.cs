// Stand-in for Unity's Rigidbody2D (not the engine): a body Physics2D moves each step.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D body: velocity, gravity scale, body type and mass; the colliders on its object and children belong to it.
    /// </summary>
    public class Rigidbody2D : Component
    {
        [NonSerialized] private Vector2 force;
        [NonSerialized] internal Vector2 moved;

        [field: NonSerialized]
        public Vector2 velocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        public float mass { get; set; } = 1f;

        /// <summary>
        /// The force acts over the next physics step: velocity += force / mass × step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            this.force += force;
        }

        internal bool IsDynamic => bodyType == RigidbodyType2D.Dynamic;

        /// <summary>
        /// Gravity and forces for a Dynamic body, then a Dynamic or Kinematic one moves by its velocity.
        /// </summary>
        internal void Step(float dt)
        {
            if (IsDynamic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            }
            force = new Vector2();
            moved = bodyType == RigidbodyType2D.Static ? new Vector2() : velocity * dt;
            transform.position += (Vector3)moved;
        }
    }
}
