// Stand-in for UnityEngine.Collision2D and ContactPoint2D: what OnCollisionEnter2D receives about the other body.
namespace UnityEngine;

public struct ContactPoint2D
{
    public Vector2 point { get; internal set; }
    // Points from the other collider towards the receiving one.
    public Vector2 normal { get; internal set; }
    public Collider2D collider { get; internal set; }
    public Collider2D otherCollider { get; internal set; }
}

public class Collision2D
{
    public Collider2D collider { get; internal set; }
    public Collider2D otherCollider { get; internal set; }
    public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    public GameObject gameObject { get { return collider.gameObject; } }
    public Transform transform { get { return collider.transform; } }
    public ContactPoint2D[] contacts { get; internal set; }
}
