/*
 * Drives the level camera. It scrolls right at a speed eased toward a goal, eases its field of
 * view, catches up with the furthest bee and follows the height curve of the current height block.
 * Trigger blocks that the camera's collider enters set new speed, zoom, height and music targets
 * through ColliderSetValuesToCamera. SnapToBee jumps the camera to a bee and applies the nearby
 * blocks at once. All motion waits until the game manager reports that the game has started.
 */
using UnityEngine;

public class CameraBeeMovement : MonoBehaviour
{
	public Vector3 speedOfCameraGoal = new Vector3(2f, 0f, 0f);
	private float smoothnessOfCameraSpeedChange;
	private Vector3 speedOfCameraCurrent = new Vector3(2f, 0f, 0f);
	public float speedOfFollowFurthestBee = 0.1f;
	public float cameraOffsetFollow = 10f;
	private PlayerManager playerManager;
	public bool stopCameraMovingAtContentRate;
	private CameraHeightBlock cameraHeightBlock;
	public float FOVOfCameraGoal;
	public float smoothnessOfCameraFOVChange;
	public float startFOV;
	public PlayMusicPerLevel playMusicPreLevel;
	private AchievementManager achievementManager;
	private GameManager gameManager;

	private void Start()
	{
		playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
		achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		startFOV = GetComponent<Camera>().fieldOfView;
		transform.position = new Vector3(cameraOffsetFollow, transform.position.y, transform.position.z);
	}

	private void FixedUpdate()
	{
		if (gameManager.HasGameStarted())
		{
			// The smoothness is a lerp fraction per physics step and is not scaled by time. It
			// starts at zero, so the speed keeps its start value until a speed block sets a
			// smoothness.
			speedOfCameraCurrent = Vector3.Lerp(speedOfCameraCurrent, speedOfCameraGoal, smoothnessOfCameraSpeedChange);
			// The goal FOV is an offset added to the FOV the camera had at Start. Multiplying by
			// deltaTime and 50 makes the smoothness a rate per 0.02 s step.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, FOVOfCameraGoal + startFOV, smoothnessOfCameraFOVChange * Time.deltaTime * 50f);
			if (!stopCameraMovingAtContentRate)
			{
				transform.Translate(speedOfCameraCurrent * Time.deltaTime);
			}
			if (playerManager.GetFurthestBee() != null)
			{
				float followX = playerManager.GetFurthestBee().transform.position.x + cameraOffsetFollow;
				// The camera only moves forward to catch up and never pulls back. For example, a
				// bee at x 30 with offset 10 gives followX 40, which is approached only while the
				// camera is left of 40.
				if (transform.position.x < followX)
				{
					transform.position = Vector3.Lerp(transform.position, new Vector3(followX, transform.position.y, transform.position.z), speedOfFollowFurthestBee * Time.deltaTime * 50f);
				}
			}
			if (cameraHeightBlock != null)
			{
				transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, cameraHeightBlock.GetHeight(gameObject), transform.position.z), speedOfFollowFurthestBee * Time.deltaTime * 50f);
			}
			// Pressing C toggles the constant scroll, leaving only the bee follow and the height
			// easing.
			if (Input.GetKeyUp(KeyCode.C))
			{
				stopCameraMovingAtContentRate = !stopCameraMovingAtContentRate;
			}
		}
	}

	public void SnapToBee(float x)
	{
		GetComponent<BoxCollider>().enabled = false;
		transform.position = new Vector3(x + cameraOffsetFollow, transform.position.y, transform.position.z);
		GetComponent<BoxCollider>().enabled = true;
		// Clears the height block and re-reads every block within 3.5 units of the new spot in
		// snap mode, so speed, zoom, height and music apply at once instead of easing.
		cameraHeightBlock = null;
		Collider[] nearbyColliders = Physics.OverlapSphere(transform.position, 3.5f);
		for (int i = 0; i < nearbyColliders.Length; i++)
		{
			ColliderSetValuesToCamera(nearbyColliders[i], SnapToNewValues: true);
		}
		achievementManager.ResetFlyDistanceAchievementProgress();
	}

	private void ColliderSetValuesToCamera(Collider other, bool SnapToNewValues)
	{
		if (other.gameObject.tag == "CameraHeightBlock")
		{
			cameraHeightBlock = other.gameObject.GetComponent<CameraHeightBlock>();
			if (SnapToNewValues)
			{
				transform.position = new Vector3(transform.position.x, cameraHeightBlock.GetHeight(gameObject), transform.position.z);
			}
		}
		if (other.gameObject.tag == "CameraZoomBlock")
		{
			smoothnessOfCameraFOVChange = other.GetComponent<CameraZoomBlock>().smoothnessOfChange;
			FOVOfCameraGoal = other.GetComponent<CameraZoomBlock>().targetFOVOfCamera;
			if (SnapToNewValues)
			{
				GetComponent<Camera>().fieldOfView = other.GetComponent<CameraZoomBlock>().targetFOVOfCamera + startFOV;
			}
		}
		if (other.gameObject.tag == "CameraSpeedBlock")
		{
			smoothnessOfCameraSpeedChange = other.GetComponent<CameraSpeedBlock>().smoothnessOfChange;
			speedOfCameraGoal = new Vector3(other.GetComponent<CameraSpeedBlock>().targetSpeedOfCameraHigh, 0f, 0f);
			if (SnapToNewValues)
			{
				speedOfCameraCurrent = speedOfCameraGoal;
			}
		}
		// The tags are tested one after another rather than exclusively; anything not tagged as a
		// music block returns here.
		if (other.gameObject.tag != "CameraMusicBlock")
		{
			return;
		}
		if (SnapToNewValues)
		{
			playMusicPreLevel.SnapToFullVolume();
		}
		// A block with no clip goes back to the level's original music with a fade; a block with a
		// clip switches to it without one.
		if (other.GetComponent<CameraMusicBlock>().musicToChangeTo == null)
		{
			playMusicPreLevel.ChangeBackToOriginalMusic(ShouldFade: true);
		}
		else
		{
			playMusicPreLevel.ChangeToNewMusic(other.GetComponent<CameraMusicBlock>().musicToChangeTo, ShouldFade: false);
		}
	}

	/// <summary>
	/// Entering a block during play only changes the goals, and FixedUpdate eases toward them.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		ColliderSetValuesToCamera(other, SnapToNewValues: false);
	}
}
