// Stand-in for UnityEngine.RaycastHit2D: the nearest hit of a 2D ray; its collider is null when nothing was hit.
namespace UnityEngine;

public struct RaycastHit2D
{
    public Collider2D collider { get; internal set; }
    public Vector2 normal { get; internal set; }
}
