using UnityEngine;

/// <summary>
/// Puts the stick's parts back where, and on the layer, they started when enemies reset.
/// </summary>
public class BreakableStickReset : MonoBehaviour
{
    public GameObject[] stickParts;

    private Vector3[] startPositions;
    private Quaternion[] startRotations;
    private int[] startLayers;

    private void Start()
    {
        startPositions = new Vector3[stickParts.Length];
        startRotations = new Quaternion[stickParts.Length];
        startLayers = new int[stickParts.Length];

        for (int i = 0; i < stickParts.Length; i++)
        {
            startPositions[i] = stickParts[i].transform.localPosition;
            startRotations[i] = stickParts[i].transform.rotation;
            startLayers[i] = stickParts[i].layer;
        }
    }

    public void ShutDownStick()
    {
        gameObject.SetActive(false);
    }

    private void EnemyReset()
    {
        for (int i = 0; i < stickParts.Length; i++)
        {
            stickParts[i].transform.localPosition = startPositions[i];
            stickParts[i].transform.rotation = startRotations[i];
            // PlayerStuckInStick moves parts near a stuck bee onto layer 9.
            stickParts[i].layer = startLayers[i];
        }
    }
}
