// A plain stand-in for Unity's engine, not Unity: plain 2D physics (axis-aligned boxes, gravity,
// blocking, collision and trigger messages, ray queries) and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of size about its transform's position plus offset.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1), offset;

        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true, freezeRotation;
        internal float stepVelocityX;
        internal HashSet<Collider2D> contacts = new HashSet<Collider2D>();

        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = velocity + force;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, skin = 0.0001f;
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => overlapping.Clear();

        static List<Collider2D> Colliders() =>
            Engine.Active().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static IEnumerable<Collider2D> OnMask(int layerMask) => Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        static bool Overlap(Collider2D a, Collider2D b) =>
            a.min.x < b.max.x - skin && a.max.x > b.min.x + skin && a.min.y < b.max.y - skin && a.max.y > b.min.y + skin;

        /// <summary>
        /// The nearest collider on a mask layer that the segment from origin crosses.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var c in OnMask(layerMask))
            {
                float enter = 0, leave = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (direction[axis] == 0)
                    {
                        if (origin[axis] < c.min[axis] || origin[axis] > c.max[axis]) leave = -1;
                        continue;
                    }
                    float t1 = (c.min[axis] - origin[axis]) / direction[axis], t2 = (c.max[axis] - origin[axis]) / direction[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        /// <summary>
        /// The collider on a mask layer under the ray's point.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask) => new RaycastHit2D
        {
            collider = OnMask(layerMask).FirstOrDefault(c =>
                ray.origin.x >= c.min.x && ray.origin.x <= c.max.x && ray.origin.y >= c.min.y && ray.origin.y <= c.max.y)
        };

        /// <summary>
        /// Simulated bodies fall, move axis by axis and stop against the solid colliders of other
        /// objects; a body resting on one loses its horizontal speed unless a script changed it since
        /// the last step. Then trigger overlaps are compared with the last step's.
        /// </summary>
        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var body in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(b => b != null && b.simulated).Distinct().ToList())
            {
                var box = body.gameObject.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                var touched = new HashSet<Collider2D>();
                bool pushed = body.velocity.x != body.stepVelocityX, resting = false;
                body.velocity.y += gravity * Time.deltaTime;
                for (int axis = 0; axis < 2; axis++)
                {
                    float move = body.velocity[axis] * Time.deltaTime;
                    var position = body.transform.position;
                    position[axis] += move;
                    body.transform.position = position;
                    foreach (var other in colliders)
                    {
                        if (move == 0 || box == null || other.isTrigger || other.gameObject == body.gameObject || !Overlap(box, other))
                        {
                            continue;
                        }
                        position[axis] += move > 0 ? other.min[axis] - box.max[axis] : other.max[axis] - box.min[axis];
                        body.transform.position = position;
                        body.velocity[axis] = 0;
                        resting |= axis == 1 && move < 0;
                        touched.Add(other);
                    }
                }
                if (resting && !pushed)
                {
                    body.velocity.x = Math.Abs(body.velocity.x) < 0.01f ? 0 : body.velocity.x * 0.8f;
                }
                body.stepVelocityX = body.velocity.x;
                foreach (var other in touched.Except(body.contacts))
                {
                    Engine.Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                    Engine.Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                }
                body.contacts = touched;
            }

            var now = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders
                where a.GetComponent<Rigidbody2D>() != null
                from b in colliders
                where b.isTrigger && b.gameObject != a.gameObject && Overlap(a, b)
                select (a, b));
            foreach (var (a, b) in now.Except(overlapping))
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in overlapping.Except(now))
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                {
                    if (self.gameObject.activeInHierarchy)
                    {
                        Engine.Send(self.gameObject, "OnTriggerExit2D", other);
                    }
                }
            }
            overlapping = now;
        }
    }

    /// <summary>
    /// Screen pixels map to world units at a fixed 100 to 1 about the camera's position, the screen
    /// 1920 by 1080.
    /// </summary>
    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 100, centreX = 960, centreY = 540;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(
            new Vector3(transform.position.x + (pos.x - centreX) / pixelsPerUnit, transform.position.y + (pos.y - centreY) / pixelsPerUnit, transform.position.z),
            new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            (position.x - transform.position.x) * pixelsPerUnit + centreX, (position.y - transform.position.y) * pixelsPerUnit + centreY, 0);
    }
}
