/*
 * Maps the camera's x position to a height between two marker objects, shaped by an animation
 * curve.
 */
using UnityEngine;

public class CameraHeightBlock : MonoBehaviour
{
	public AnimationCurve animationCurve;
	public GameObject startHeightObject;
	public GameObject endHeightObject;
	private float startHeight;
	private float endHeight;
	private float startLevelPos;
	private float endLevelPos;

	private void Start()
	{
		startHeight = startHeightObject.transform.position.y;
		endHeight = endHeightObject.transform.position.y;
		startLevelPos = startHeightObject.transform.position.x;
		endLevelPos = endHeightObject.transform.position.x;
	}

	public float GetHeight(GameObject Camera)
	{
		// Progress is 0 at the start marker and 1 at the end marker. With markers at x 0 and 100
		// and the camera at 25, it is 0.25; outside that range, the nearer end height is returned.
		float progress = (Camera.transform.position.x - startLevelPos) / (endLevelPos - startLevelPos);
		if (progress > 1f)
		{
			return endHeight;
		}
		if (progress < 0f)
		{
			return startHeight;
		}
		return Mathf.Lerp(startHeight, endHeight, animationCurve.Evaluate(progress));
	}
}
