// Stand-in for Unity's message sending: calls a script's public or private method by name and logs its exceptions.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

internal static class Messages
{
    static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

    static MethodInfo Find(Type type, string name)
    {
        if (cache.TryGetValue((type, name), out MethodInfo found))
            return found;
        for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                {
                    found = m;
                    break;
                }
        cache[(type, name)] = found;
        return found;
    }

    // Calls the named method on one script, passing the argument if the method takes one; false when it has none.
    internal static bool Call(MonoBehaviour target, string name, object arg = null)
    {
        MethodInfo m = Find(target.GetType(), name);
        if (m == null)
            return false;
        try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Report(e.InnerException, target.GetType().Name + "." + name); }
        catch (ArgumentException e) { Report(e, target.GetType().Name + "." + name); }
        return true;
    }

    // SendMessage reaches the object's scripts; BroadcastMessage also those of its active children.
    internal static void Send(GameObject go, string name, object arg, SendMessageOptions options, bool broadcast)
    {
        if (!Deliver(go, name, arg, broadcast) && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + name + " has no receiver!");
    }

    static bool Deliver(GameObject go, string name, object arg, bool broadcast)
    {
        bool received = false;
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour m && !m.destroyed)
                received |= Call(m, name, arg);
        if (broadcast)
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    received |= Deliver(child.gameObject, name, arg, true);
        return received;
    }

    /// <summary>
    /// Unity logs an exception with its whole stack trace; this stub writes a single error line
    /// with the exception's type, its message, where it happened and only the first line of the
    /// trace.
    /// </summary>
    internal static void Report(Exception e, string where)
    {
        string trace = e.StackTrace ?? "";
        int end = trace.IndexOf('\n');
        Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ") " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
    }
}
