// Part of the Unity engine stand-in: the parts of physics that are done, contacts and rays. A Collider is a box (center
// and size in its object's space, a 1 m cube by default). After each frame's updates every pair of active colliders, one
// of them on or under a Rigidbody, whose boxes newly overlap gets OnTriggerEnter (OnCollisionEnter when neither is a
// trigger) on both objects, and OnTriggerExit / OnCollisionExit when they part. A collider that goes inactive or is
// destroyed leaves its contacts without a message, as in Unity. A ray (Physics.Raycast, Physics.Linecast) hits the
// nearest active box that it crosses within its distance and layer mask, triggers included; a box that holds the ray's
// start is not hit.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Collider : Component
    {
        Vector3 m_center = Vector3.zero;
        Vector3 m_size = Vector3.one;
        bool m_isTrigger;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }
        public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                Rigidbody r = t.m_gameObject.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>The world-space box around the collider's corners.</summary>
        internal void GetBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = m_center + new Vector3((i & 1) == 0 ? -m_size.x : m_size.x, (i & 2) == 0 ? -m_size.y : m_size.y,
                    (i & 4) == 0 ? -m_size.z : m_size.z) * 0.5f;
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
        }
    }

    internal static class Contacts
    {
        sealed class Shape
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 min, max;
        }

        static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            s_touching.Clear();
        }

        /// <summary>The boxes of the active colliders in the scene.</summary>
        static List<Shape> Shapes()
        {
            List<Shape> shapes = new List<Shape>();
            foreach (GameObject go in EngineLoop.s_objects.ToArray())
            {
                if (!go.IsLive() || !go.IsListed()) continue;
                foreach (Component c in go.m_components)
                {
                    Collider collider = c as Collider;
                    if (collider == null || collider.m_destroyed) continue;
                    Shape s = new Shape();
                    s.collider = collider;
                    s.body = collider.Body();
                    collider.GetBox(out s.min, out s.max);
                    shapes.Add(s);
                }
            }
            return shapes;
        }

        /// <summary>The nearest box on a layer of the mask that the ray from start along the unit direction enters
        /// within the distance; a box that holds the start is passed over.</summary>
        internal static bool Cast(Vector3 start, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (Shape s in Shapes())
            {
                if ((layerMask & (1 << s.collider.m_gameObject.layer)) == 0) continue;
                float near = 0, far = distance;
                if (Slab(start.x, direction.x, s.min.x, s.max.x, ref near, ref far)
                    && Slab(start.y, direction.y, s.min.y, s.max.y, ref near, ref far)
                    && Slab(start.z, direction.z, s.min.z, s.max.z, ref near, ref far)
                    && !Holds(s, start))
                {
                    hitInfo.collider = s.collider;
                    hitInfo.point = start + direction * near;
                    distance = near;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Narrows [near, far] to where the ray lies between min and max on one axis; false when nothing is left.</summary>
        static bool Slab(float start, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return start >= min && start <= max;
            float a = (min - start) / direction, b = (max - start) / direction;
            near = System.Math.Max(near, System.Math.Min(a, b));
            far = System.Math.Min(far, System.Math.Max(a, b));
            return near <= far;
        }

        static bool Holds(Shape s, Vector3 p)
        {
            return s.min.x < p.x && p.x < s.max.x && s.min.y < p.y && p.y < s.max.y && s.min.z < p.z && p.z < s.max.z;
        }

        internal static void Run()
        {
            List<Shape> shapes = Shapes();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if ((a.body == null && b.body == null) || a.body == b.body || !Overlap(a, b)) continue;
                    now.Add((a.collider, b.collider));
                }
            }
            foreach ((Collider, Collider) pair in new List<(Collider, Collider)>(s_touching))
            {
                if (now.Contains(pair)) continue;
                s_touching.Remove(pair);
                if (Live(pair.Item1) && Live(pair.Item2)) Tell(pair.Item1, pair.Item2, "Exit");
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (!s_touching.Add(pair)) continue;
                if (Live(pair.Item1) && Live(pair.Item2)) Tell(pair.Item1, pair.Item2, "Enter");
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y
                && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        static bool Live(Collider c)
        {
            return !c.m_destroyed && c.m_gameObject != null && c.m_gameObject.IsLive();
        }

        static void Tell(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Send(a, b, message, trigger);
            Send(b, a, message, trigger);
        }

        /// <summary>The message goes to the collider's object and, when it is another, to its Rigidbody's object.</summary>
        static void Send(Collider self, Collider other, string message, bool trigger)
        {
            object arg = trigger ? (object)other : new Collision { collider = other };
            List<GameObject> receivers = new List<GameObject> { self.m_gameObject };
            Rigidbody body = self.Body();
            if (body != null && body.m_gameObject != self.m_gameObject) receivers.Add(body.m_gameObject);
            foreach (GameObject go in receivers)
            {
                if (!go.IsLive()) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed || !mb.m_awoken) continue;
                    MethodInfo m = EngineLoop.FindMethod(mb.GetType(), message, -1);
                    if (m != null) EngineLoop.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
                }
            }
        }
    }
}
