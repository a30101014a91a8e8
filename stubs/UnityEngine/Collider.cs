// Stand-in for UnityEngine.Collider: the base of the 3D colliders that Physics tests for overlap.
namespace UnityEngine;

public abstract class Collider : Behaviour
{
    public bool isTrigger { get; set; }

    // World-space axis-aligned bounds.
    internal abstract void Bounds(out Vector3 min, out Vector3 max);

    internal override void EnabledChanged()
    {
        if (!enabled)
            Physics.Forget(this);
    }
}
