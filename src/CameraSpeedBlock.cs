/*
 * Holds the scroll speed and easing factor that the camera adopts when it enters this area.
 */
using UnityEngine;

public class CameraSpeedBlock : MonoBehaviour
{
	[Tooltip("What speed the camera goes once it enters the box")]
	public float targetSpeedOfCameraHigh;
	[Tooltip("How fast the camera changes speed when it enters the box, 0.05 is average, 1 is immediate, 0.01 is super slow")]
	public float smoothnessOfChange;
}
