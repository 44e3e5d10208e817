using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// What the Unity editor does for this game's scenes and prefabs: named objects, components, and
/// serialized fields set by name.
/// </summary>
public static class Build
{
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Adds a component and sets fields from name/value pairs.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    public static T Child<T>(GameObject parent, string name, params object[] fields) where T : Component
    {
        return Add<T>(Node(name, parent), fields);
    }

    private static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, name);
    }

    /// <summary>Sets a serialized field; an enum field takes its member's name.</summary>
    public static void Set(object target, string name, object value)
    {
        FieldInfo f = Field(target.GetType(), name);
        if (value is string s && f.FieldType.IsEnum) value = Enum.Parse(f.FieldType, s);
        f.SetValue(target, value);
    }

    public static object Get(object target, string name)
    {
        return Field(target.GetType(), name).GetValue(target);
    }

    public static GameObject GetObject(object target, string name)
    {
        object v = Get(target, name);
        return v is Component c ? c.gameObject : (GameObject)v;
    }

    /// <summary>An array field of n fresh children, each with a T.</summary>
    public static T[] Many<T>(Component owner, string field, int n, string name = null) where T : Component
    {
        T[] items = new T[n];
        for (int i = 0; i < n; i++)
        {
            items[i] = Child<T>(owner.gameObject, (name ?? field.TrimStart('_')) + i);
        }
        Set(owner, field, items);
        return items;
    }

    public static BoxCollider Box(GameObject go, float w, float h, float d = 0.01f, string tag = null)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        if (tag != null) go.tag = tag;
        return box;
    }

    /// <summary>
    /// A clickable child holding one of the game's *Button classes, its kind set on its enum
    /// field and its target on its GameObject field.
    /// </summary>
    public static T Button<T>(GameObject parent, string name, string kind, GameObject target = null) where T : MonoBehaviour
    {
        return MakeButton<T>(Node(name, parent), kind, target);
    }

    public static T MakeButton<T>(GameObject go, string kind, GameObject target = null) where T : MonoBehaviour
    {
        if (go.GetComponent<BoxCollider>() == null) Box(go, 100, 60);
        T b = go.AddComponent<T>();
        for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.FieldType.IsEnum && kind != null) f.SetValue(b, Enum.Parse(f.FieldType, kind));
                else if (f.FieldType == typeof(GameObject) && target != null) f.SetValue(b, target);
            }
        }
        return b;
    }

    /// <summary>
    /// Gives every serialized reference still unset under root a fresh child of the field's type,
    /// as a prefab made in the editor would hold; scene singletons and cameras are left alone.
    /// </summary>
    public static void Wire(GameObject root)
    {
        foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            Wire(c, 0);
        }
    }

    private static void Wire(Component c, int depth)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                if (f.IsDefined(typeof(HideInInspector))) continue;
                if (f.FieldType.IsArray)
                {
                    Type e = f.FieldType.GetElementType();
                    if (!Makes(e) || !(f.GetValue(c) is Array items)) continue;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items.GetValue(i) as Object == null) items.SetValue(Make(c, f.Name.TrimStart('_') + i, e, depth), i);
                    }
                }
                else if (Makes(f.FieldType) && f.GetValue(c) as Object == null)
                {
                    f.SetValue(c, Make(c, f.Name.TrimStart('_'), f.FieldType, depth));
                }
            }
        }
    }

    private static bool Makes(Type t)
    {
        if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(AudioClip) || t == typeof(Material)) return true;
        if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Camera) || t == typeof(UICamera) || t == typeof(UIRoot)) return false;
        return t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public) == null;
    }

    private static object Make(Component owner, string name, Type t, int depth)
    {
        if (t == typeof(AudioClip) || t == typeof(Material))
        {
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
        GameObject go = Node(name, owner.gameObject);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = go.AddComponent(t);
        if (depth < 3) Wire(c, depth + 1);
        return c;
    }

    /// <summary>Builds a prefab out of the scene and registers it under its Resources path.</summary>
    public static void Prefab(string path, Func<GameObject> make)
    {
        using (UnityPlayer.BuildingAssets())
        {
            Resources.Register(path, make());
        }
    }
}
