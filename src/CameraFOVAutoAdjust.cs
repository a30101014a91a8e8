/*
 * Widens the camera's field of view on screens narrower than 16:9 and keeps the top and bottom
 * barriers pinned to the screen edges.
 */
using UnityEngine;

public class CameraFOVAutoAdjust : MonoBehaviour
{
	public Camera cameraToChangeFOV;
	private float wideScreenAspect = 1.777f;
	private float fourByThreeAspect = 1.333f;
	public GameObject levelBarrierTop;
	public GameObject levelBarrierBottem;
	public float iPadGoalMultiplier = 14f;
	public float iPadBarrierGoal = 24.55f;
	public float tempFOVAmount;

	private void Start()
	{
		float aspectRange = wideScreenAspect - fourByThreeAspect;
		// This is 0 at 16:9 and 1 at 4:3, so an aspect of 1.333 adds the full 14 degrees. Wider
		// screens give a negative value and narrow the view.
		float aspectProgress = (wideScreenAspect - cameraToChangeFOV.aspect) / aspectRange;
		cameraToChangeFOV.fieldOfView += aspectProgress * iPadGoalMultiplier;
	}

	private void Update()
	{
		// These are points 10 units in front of the camera at the top and bottom centre of the
		// screen, recomputed each frame as the camera moves and zooms.
		levelBarrierTop.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth / 2f, Camera.main.pixelHeight, 10f));
		levelBarrierBottem.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth / 2f, 0f, 10f));
	}
}
