// Stand-in for UnityEngine.FixedJoint2D: keeps the joint's settings; it does not pull the bodies together.
namespace UnityEngine;

public class FixedJoint2D : Behaviour
{
    public Rigidbody2D connectedBody { get; set; }
    public Vector2 connectedAnchor { get; set; }
}
