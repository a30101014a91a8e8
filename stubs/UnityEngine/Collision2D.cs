// Stand-in for UnityEngine.Collision2D and ContactPoint2D: what OnCollisionEnter2D receives about the other body.
namespace UnityEngine;

public struct ContactPoint2D
{
    // Points from the other collider towards the receiving one.
    public Vector2 normal { get; internal set; }
}

public class Collision2D
{
    // The other object's collider.
    public Collider2D collider { get; internal set; }
    public GameObject gameObject { get { return collider.gameObject; } }
    public Transform transform { get { return collider.transform; } }
    public ContactPoint2D[] contacts { get; internal set; }
}
