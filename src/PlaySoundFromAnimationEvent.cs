using System.Collections.Generic;
using UnityEngine;

public class PlaySoundFromAnimationEvent : MonoBehaviour
{
    public List<AudioSource> audioToPlay;

    /// @TagCautious. This method is used by the Unity animation system. Make sure you understand
    /// what it is doing.
    public void PlayAudioFromAnimationEvent(int ClipIndex)
    {
        // A disabled source is skipped, so clips switched off by sound settings stay silent; an
        // index past the list end throws.
        if (audioToPlay[ClipIndex].enabled)
        {
            audioToPlay[ClipIndex].Play();
        }
    }
}
