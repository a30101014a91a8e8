// Stand-in for UnityEngine.Random: random ints (max excluded), floats (max included) and value.
namespace UnityEngine;

public static class Random
{
    static System.Random source = new System.Random();

    /// <summary>
    /// A seed gives System.Random's sequence, not the one Unity's generator gives.
    /// </summary>
    public static void InitState(int seed) { source = new System.Random(seed); }

    public static float value { get { return (float)source.NextDouble(); } }

    public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive); }

    public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive); }
}
