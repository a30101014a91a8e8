using UnityEngine;

/// <summary>
/// Only y follows the main camera; x and z keep their own values.
/// </summary>
public class FollowCameraPosition : MonoBehaviour
{

	// UNITY FUNCTIONS
	private void Update()
	{
		// Lock to camera's y position.
		transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
	}
}
