// Stand-in for UnityEngine.Physics: OnTriggerEnter when 3D colliders start to overlap, and OverlapSphere.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Physics
{
    static HashSet<long> touching = new HashSet<long>();

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
    {
        var found = new List<Collider>();
        foreach (Collider c in Colliders(layerMask))
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            if ((closest - position).sqrMagnitude <= radius * radius)
                found.Add(c);
        }
        return found.ToArray();
    }

    static List<Collider> Colliders(int layerMask)
    {
        var list = new List<Collider>();
        foreach (GameObject go in Engine.objects)
            if (Engine.IsLive(go) && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                foreach (Component c in go.components)
                    if (c is Collider collider && collider.enabled)
                        list.Add(collider);
        return list;
    }

    internal static void Step()
    {
        List<Collider> colliders = Colliders(-1);
        var now = new HashSet<long>();
        var began = new List<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                if (!a.isTrigger && !b.isTrigger)
                    continue;
                a.Bounds(out Vector3 minA, out Vector3 maxA);
                b.Bounds(out Vector3 minB, out Vector3 maxB);
                if (minA.x >= maxB.x || minB.x >= maxA.x || minA.y >= maxB.y || minB.y >= maxA.y || minA.z >= maxB.z || minB.z >= maxA.z)
                    continue;
                long key = Key(a, b);
                now.Add(key);
                if (!touching.Contains(key))
                    began.Add((a, b));
            }
        touching = now;
        foreach (var (a, b) in began)
        {
            if (!a.destroyed && a.gameObject.activeInHierarchy)
                Messages.Send(a.gameObject, "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver, false);
            if (!b.destroyed && b.gameObject.activeInHierarchy)
                Messages.Send(b.gameObject, "OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver, false);
        }
    }

    static long Key(Collider a, Collider b)
    {
        int x = a.GetInstanceID(), y = b.GetInstanceID();
        return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
    }

    internal static void Forget(Collider c)
    {
        long id = (uint)c.GetInstanceID();
        touching.RemoveWhere(k => (k >> 32) == id || (k & 0xffffffffL) == id);
    }

    internal static void Reset() { touching.Clear(); }
}
