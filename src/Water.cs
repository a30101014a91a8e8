using UnityEngine;

/// <summary>
/// Water surface: a row of spring points that a splash sets moving and that pass the wave along;
/// nothing is drawn.
/// </summary>
public class Water : MonoBehaviour
{
    public int nodeCount = 20;
    public float width = 10f;
    public float springConstant = 0.02f;
    public float damping = 0.04f;
    public float spread = 0.05f;

    // Surface points from left to right; height 0 is rest.
    public float[] nodeHeights;
    public float[] nodeVelocities;

    private void Start()
    {
        nodeHeights = new float[nodeCount];
        nodeVelocities = new float[nodeCount];
    }

    private void FixedUpdate()
    {
        // Each point springs back toward rest, slowed by damping.
        for (int i = 0; i < nodeCount; i++)
        {
            float force = springConstant * nodeHeights[i] + nodeVelocities[i] * damping;
            nodeVelocities[i] -= force;
            nodeHeights[i] += nodeVelocities[i];
        }

        // Each point pulls its neighbours by spread times the height difference; all
        // differences are taken before any height moves.
        float[] leftDeltas = new float[nodeCount];
        float[] rightDeltas = new float[nodeCount];
        for (int i = 0; i < nodeCount; i++)
        {
            if (i > 0)
            {
                leftDeltas[i] = spread * (nodeHeights[i] - nodeHeights[i - 1]);
                nodeVelocities[i - 1] += leftDeltas[i];
            }
            if (i < nodeCount - 1)
            {
                rightDeltas[i] = spread * (nodeHeights[i] - nodeHeights[i + 1]);
                nodeVelocities[i + 1] += rightDeltas[i];
            }
        }
        for (int i = 0; i < nodeCount; i++)
        {
            if (i > 0)
                nodeHeights[i - 1] += leftDeltas[i];
            if (i < nodeCount - 1)
                nodeHeights[i + 1] += rightDeltas[i];
        }
    }

    /// <summary>
    /// The point nearest Xpos takes Velocity; a splash past either end hits the end point.
    /// </summary>
    public void Splash(float Xpos, float Velocity)
    {
        float left = transform.position.x - width / 2;
        float spacing = width / (nodeCount - 1);
        int index = Mathf.FloorToInt((Xpos - left) / spacing + 0.5f);
        if (index < 0)
            index = 0;
        if (index > nodeCount - 1)
            index = nodeCount - 1;

        nodeVelocities[index] = Velocity;
    }
}
