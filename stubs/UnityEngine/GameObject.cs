// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, messages and the Find functions.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal Transform tf;
    internal SceneData sceneData;
    bool active = true;

    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag is set
    /// that is not defined in its tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }

    public GameObject(string name)
    {
        this.name = name;
        tf = new Transform();
        tf.go = this;
        components.Add(tf);
        Engine.Register(this);
    }

    public GameObject gameObject { get { return this; } }
    public Transform transform { get { return tf; } }
    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy { get { return active && (tf.parentTf == null || tf.parentTf.gameObject.activeInHierarchy); } }

    public void SetActive(bool value)
    {
        if (value == active)
            return;
        bool was = Engine.IsLive(this) && activeInHierarchy;
        active = value;
        Engine.ActiveChanged(this, was);
    }

    // Adding a RectTransform replaces the Transform, as in Unity. A MonoBehaviour added to a live, active object
    // gets Awake at once.
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T();
        c.go = this;
        if (c is Transform replacement)
        {
            replacement.TakeOver(tf);
            components[components.IndexOf(tf)] = replacement;
            tf.destroyed = true;
            tf = replacement;
            return c;
        }
        components.Add(c);
        if (c is MonoBehaviour m && Engine.IsLive(this) && activeInHierarchy)
            Engine.Wake(m);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
            if (c is T t)
                return t;
        return default(T);
    }

    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (Component c in components)
            if (c is T t)
                list.Add(t);
        return list.ToArray();
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(list, includeInactive);
        return list.ToArray();
    }

    void Collect<T>(List<T> list, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy)
            return;
        foreach (Component c in components)
            if (c is T t)
                list.Add(t);
        foreach (Transform child in tf.children)
            child.gameObject.Collect(list, includeInactive);
    }

    public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Messages.Send(this, methodName, parameter, options, true); }
    public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, options, true); }

    // The first active object of a live scene with that name.
    public static GameObject Find(string name)
    {
        // Only exact names match here, whereas Unity's GameObject.Find reads a name containing '/'
        // as a path through the hierarchy.
        foreach (GameObject go in Engine.ActiveObjects())
            if (go.name == name)
                return go;
        return null;
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        GameObject[] all = FindGameObjectsWithTag(tag);
        return all.Length > 0 ? all[0] : null;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        // An undefined tag gives an empty array in this stub, unlike Unity, which throws.
        var list = new List<GameObject>();
        foreach (GameObject go in Engine.ActiveObjects())
            if (go.tag == tag)
                list.Add(go);
        return list.ToArray();
    }
}
