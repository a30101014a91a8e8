// Stand-in for UnityEngine.Animator: records the parameters and the state the scripts set; no clips are played.
using System.Collections.Generic;

namespace UnityEngine;

public struct AnimatorStateInfo
{
    public int fullPathHash { get; internal set; }
    public float normalizedTime { get; internal set; }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
    AnimatorStateInfo state;

    public float speed { get; set; } = 1f;

    public void SetBool(string name, bool value) { flags[name] = value; }

    // A trigger reads as true through GetBool; with no state machine nothing consumes it.
    public bool GetBool(string name) { return flags.TryGetValue(name, out bool value) && value; }
    public void SetTrigger(string name) { flags[name] = true; }

    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }

    public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        state = new AnimatorStateInfo { fullPathHash = stateNameHash, normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime };
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }

    public static int StringToHash(string name)
    {
        unchecked
        {
            int hash = (int)2166136261;
            foreach (char c in name)
                hash = (hash ^ c) * 16777619;
            return hash;
        }
    }
}
