// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine;

public class Behaviour : Component
{
    bool on = true;

    public bool enabled
    {
        get { return on; }
        set
        {
            if (on == value)
                return;
            on = value;
            EnabledChanged();
        }
    }

    internal virtual void EnabledChanged() { }
}
