// Stand-in for the game engine's physics (UnityEngine), not the engine: axis-aligned box colliders
// centred on their object, ray casts against them, and the overlaps that make trigger messages.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
    }

    // Rotation and scale are ignored: the box is size wide on each world axis.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Rigidbody : Component
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The nearest collider that the ray enters within maxDistance; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float low = box.transform.position[i] - box.size[i] / 2 - origin[i], high = low + box.size[i];
                    if (direction[i] == 0)
                    {
                        if (low > 0 || high < 0) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = low / direction[i], t2 = high / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= maxDistance && (hitInfo.collider is null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider is not null;
        }
    }
}
