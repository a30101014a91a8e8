// Stand-in for UnityEngine.BoxCollider: an axis-aligned box scaled with its object (rotation is not taken into account).
using System;

namespace UnityEngine;

public class BoxCollider : Collider
{
    public Vector3 size { get; set; } = Vector3.one;

    internal override void Bounds(out Vector3 min, out Vector3 max)
    {
        Vector3 c = transform.position, s = transform.lossyScale;
        var extents = new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)) / 2f;
        min = c - extents;
        max = c + extents;
    }
}
