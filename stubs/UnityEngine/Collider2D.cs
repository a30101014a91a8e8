// Stand-in for UnityEngine.Collider2D: the base of the 2D shapes that Physics2D tests for overlap.
namespace UnityEngine;

public abstract class Collider2D : Behaviour
{
    public bool isTrigger { get; set; }

    // The Rigidbody2D on this object or the nearest parent that has one.
    public Rigidbody2D attachedRigidbody
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                    return body;
            }
            return null;
        }
    }

    internal abstract Shape2D Shape();

    internal override void EnabledChanged()
    {
        if (!enabled)
            Physics2D.Forget(this);
    }
}
