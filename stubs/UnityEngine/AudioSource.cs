// Stand-in for UnityEngine.AudioSource: records the clip and settings; isPlaying holds from Play until Stop. With
// playOnAwake it starts when its object becomes active or it is enabled.
namespace UnityEngine;

public class AudioSource : Behaviour
{
    float level = 1f;

    public AudioClip clip { get; set; }
    public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool playOnAwake { get; set; }
    public bool isPlaying { get; private set; }

    // A disabled source, or one on an inactive object, does not start, as in Unity.
    public void Play()
    {
        if (enabled && gameObject.activeInHierarchy)
            isPlaying = true;
    }

    public void Stop() { isPlaying = false; }

    internal override void EnabledChanged()
    {
        if (!enabled)
            isPlaying = false;
        else if (playOnAwake)
            Play();
    }
}
