// Stand-in for UnityEngine.BoxCollider2D: a box turned with the object, for walls and trigger areas.
using System;

namespace UnityEngine;

public class BoxCollider2D : Collider2D
{
    public Vector2 size { get; set; } = Vector2.one;

    internal override Shape2D Shape()
    {
        Vector3 s = transform.lossyScale;
        var half = new Vector2(size.x * Math.Abs(s.x) / 2f, size.y * Math.Abs(s.y) / 2f);
        return Shape2D.Box(transform.position, half, transform.eulerAngles.z * Mathf.Deg2Rad);
    }
}
