// Stand-in for UnityEngine.Time: scaled and real frame times driven by the engine's frame loop.
namespace UnityEngine;

public static class Time
{
    internal static double timeD;
    internal static double unscaledTimeD;
    internal static double frameDelta;
    static double realDelta;

    public static float timeScale { get; set; } = 1f;
    public static float fixedDeltaTime { get; set; } = 0.02f;

    // The scaled frame time, or the fixed step inside FixedUpdate.
    public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : (float)frameDelta; } }
    public static float unscaledDeltaTime { get { return (float)realDelta; } }

    internal static void Advance(double real)
    {
        realDelta = real;
        frameDelta = real * timeScale;
        unscaledTimeD += real;
        timeD += frameDelta;
    }

    internal static void Reset()
    {
        timeD = unscaledTimeD = frameDelta = realDelta = 0;
        timeScale = 1f;
        fixedDeltaTime = 0.02f;
    }
}
