// Stand-in for Unity's Physics2D (not the engine): a simple box-against-box step, raycasts and overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The 2D physics world: moves bodies, pushes Dynamic ones out of solid colliders, sends the trigger and
    /// collision messages, and answers raycasts and box overlaps.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>
        /// Colliders this close count as touching, so a body resting on a floor keeps its contact.
        /// </summary>
        private const float Skin = 0.01f;

        /// <summary>
        /// The friction of the default 2D material, which applies when neither collider has a material.
        /// </summary>
        private const float Friction = 0.4f;

        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static List<Contact> contacts = new List<Contact>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignoredLayers.Add(pair);
            }
            else
            {
                ignoredLayers.Remove(pair);
            }
        }

        /// <summary>
        /// The nearest collider on the ray (triggers included); a ray starting inside one hits it at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, direction, distance, layerMask, true).FirstOrDefault();
        }

        /// <summary>
        /// Fills results with the filtered hits, nearest first, and gives their count.
        /// </summary>
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance)
        {
            results.Clear();
            results.AddRange(Cast(origin, direction, distance, contactFilter.useLayerMask ? contactFilter.layerMask.value : ~0, contactFilter.useTriggers));
            return results.Count;
        }

        /// <summary>
        /// Every collider on the mask touching the box (triggers included); the angle is not applied.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            var box = new Bounds(point, size);
            return Colliders().Where(c => InMask(c, layerMask) && c.bounds.Intersects(box)).ToArray();
        }

        internal static void Reset()
        {
            ignoredLayers.Clear();
            contacts.Clear();
            gravity = new Vector2(0f, -9.81f);
        }

        /// <summary>
        /// One step: bodies move, Dynamic ones are pushed out of solid colliders, then Enter/Stay/Exit messages go out.
        /// </summary>
        internal static void Simulate(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            foreach (Rigidbody2D body in Host.LiveObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.destroyed).ToList())
            {
                body.Step(dt);
            }
            List<Collider2D> colliders = Colliders();
            List<Rigidbody2D> bodies = colliders.Select(c => c.Body).ToList();
            var solids = new List<(Collider2D a, Collider2D b)>();
            var triggers = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D ra = bodies[i];
                    Rigidbody2D rb = bodies[j];
                    bool moving = (ra != null && ra.bodyType != RigidbodyType2D.Static) || (rb != null && rb.bodyType != RigidbodyType2D.Static);
                    if (ra == rb || !moving || ignoredLayers.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer))))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        triggers.Add((a, b));
                    }
                    else if ((ra != null && ra.IsDynamic) || (rb != null && rb.IsDynamic))
                    {
                        solids.Add((a, b));
                    }
                }
            }
            var touching = new List<Contact>();
            // Face-on contacts first, so a body crossing the seam between two floor boxes is lifted by the first one.
            foreach (var (a, b) in solids.OrderBy(p => Deepest(Gaps(p.a.bounds, p.b.bounds))))
            {
                Contact contact = Solve(a, b);
                if (contact != null)
                {
                    touching.Add(contact);
                }
            }
            // Friction: a Dynamic body resting on a collider loses speed along the contact, never past zero.
            foreach (Rigidbody2D body in touching.Select(c => c.normal.y > 0f ? c.a.Body : c.normal.y < 0f ? c.b.Body : null).Where(b => b != null && b.IsDynamic).Distinct())
            {
                float speed = Mathf.Max(Mathf.Abs(body.velocity.x) - Friction * gravity.magnitude * body.gravityScale * dt, 0f);
                body.velocity = new Vector2(body.velocity.x < 0f ? -speed : speed, body.velocity.y);
            }
            foreach (var (a, b) in triggers)
            {
                Vector2 gap = Gaps(a.bounds, b.bounds);
                if (Mathf.Max(gap.x, gap.y) <= Skin)
                {
                    touching.Add(new Contact { a = a, b = b, trigger = true });
                }
            }
            List<Contact> previous = contacts;
            contacts = touching;
            foreach (Contact c in touching)
            {
                Notify(c, previous.Any(p => p.Same(c)) ? "Stay" : "Enter");
            }
            foreach (Contact p in previous.Where(p => !touching.Any(c => c.Same(p))))
            {
                Notify(p, "Exit");
            }
        }

        /// <summary>
        /// Pushes the Dynamic side of an overlapping solid pair out and stops it; gives the contact when they touch.
        /// </summary>
        private static Contact Solve(Collider2D a, Collider2D b)
        {
            Bounds ba = a.bounds;
            Bounds bb = b.bounds;
            Vector2 gap = Gaps(ba, bb);
            if (Mathf.Max(gap.x, gap.y) > Skin)
            {
                return null;
            }
            Rigidbody2D ra = a.Body;
            Rigidbody2D rb = b.Body;
            Vector2 movedA = ra != null ? ra.moved : new Vector2();
            Vector2 movedB = rb != null ? rb.moved : new Vector2();
            // The axis is the one along which they came together this step, else the shallower one.
            Vector2 before = Gaps(Shift(ba, -movedA), Shift(bb, -movedB));
            bool xAxis = gap.x > gap.y;
            if ((before.x < 0f) != (before.y < 0f))
            {
                xAxis = before.y < 0f;
            }
            float depth = xAxis ? gap.x : gap.y;
            float side = (xAxis ? ba.center.x - bb.center.x : ba.center.y - bb.center.y) >= 0f ? 1f : -1f;
            Vector2 normal = xAxis ? new Vector2(side, 0f) : new Vector2(0f, side);
            if (depth < 0f)
            {
                bool aDynamic = ra != null && ra.IsDynamic;
                bool bDynamic = rb != null && rb.IsDynamic;
                float movedAlongA = Mathf.Abs(xAxis ? movedA.x : movedA.y);
                float movedAlongB = Mathf.Abs(xAxis ? movedB.x : movedB.y);
                bool pushA = aDynamic && (!bDynamic || movedAlongA > movedAlongB || movedAlongA == movedAlongB && side > 0f);
                Rigidbody2D mover = pushA ? ra : rb;
                Vector2 away = pushA ? normal : -normal;
                mover.transform.position += (Vector3)(away * -depth);
                Stop(mover, pushA ? rb : ra, away);
                ba = a.bounds;
                bb = b.bounds;
            }
            Vector2 point = xAxis
                ? new Vector2(side > 0f ? (ba.min.x + bb.max.x) / 2f : (ba.max.x + bb.min.x) / 2f, (Mathf.Max(ba.min.y, bb.min.y) + Mathf.Min(ba.max.y, bb.max.y)) / 2f)
                : new Vector2((Mathf.Max(ba.min.x, bb.min.x) + Mathf.Min(ba.max.x, bb.max.x)) / 2f, side > 0f ? (ba.min.y + bb.max.y) / 2f : (ba.max.y + bb.min.y) / 2f);
            return new Contact { a = a, b = b, point = point, normal = normal };
        }

        /// <summary>
        /// Ends the mover's velocity into the other (away points from the other to the mover); two Dynamic bodies
        /// share their velocity along the axis by mass instead.
        /// </summary>
        private static void Stop(Rigidbody2D mover, Rigidbody2D other, Vector2 away)
        {
            bool shared = other != null && other.IsDynamic;
            float v = Vector2.Dot(mover.velocity, away);
            float o = shared ? Vector2.Dot(other.velocity, away) : 0f;
            if (v >= o)
            {
                return;
            }
            float common = shared ? (v * mover.mass + o * other.mass) / (mover.mass + other.mass) : 0f;
            mover.velocity += away * (common - v);
            if (shared)
            {
                other.velocity += away * (common - o);
            }
        }

        /// <summary>
        /// Sends OnTrigger/OnCollision + phase + 2D to both sides; a side that is no longer live gets nothing.
        /// </summary>
        private static void Notify(Contact c, string phase)
        {
            if (c.trigger)
            {
                Deliver(c.a, "OnTrigger" + phase + "2D", c.b);
                Deliver(c.b, "OnTrigger" + phase + "2D", c.a);
            }
            else
            {
                Deliver(c.a, "OnCollision" + phase + "2D", new Collision2D(c.b, new ContactPoint2D(c.point, c.normal)));
                Deliver(c.b, "OnCollision" + phase + "2D", new Collision2D(c.a, new ContactPoint2D(c.point, -c.normal)));
            }
        }

        /// <summary>
        /// The message goes to every script of the collider's object, and of its body's object when that differs.
        /// </summary>
        private static void Deliver(Collider2D receiver, string message, object argument)
        {
            Send(receiver.gameObject, message, argument);
            Rigidbody2D body = receiver.Body;
            if (body != null && body.gameObject != receiver.gameObject)
            {
                Send(body.gameObject, message, argument);
            }
        }

        private static void Send(GameObject go, string message, object argument)
        {
            if (go.IsLive && go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in go.Behaviours().ToList())
                {
                    b.Send(message, argument);
                }
            }
        }

        private static List<Collider2D> Colliders()
        {
            return Host.LiveObjects().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => !c.destroyed && c.enabled).ToList();
        }

        private static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        /// <summary>
        /// The gap between two boxes on each axis; negative when they overlap on that axis.
        /// </summary>
        private static Vector2 Gaps(Bounds a, Bounds b)
        {
            return new Vector2(Mathf.Max(a.min.x, b.min.x) - Mathf.Min(a.max.x, b.max.x), Mathf.Max(a.min.y, b.min.y) - Mathf.Min(a.max.y, b.max.y));
        }

        private static float Deepest(Vector2 gap) => Mathf.Min(gap.x, gap.y);

        private static Bounds Shift(Bounds b, Vector2 by) => new Bounds(b.center + (Vector3)by, b.size);

        private static IEnumerable<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask, bool triggers)
        {
            float length = direction.magnitude;
            Vector2 dir = length > 0f ? direction / length : direction;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask) && (triggers || !c.isTrigger)))
            {
                Bounds b = c.bounds;
                float enter = 0f;
                float exit = distance;
                if (Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit) && Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit))
                {
                    hits.Add(new RaycastHit2D(c, origin + dir * enter, enter));
                }
            }
            return hits.OrderBy(h => h.distance);
        }

        /// <summary>
        /// Narrows the ray's [enter, exit] span to one axis of a box; false when the span is empty.
        /// </summary>
        private static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir;
            float t2 = (max - origin) / dir;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>
        /// Two colliders touching in a step: a trigger pair, or a solid pair with its point and normal (from b to a).
        /// </summary>
        private sealed class Contact
        {
            internal Collider2D a;
            internal Collider2D b;
            internal bool trigger;
            internal Vector2 point;
            internal Vector2 normal;

            internal bool Same(Contact o)
            {
                return trigger == o.trigger && (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }
        }
    }
}
