// Stand-in for Unity's Collision2D (not the engine): what a collision message tells the receiver.
namespace UnityEngine
{
    /// <summary>
    /// The other side of a collision: its collider, body, object and the contact.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other, ContactPoint2D contact)
        {
            collider = other;
            rigidbody = other.Body;
            contacts = new[] { contact };
        }

        public Collider2D collider { get; }

        public Rigidbody2D rigidbody { get; }

        /// <summary>
        /// The other body's object, or the other collider's when it has no body.
        /// </summary>
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;

        public Transform transform => gameObject.transform;

        public ContactPoint2D[] contacts { get; }

        public ContactPoint2D GetContact(int index) => contacts[index];
    }
}
