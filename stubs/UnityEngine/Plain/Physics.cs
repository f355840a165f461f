// Part of the Unity engine stand-in: physics, plain but for rays and contacts. No body moves; the contacts of colliders
// (Collider, and the trigger and collision messages) and the rays' hits are done in Core/Contacts.cs.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; set; }

        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; set; }
    }

    // A ray or a line hits the nearest collider box that it crosses (Contacts.Cast).
    public static class Physics
    {
        // Unity's default for a ray without a mask: every layer but Ignore Raycast.
        const int k_defaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Contacts.Cast(origin, Vector3.Normalize(direction), maxDistance, k_defaultRaycastLayers, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit hitInfo;
            return Linecast(start, end, out hitInfo, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Contacts.Cast(start, Vector3.Normalize(end - start), Vector3.Distance(start, end), layerMask, out hitInfo);
        }
    }
}
