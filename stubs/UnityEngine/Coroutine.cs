// Stand-in for Unity's coroutine types: the handle StartCoroutine returns and the waits a coroutine can yield.
using System.Collections;

namespace UnityEngine;

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal int resumeFrame;
    internal double resumeUnscaled;
}

// Waits in real time, so it runs out while timeScale is 0.
public class WaitForSecondsRealtime
{
    public float waitTime { get; set; }

    public WaitForSecondsRealtime(float time) { waitTime = time; }
}
