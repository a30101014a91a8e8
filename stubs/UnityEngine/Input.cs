// Stand-in for UnityEngine.Input: keys that the engine's PressKey presses for one frame and releases the next.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    A = 97, C = 99, Q = 113
}

public static class Input
{
    static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> fixedDown = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> fixedUp = new HashSet<KeyCode>();

    // Inside FixedUpdate a press or release shows in the first fixed step at or after its frame.
    public static bool GetKeyDown(KeyCode key) { return (Engine.inFixedStep ? fixedDown : down).Contains(key); }
    public static bool GetKeyUp(KeyCode key) { return (Engine.inFixedStep ? fixedUp : up).Contains(key); }

    internal static void Press(KeyCode key) { queued.Add(key); }

    // A key is held for just the frame it went down in, so what went down last frame comes up now.
    internal static void NewFrame()
    {
        up.Clear();
        up.UnionWith(down);
        down.Clear();
        down.UnionWith(queued);
        queued.Clear();
        fixedDown.UnionWith(down);
        fixedUp.UnionWith(up);
    }

    internal static void FixedStepDone()
    {
        fixedDown.Clear();
        fixedUp.Clear();
    }

    internal static void Reset()
    {
        foreach (var set in new[] { queued, down, up, fixedDown, fixedUp })
            set.Clear();
    }
}
