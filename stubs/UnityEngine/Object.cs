// Stand-in for UnityEngine.Object: identity, destruction that reads as null, Instantiate and the Find functions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int lastId;
    static readonly MethodInfo shallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

    int instanceId = ++lastId;
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get { return objectName; } set { objectName = value; } }

    public int GetInstanceID() { return instanceId; }

    internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

    public static implicit operator bool(Object exists) { return !IsNull(exists); }

    public static bool operator ==(Object a, Object b)
    {
        if (IsNull(a)) return IsNull(b);
        return !IsNull(b) && ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }

    public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

    public override int GetHashCode() { return instanceId; }

    public override string ToString() { return name + " (" + GetType().FullName + ")"; }

    public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

    public static Object FindObjectOfType(Type type)
    {
        Object[] found = FindObjectsOfType(type);
        return found.Length > 0 ? found[0] : null;
    }

    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

    // Active objects of live scenes only, in an array of the asked element type.
    public static Object[] FindObjectsOfType(Type type)
    {
        var found = new List<Object>();
        foreach (GameObject go in Engine.ActiveObjects())
        {
            if (type.IsInstanceOfType(go))
                found.Add(go);
            foreach (Component c in go.components)
                if (type.IsInstanceOfType(c))
                    found.Add(c);
        }
        Array result = Array.CreateInstance(type, found.Count);
        for (int i = 0; i < found.Count; i++)
            result.SetValue(found[i], i);
        return (Object[])result;
    }

    public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

    // Copies a GameObject (or a component's object) with its children and components, member-wise: references into
    // the copied hierarchy point into the copy, and lists, arrays, dictionaries and [Serializable] classes are copied
    // rather than shared. The copy goes to the active scene at the original's world position, named + "(Clone)".
    public static Object Instantiate(Object original)
    {
        if (IsNull(original))
            throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var made = new List<Object>();
        CloneTree(source, map, made);
        // Every field of every copy is remapped or copied here, private and unserialized fields
        // included, and dictionaries are duplicated too. Unity builds its copy through
        // serialization, so in Unity such fields start from their initial values rather than from
        // the original's.
        foreach (Object o in made)
            CopyFields(o, map);

        GameObject copy = (GameObject)map[source];
        SceneManagement.SceneData scene = Engine.SceneForNew();
        foreach (Object o in made)
        {
            if (o is GameObject g)
            {
                g.sceneData = scene;
                Engine.objects.Add(g);
            }
            if (o is MonoBehaviour m)
                m.awoken = m.started = false;
        }
        Transform t = copy.transform;
        t.parentTf = null;
        t.localPosition = source.transform.position;
        t.localRotation = source.transform.rotation;
        copy.name = source.name + "(Clone)";
        if (Engine.IsLive(copy) && copy.activeInHierarchy)
            Engine.WakeTree(copy);
        return (Object)map[original];
    }

    static void CloneTree(GameObject go, Dictionary<object, object> map, List<Object> made)
    {
        var objects = new List<Object> { go };
        objects.AddRange(go.components);
        foreach (Object o in objects)
        {
            var clone = (Object)o.MemberwiseClone();
            clone.instanceId = ++lastId;
            map[o] = clone;
            made.Add(clone);
        }
        foreach (Transform child in go.transform.children)
            CloneTree(child.gameObject, map, made);
    }

    static void CopyFields(object target, Dictionary<object, object> map)
    {
        foreach (FieldInfo f in Fields(target.GetType()))
        {
            object value = f.GetValue(target);
            object copied = CopyValue(value, map);
            if (!ReferenceEquals(value, copied))
                f.SetValue(target, copied);
        }
    }

    static object CopyValue(object value, Dictionary<object, object> map)
    {
        if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            return value;
        if (map.TryGetValue(value, out object known))
            return known;
        if (value is Object)
            return value;
        Type type = value.GetType();
        if (value is Array array)
        {
            Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
            map[value] = copy;
            for (int i = 0; i < array.Length; i++)
                copy.SetValue(CopyValue(array.GetValue(i), map), i);
            return copy;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(type);
            map[value] = copy;
            foreach (object item in (IList)value)
                copy.Add(CopyValue(item, map));
            return copy;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var copy = (IDictionary)Activator.CreateInstance(type);
            map[value] = copy;
            foreach (DictionaryEntry e in (IDictionary)value)
                copy.Add(e.Key, CopyValue(e.Value, map));
            return copy;
        }
        if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
        {
            object copy = shallowCopy.Invoke(value, null);
            map[value] = copy;
            CopyFields(copy, map);
            return copy;
        }
        return value;
    }

    static FieldInfo[] Fields(Type type)
    {
        if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
            return fields;
        var list = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.FieldType.IsPrimitive && f.FieldType != typeof(string))
                    list.Add(f);
        return fieldCache[type] = list.ToArray();
    }
}
