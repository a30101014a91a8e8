// Stand-in for UnityEngine.Component: a part of a GameObject, with shortcuts to its object's members.
namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject { get { return go; } }
    public Transform transform { get { return go.transform; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public override string name { get { return go.name; } set { go.name = value; } }

    public T GetComponent<T>() { return go.GetComponent<T>(); }
    public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

    public void SendMessage(string methodName) { go.SendMessage(methodName); }
    public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
    public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
    public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
    public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
    public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
}
