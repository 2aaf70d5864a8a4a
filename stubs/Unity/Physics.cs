// Stand-in for Unity's physics (UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider, Rigidbody,
// Physics.Raycast, RaycastHit). Colliders are tested by their world bounds (axis-aligned boxes). As in Unity,
// trigger messages need a Rigidbody (kinematic is fine) on at least one side, and colliders under the same
// Rigidbody do not touch each other. Engine.Tick sends OnTriggerEnter/Stay/Exit and OnMouseOver/Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // World bounds of a local box centred at c with half size e.
        protected Bounds World(Vector3 c, Vector3 e)
        {
            Vector3 s = transform.lossyScale; Quaternion r = transform.rotation;
            e = Vector3.Scale(e, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 a = r * new Vector3(e.x, 0, 0), b = r * new Vector3(0, e.y, 0), d = r * new Vector3(0, 0, e.z);
            return new Bounds(transform.TransformPoint(c), 2f * new Vector3(
                Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(d.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(d.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(d.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => World(center, size * 0.5f);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * 2f * r);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1; // 0 = X, 1 = Y, 2 = Z
        public override Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.one * radius;
                e[direction] = Math.Max(height * 0.5f, radius);
                return World(center, e);
            }
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing moves a Rigidbody here: isKinematic and useGravity are only stored. A body
        /// serves just to enable trigger messages and to group colliders, whereas Unity simulates
        /// non-kinematic bodies under gravity.
        /// </summary>
        public bool isKinematic, useGravity = true;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider == null ? null : (collider.attachedRigidbody?.transform ?? collider.transform);
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2); // all but "Ignore Raycast"
        public static bool queriesHitTriggers = true;
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static GameObject hovered;

        static IEnumerable<Collider> Live() => Engine.behaviours.OfType<Collider>().Where(c => c.live);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger && !queriesHitTriggers) continue;
                float d = c.bounds.Enter(ray);
                if (d >= 0 && d <= maxDistance && d < hitInfo.distance) hitInfo = new RaycastHit { distance = d, point = ray.GetPoint(d), collider = c };
            }
            return hitInfo.collider != null;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        internal static void Step()
        {
            Collider[] live = Live().ToArray();
            Bounds[] bounds = live.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = live.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            // Only pairs that include a trigger take part. Solid contacts send no
            // OnCollisionEnter, OnCollisionStay or OnCollisionExit here, unlike Unity.
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && bounds[i].Intersects(bounds[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
            foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            // As in Unity, a collider that is disabled or destroyed while touching gets no exit message.
            foreach (var p in touching) if (!now.Contains(p) && p.Key.live && p.Value.live) Touch(p, "OnTriggerExit");
            touching = now;
        }

        static void Touch(KeyValuePair<Collider, Collider> p, string message)
        {
            Tell(p.Key, message, p.Value);
            Tell(p.Value, message, p.Key);
        }

        // The message goes to the scripts of the collider's object and of its Rigidbody's object.
        static void Tell(Collider c, string message, Collider other)
        {
            var targets = new List<GameObject> { c.gameObject };
            Rigidbody r = c.attachedRigidbody;
            if (r != null && r.gameObject != c.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets) SendAll(g, message, other);
        }

        internal static void SendAll(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) if (m.awoken) Engine.Send(m, message, args);
        }

        // OnMouseOver each frame for the collider under the mouse (seen from Camera.main), OnMouseExit when it leaves.
        internal static void MouseOver()
        {
            Camera cam = Camera.main;
            GameObject now = cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
            if (hovered != now && hovered) SendAll(hovered, "OnMouseExit");
            if (now != null) { if (hovered != now) SendAll(now, "OnMouseEnter"); SendAll(now, "OnMouseOver"); }
            hovered = now;
        }
    }
}
