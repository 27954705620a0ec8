// Stands in for the Unity engine: 2D bodies, box colliders, the camera and its rays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>One step of force on a unit mass: force × 0.02 s added to the velocity.</summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * 0.02f;
            velocity.y += force.y * 0.02f;
        }
    }

    /// <summary>A box of a size around its transform.</summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 p) => Math.Abs(p.x - transform.position.x) * 2 <= size.x && Math.Abs(p.y - transform.position.y) * 2 <= size.y;

        internal bool Overlaps(Collider2D o) => Math.Abs(o.transform.position.x - transform.position.x) * 2 < size.x + o.size.x
            && Math.Abs(o.transform.position.y - transform.position.y) * 2 < size.y + o.size.y;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The collider under the ray's point, for a 2D scene seen along z.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => new RaycastHit2D { collider = Engine.Active<Collider2D>().FirstOrDefault(c => c.Contains(ray.origin)) };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>An orthographic camera over a screen of pixelWidth × pixelHeight, pixels counted from the bottom left.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 c = transform.position;
            float x = c.x + (2 * pos.x / pixelWidth - 1) * orthographicSize * pixelWidth / pixelHeight;
            float y = c.y + (2 * pos.y / pixelHeight - 1) * orthographicSize;
            return new Ray(new Vector3(x, y, c.z), new Vector3(0, 0, 1));
        }
    }
}
