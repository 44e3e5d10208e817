// Stand-in for the Unity engine: GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform m_Transform;
        bool m_Active = true;
        string m_Tag = "Untagged";
        internal readonly bool isAsset;
        internal bool dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.assetDepth > 0;
            m_Transform = new Transform();
            m_Transform.Attach(this);
            components.Add(m_Transform);
            if (!isAsset) Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        /// <summary>
        /// Any int is stored as the layer here; Unity refuses values outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get => m_Tag;
            // Any string is taken as a tag here, and null becomes Untagged; Unity rejects a tag
            // not defined in its tag manager with an exception.
            set => m_Tag = value ?? "Untagged";
        }

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => m_Active && (m_Transform.parent is null || m_Transform.parent.gameObject.activeInHierarchy);

        internal void SetActiveRaw(bool value) => m_Active = value;

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            bool now = activeInHierarchy;
            if (isAsset || was == now) return;
            if (now) Engine.Activate(this);
            else Engine.Deactivate(this);
            Engine.AfterCall();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
                || componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            Component c = AttachNew(componentType);
            if (c is MonoBehaviour mb && !isAsset && activeInHierarchy)
            {
                Engine.Wake(mb);
                Engine.AfterCall();
            }
            return c;
        }

        internal Component AttachNew(Type type)
        {
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) Engine.behaviours.Add(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) list.Add(t);
            foreach (Transform child in go.m_Transform.children)
                Collect(child.gameObject, list, includeInactive);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (!isAsset && !destroyed && activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is not MonoBehaviour mb || mb.destroyed) continue;
                    Engine.Handler h = Engine.FindHandler(mb.GetType(), methodName, value?.GetType(), value == null);
                    if (h == null) continue;
                    received = true;
                    Engine.Call(mb, h, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                string error = "SendMessage " + methodName + " has no receiver!";
                if (UnityPlayer.ThrowExceptions) throw new InvalidOperationException(error);
                Debug.LogError(error);
            }
        }
    }

    public class Component : Object
    {
        GameObject m_GameObject;

        internal void Attach(GameObject go) => m_GameObject = go;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }
    }
}
