/*
 * Marks an area that changes the level music; an empty clip restores the original music.
 */
using UnityEngine;

public class CameraMusicBlock : MonoBehaviour
{
	[Tooltip("The music to change to once the camera enters the box")]
	public AudioClip musicToChangeTo;
}
