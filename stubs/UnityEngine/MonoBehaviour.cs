// Stand-in for UnityEngine.MonoBehaviour: the game's scripts, with coroutines, Invoke and print.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool awoken;
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

    // Calls the method after time seconds of scaled game time.
    public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

    public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

    public static void print(object message) { Debug.Log(message); }
}
