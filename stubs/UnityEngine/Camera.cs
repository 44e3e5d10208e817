// Stand-in for the Unity engine: Camera (perspective projection: left-handed, looking along its +z).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Projection here is always perspective; a Unity camera can also be orthographic.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        public float fieldOfView
        {
            get => m_FieldOfView;
            set => m_FieldOfView = value;
        }

        public Rect pixelRect => new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height);

        /// <summary>
        /// Always derived from the pixel rect here; Unity's aspect can also be set to override it.
        /// </summary>
        public float aspect
        {
            get
            {
                Rect r = pixelRect;
                return r.height == 0f ? 1f : r.width / r.height;
            }
        }

        float TanHalfFov => (float)Math.Tan(m_FieldOfView * 0.5 * Math.PI / 180.0);

        // Viewport (0..1, 0..1, z = distance along the view axis) to a point in camera space.
        Vector3 ViewportToCamera(Vector3 v)
        {
            float h = v.z * TanHalfFov;
            return new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = l.z * TanHalfFov;
            return new Vector3(0.5f + 0.5f * l.x / (h * aspect), 0.5f + 0.5f * l.y / h, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * ViewportToCamera(position);

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 onNear = transform.rotation * ViewportToCamera(new Vector3(position.x, position.y, m_NearClipPlane));
            return new Ray(transform.position + onNear, onNear);
        }
    }
}
