// Stand-in for UnityEngine.Physics: OnTriggerEnter when 3D colliders start to overlap, and OverlapSphere.
using System.Collections.Generic;

namespace UnityEngine;

public static class Physics
{
    static HashSet<long> touching = new HashSet<long>();

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
    {
        var found = new List<Collider>();
        foreach (Collider c in Engine.Enabled<Collider>(layerMask))
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            if ((closest - position).sqrMagnitude <= radius * radius)
                found.Add(c);
        }
        return found.ToArray();
    }

    internal static void Step()
    {
        List<Collider> colliders = Engine.Enabled<Collider>(-1);
        var now = new HashSet<long>();
        var began = new List<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                // Any pair with a trigger is tested, Rigidbody or not, and only by bounds boxes;
                // Unity needs a Rigidbody on one of the two and also sends OnTriggerStay and
                // OnTriggerExit, which this stub does not.
                if (!a.isTrigger && !b.isTrigger)
                    continue;
                a.Bounds(out Vector3 minA, out Vector3 maxA);
                b.Bounds(out Vector3 minB, out Vector3 maxB);
                if (minA.x >= maxB.x || minB.x >= maxA.x || minA.y >= maxB.y || minB.y >= maxA.y || minA.z >= maxB.z || minB.z >= maxA.z)
                    continue;
                long key = Engine.PairKey(a, b);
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

    internal static void Forget(Collider c) { Engine.ForgetPairs(touching, c); }

    internal static void Reset() { touching.Clear(); }
}
