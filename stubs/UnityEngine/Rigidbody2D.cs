// Stand-in for UnityEngine.Rigidbody2D: a body that Physics2D moves each fixed step under gravity and forces.
namespace UnityEngine;

public class Rigidbody2D : Component
{
    internal Vector2 force;

    public Vector2 velocity { get; set; }
    public float mass { get; set; } = 1f;
    public float drag { get; set; }
    public float gravityScale { get; set; } = 1f;
    public bool isKinematic { get; set; }

    // A force in newtons, applied over the next fixed step.
    public void AddForce(Vector2 force) { this.force += force; }

    public void MoveRotation(float angle) { transform.rotation = Quaternion.Euler(0f, 0f, angle); }
}
