/*
 * Picks a music track for the current level from configured level ranges, fades it in, and lets
 * other code swap tracks at once or with a fade. Update eases the volume toward a target every
 * frame, and a pending faded swap waits there until the old track is near silent.
 */
using UnityEngine;

public class PlayMusicPerLevel : MonoBehaviour
{
	#region Class variables
	public AudioSource audioSource;
	public SongForLevel[] songsForLevel;

	private LevelManager levelManager;
	private AudioClip originalAudioClipForLevel;
	private AudioClip currentAudioClipForLevel;
	private float targetVolumeOfMusic;
	private bool fadeTransitionMusic = false;
	#endregion

	[System.Serializable]
	public class SongForLevel
	{
		public int minLevel;
		public int maxLevel;
		public string audioClipName;
	}

	// UNITY FUNCITONS
	#region Unity functions
	private void Start()
	{
		int songIndexToLoad = -1;
		levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();

		int currentLevelNumber = levelManager.GetLevelNumber();

		for(int i =0; i < songsForLevel.Length; ++i)
		{
			// Ranges include both ends; when several overlap, the last matching entry wins.
			if(songsForLevel[i].minLevel <= currentLevelNumber && songsForLevel[i].maxLevel >= currentLevelNumber )
			{
				songIndexToLoad = i;
			}
		}

		if(songIndexToLoad != -1)
		{
			audioSource.enabled = true;
			// Clips are loaded by name from a Resources/Music folder.
			audioSource.clip = Resources.Load("Music/" + songsForLevel[songIndexToLoad].audioClipName) as AudioClip;
			
			originalAudioClipForLevel = audioSource.clip;
			
			
			audioSource.volume = 0;
			SetMusicFadeIn();
			
			audioSource.Play();
		}
		else
		{
			audioSource.enabled = false;
		}

	}
#endregion	
	////////////////////////////////////////////////////
	#region Custom Functions
	public void ChangeBackToOriginalMusic( bool ShouldFade)
	{
		ChangeToNewMusic(originalAudioClipForLevel, ShouldFade);

	}
	public void ChangeToNewMusic( AudioClip NewMusic, bool ShouldFade)
	{
		if(NewMusic == audioSource.clip) return;//If the same clip is being played dont do anything
		
		fadeTransitionMusic = ShouldFade;
		currentAudioClipForLevel = NewMusic;

		// With a fade, only the flag and the clip are stored here; Update performs the swap later.
		if(ShouldFade == false)
		{
			audioSource.clip = currentAudioClipForLevel;
			audioSource. Stop();
			audioSource.Play();
			audioSource.volume = 1f;
			audioSource.enabled = true;
			targetVolumeOfMusic = 1f;
			//Set music to new track and don't fade it
			


		}

	}

	public void SetMusicFadeOut()
	{
		targetVolumeOfMusic = 0;
	}

	public void SetMusicFadeIn()
	{
		targetVolumeOfMusic = 1;
	}
	
	public void SnapToFullVolume()
	{
		audioSource.volume = 1f;
		targetVolumeOfMusic = 1f;
	}

	private void Update()
	{
		if(fadeTransitionMusic == true)
		{
			targetVolumeOfMusic = 0f;
			// Below 0.01 counts as silence; the new clip then starts and fades back toward full
			// volume.
			if(audioSource.volume <= 0.01f)
			{
				audioSource.clip = currentAudioClipForLevel;
				targetVolumeOfMusic = 1f;
				
				audioSource.Stop();
				audioSource.Play();
				audioSource.enabled = true;
				fadeTransitionMusic = false;
			}
		}
		

		
		// Unscaled time keeps fades running while the game is paused; at 60 fps each frame closes
		// about 4% of the remaining gap (2.5 × 0.0167).
		audioSource.volume = Mathf.Lerp(audioSource.volume, targetVolumeOfMusic, 2.5f * Time.unscaledDeltaTime );
	}
#endregion
}// END PlayMusicPerLevel
