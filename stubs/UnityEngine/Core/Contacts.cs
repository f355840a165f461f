// Part of the Unity engine stand-in: the one part of physics that is done, contacts. A Collider is a box (center and
// size in its object's space, a 1 m cube by default). After each frame's updates every pair of active colliders, one
// of them on or under a Rigidbody, whose boxes newly overlap gets OnTriggerEnter (OnCollisionEnter when neither is a
// trigger) on both objects, and OnTriggerExit / OnCollisionExit when they part. A collider that goes inactive or is
// destroyed leaves its contacts without a message, as in Unity.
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

        internal static void Run()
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
