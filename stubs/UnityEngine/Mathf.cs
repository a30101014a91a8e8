// Stand-in for UnityEngine.Mathf: the float helpers the scripts use.
using System;

namespace UnityEngine;

/// <summary>
/// Unity's Mathf is a struct with many more helpers; this stub keeps only these, with the same
/// formulas as Unity.
/// </summary>
public static class Mathf
{
    public const float PI = (float)Math.PI;
    public const float Infinity = float.PositiveInfinity;
    public const float Deg2Rad = PI / 180f;

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

    // Lerps along the shorter way round, in degrees.
    public static float LerpAngle(float a, float b, float t)
    {
        float delta = Repeat(b - a, 360f);
        if (delta > 180f)
            delta -= 360f;
        return a + delta * Clamp01(t);
    }

    public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
    public static float Abs(float f) { return Math.Abs(f); }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
}
