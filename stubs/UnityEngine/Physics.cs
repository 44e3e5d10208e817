// Stand-in for the Unity engine: Collider, BoxCollider, Physics raycasts and trigger contacts, RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get => m_Center;
            set => m_Center = value;
        }

        public Vector3 size
        {
            get => m_Size;
            set => m_Size = value;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) => Cast(ray, float.PositiveInfinity).ToArray();

        static List<BoxCollider> ActiveBoxes()
        {
            var boxes = new List<BoxCollider>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is BoxCollider box && box.enabled && !box.destroyed) boxes.Add(box);
            }
            return boxes;
        }

        // Each box is tested in its own local space, where it is axis-aligned; the ray parameter is the same in
        // both spaces, so with a unit direction it is the world distance.
        static List<RaycastHit> Cast(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = ray.direction.normalized;
            if (dir == Vector3.zero) return hits;
            // Boxes on the Ignore Raycast layer are hit too, because no layer filter is applied,
            // unlike Unity's default raycast layers, which leave that layer out.
            foreach (BoxCollider box in ActiveBoxes())
            {
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(ray.origin);
                Vector3 d = t.InverseTransformPoint(ray.origin + dir) - o;
                Vector3 half = Abs(box.size) * 0.5f;
                Vector3 min = box.center - half, max = box.center + half;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f)
                    {
                        miss = o[k] < min[k] || o[k] > max[k];
                        continue;
                    }
                    float t1 = (min[k] - o[k]) / d[k], t2 = (max[k] - o[k]) / d[k];
                    if (t1 > t2)
                    {
                        (t1, t2) = (t2, t1);
                    }
                    if (t1 > near)
                    {
                        near = t1;
                        axis = k;
                    }
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                if (miss || axis < 0 || near < 0f || near > maxDistance) continue;
                hits.Add(new RaycastHit
                {
                    point = ray.origin + dir * near,
                    distance = near,
                    collider = box,
                });
            }
            // Hits are sorted nearest first, so RaycastAll returns them in that order, while
            // Unity's RaycastAll gives no fixed order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // Each frame: every pair of boxes that overlaps now and did not in the last frame sends OnTriggerEnter to
        // the scripts of both objects.
        internal static void TriggerPass()
        {
            List<BoxCollider> boxes = ActiveBoxes();
            var now = new HashSet<(int, int)>();
            var entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Any two overlapping boxes on different objects count as a contact, whereas
                    // Unity sends OnTriggerEnter only when one collider is a trigger and a
                    // Rigidbody is involved.
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(a, b)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    var key = ia < ib ? (ia, ib) : (ib, ia);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        static void SendTrigger(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed)
                    Engine.Message(mb, "OnTriggerEnter", typeof(Collider), other);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Box(a, out Vector3 ca, out Vector3[] ua, out Vector3 ea);
            Box(b, out Vector3 cb, out Vector3[] ub, out Vector3 eb);
            Vector3 between = cb - ca;
            var axes = new List<Vector3>(15);
            axes.AddRange(ua);
            axes.AddRange(ub);
            foreach (Vector3 u in ua)
                foreach (Vector3 v in ub)
                    axes.Add(Vector3.Cross(u, v));
            foreach (Vector3 axis in axes)
            {
                if (axis.sqrMagnitude < 1e-10f) continue;
                float ra = 0f, rb = 0f;
                for (int k = 0; k < 3; k++)
                {
                    ra += ea[k] * Math.Abs(Vector3.Dot(ua[k], axis));
                    rb += eb[k] * Math.Abs(Vector3.Dot(ub[k], axis));
                }
                if (Math.Abs(Vector3.Dot(between, axis)) > ra + rb) return false;
            }
            return true;
        }

        static void Box(BoxCollider box, out Vector3 center, out Vector3[] axes, out Vector3 extents)
        {
            Transform t = box.transform;
            Quaternion r = t.rotation;
            center = t.TransformPoint(box.center);
            axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            extents = Abs(Vector3.Scale(box.size, t.lossyScale)) * 0.5f;
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }
}
