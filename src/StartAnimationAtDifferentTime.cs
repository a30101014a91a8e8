/*
 * Restarts the Animator's layer 0 at the normalized time animationStartTime, in Awake and on
 * EnemyReset, enabling the Animator first if it is off. SetSpeedOfAnimation replays the current
 * state. SetTimeAndTypeOfAnimation plays a named state instead.
 */
using UnityEngine;

public class StartAnimationAtDifferentTime : MonoBehaviour
{
    //type of script... component
    //used by... Enemies, Players, FlySpawn

    #region Variables

    [Tooltip("What time the animation will start to play at, used to pervent enemies from moving together, 0 - 1, 0.5 would be 50% of the animation")]
    public float animationStartTime;

    #endregion Variables

    #region UnityMethods

    private void Awake()
    {
        SetSpeedOfAnimation();
    }

    #endregion UnityMethods

    #region CustomMethods

    // Used in ObjectManager
    public void SetSpeedOfAnimation()
    {
        AnimatorStateInfo startAnimation = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (!GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = true;
        }

        // Normalized time runs 0–1, so 0.5 starts the current state halfway through its clip.
        GetComponent<Animator>().Play(startAnimation.fullPathHash, 0, animationStartTime);
    }

    // Used in EnemyStates
    public void SetTimeAndTypeOfAnimation(string AnimationToPlay)
    {
        if (!GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = true;
        }
        // The named state must exist on layer 0.
        GetComponent<Animator>().Play(AnimationToPlay, 0, animationStartTime);
    }

    // Used in ObjectManager
    private void EnemyReset()
    {
        SetSpeedOfAnimation();
    }

    #endregion CustomMethods
}
