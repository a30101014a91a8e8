// Stand-in for UnityEngine.RaycastHit2D: the nearest hit of a 2D ray; false when nothing was hit.
namespace UnityEngine;

public struct RaycastHit2D
{
    public Collider2D collider { get; internal set; }
    public Vector2 point { get; internal set; }
    public Vector2 normal { get; internal set; }

    public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
}
