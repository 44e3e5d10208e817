// Stand-in for the Unity engine: Object (null-equality of destroyed objects, Destroy, Find, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int m_InstanceID = ++nextId;
        string m_Name = "";
        internal bool destroyed, dying, queued;

        public Object()
        {
            Engine.live.Add(this);
        }

        public string name
        {
            get { return this is Component c && c.gameObject is not null ? c.gameObject.name : m_Name; }
            set { if (this is Component c && c.gameObject is not null) c.gameObject.name = value; else m_Name = value; }
        }

        public int GetInstanceID() => m_InstanceID;

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            if (other != null && other is not Object) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() => m_InstanceID;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.RequestDestroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) return;
            Transform t = go.transform;
            while (t.parent is not null) t = t.parent;
            t.gameObject.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool posed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // A plain Object is copied field by field with MemberwiseClone, so every field is
                // shared shallowly, serialized or not; Unity copies such an object through its
                // serializer instead.
                var copy = (Object)original.MemberwiseClone();
                copy.Register();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopySerialized(pair.Key, pair.Value, map, 0);

            root.name = src.name + "(Clone)";
            Transform rt = root.transform, st = src.transform;
            if (parent is not null)
            {
                rt.AttachRaw(parent);
            }
            else
            {
                rt.localPosition = st.position;
                rt.localRotation = st.rotation;
            }
            if (posed)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            if (!root.isAsset && root.activeInHierarchy) Engine.Activate(root);
            Engine.AfterCall();
            return original is GameObject ? root : map[original];
        }

        void Register()
        {
            m_InstanceID = ++nextId;
            destroyed = dying = queued = false;
            Engine.live.Add(this);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.SetActiveRaw(src.activeSelf);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (c is not Transform) map[c] = go.AttachNew(c.GetType());
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.AttachRaw(go.transform);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            return serializedFields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t == typeof(object)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested arrays and lists pass this check, so jagged arrays and lists of lists get
            // copied here, while Unity's serializer skips them.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            // Every System value type, such as DateTime or decimal, counts as serializable here,
            // while Unity's serializer leaves these out.
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return t.IsValueType;
            // Any struct passes here, while Unity serializes a custom struct only when it is
            // marked Serializable.
            return t.IsValueType || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType);
        }

        static void CopySerialized(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field stays null in the copy, while Unity's serializer gives a field of a
                // serializable class a new instance.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map, depth), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CloneValue(item, map, depth));
                    return newList;
            }
            Type type = value.GetType();
            // A struct is copied whole, including its non-serialized fields, while Unity copies
            // only its serialized fields.
            if (type.IsValueType || depth >= 10) return value;
            object copy = Activator.CreateInstance(type, true);
            CopySerialized(value, copy, map, depth + 1);
            return copy;
        }
    }
}
