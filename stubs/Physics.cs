// A plain stand-in for Unity's 2D physics (Unity itself is not rebuilt): bodies, overlap tests and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float angularVelocity;
        public float rotation;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f;
            else force += f;
        }

        public void AddTorque(float t) => torque += t;

        internal void Integrate(float dt)
        {
            velocity = (velocity + force * dt) * (1 / (1 + drag * dt));
            angularVelocity += torque * dt;
            force = new Vector2(0, 0);
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            rotation += angularVelocity * dt;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal Vector2 center => transform.position;
        internal virtual Vector2 Closest(Vector2 p) => p;

        /// <summary>
        /// Physics steps once per frame with the frame's time, not on Unity's fixed timestep.
        /// </summary>
        internal static void Simulate(float dt)
        {
            if (dt == 0) return;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Integrate(dt);
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (a.gameObject != b.gameObject && moving && Overlap(a, b)) now.Add((a, b));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = contacts;
            contacts = now;
            foreach (var (a, b) in now.Except(before)) Enter(a, b);
            // Contacts with an object that went inactive are dropped without a message.
            foreach (var (a, b) in before.Except(now).Where(p => p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
            {
                // Separation always sends OnTriggerExit2D, even for solid pairs, where Unity sends
                // OnCollisionExit2D.
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
        }

        /// <summary>
        /// Collider scale and rotation are ignored and boxes stay axis-aligned, unlike Unity.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D circle) return (b.Closest(a.center) - a.center).magnitude < circle.radius;
            if (b is CircleCollider2D) return Overlap(b, a);
            Vector2 d = a.center - b.center, reach = (((BoxCollider2D)a).size + ((BoxCollider2D)b).size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y;
        }

        static void Enter(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
                return;
            }
            Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
            // Solid contacts only exchange velocity between two bodies and change nothing against
            // a collider without a body, whereas Unity's solver also pushes bodies apart and stops
            // them at static colliders.
            if (ra != null && rb != null)
            {
                // The two bodies swap their velocities along the line between them.
                Vector2 n = (b.center - a.center).normalized;
                float va = Vector2.Dot(ra.velocity, n), vb = Vector2.Dot(rb.velocity, n);
                ra.velocity += n * (vb - va);
                rb.velocity += n * (va - vb);
            }
            Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }

        static void Send(Collider2D to, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList()) behaviour.Send(message, arg);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Closest(Vector2 p) => new Vector2(
            Math.Clamp(p.x, center.x - size.x / 2, center.x + size.x / 2),
            Math.Clamp(p.y, center.y - size.y / 2, center.y + size.y / 2));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Closest(Vector2 p) => (p - center).magnitude <= radius ? p : center + (p - center).normalized * radius;
    }
}
