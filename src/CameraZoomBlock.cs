/*
 * Holds the FOV offset, added to the camera's starting FOV, and the easing factor used when the
 * camera enters this area.
 */
using UnityEngine;

public class CameraZoomBlock : MonoBehaviour
{
	[Tooltip("What FOV the camera goes once it enters the box")]
	public float targetFOVOfCamera;
	[Tooltip("How fast the camera changes FOV when it enters the box, 0.05 is average, 1 is immediate, 0.01 is super slow")]
	public float smoothnessOfChange;
}
