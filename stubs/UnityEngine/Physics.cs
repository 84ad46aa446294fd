// Stands in for Unity's physics (not the real engine): a ray or point hits the active scene object
// with an enabled collider nearest to it in x and y, within half a unit; of objects at the same
// spot, the one in front (lowest z) is hit.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = Nearest<Collider>(ray.origin) };
            return hit.collider != null;
        }

        // The collider of that type nearest to the point.
        internal static T Nearest<T>(Vector3 point) where T : Behaviour
        {
            T best = null;
            float bestDistance = 0f;
            foreach (GameObject g in SceneHost.objects)
            {
                T c = g.GetComponent<T>();
                if (c == null || !c.enabled || !g.activeInHierarchy || !SceneHost.InScene(g))
                {
                    continue;
                }
                Vector3 p = g.transform.position;
                float d = (float)Math.Sqrt((p.x - point.x) * (p.x - point.x) + (p.y - point.y) * (p.y - point.y));
                if (d <= 0.5f && (best == null || d < bestDistance - 1e-4f
                    || d < bestDistance + 1e-4f && p.z < best.transform.position.z))
                {
                    best = c;
                    bestDistance = d;
                }
            }
            return best;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Physics.Nearest<Collider2D>(origin) };
        }
    }
}
