// Stand-in for UnityEngine.CircleCollider2D: a circle scaled by the larger of the object's x and y scale.
using System;

namespace UnityEngine;

public class CircleCollider2D : Collider2D
{
    public float radius { get; set; } = 0.5f;

    internal override Shape2D Shape()
    {
        Vector3 s = transform.lossyScale;
        return Shape2D.Circle(transform.position, radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
    }
}
