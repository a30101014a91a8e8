/*
 * Sets this object's Animator speed from animationSpeed, at Start and again on EnemyReset.
 * EnemySetDeltaTime applies a given speed factor to the optional spriteAnimator. It also offsets
 * this object's own Animator by that factor minus 1.
 */
using UnityEngine;

public class StartAnimationAtDifferentSpeed : MonoBehaviour
{
    //type of script... component
    //used by... Enemies, Players, FlySpawn

    #region Variables

    [Tooltip("What time the animation will start to play at, used to pervent enemies from moving together, 0 - 1, 0.5 would be 50% of the animation")]
    public float animationSpeed;
    public Animator spriteAnimator;
    public float enemyDeltaTime = 1;

    #endregion Variables

    #region UnityMethods

    private void Start()
    {
        SetTimeOfAnimation();
    }

    #endregion UnityMethods

    #region CustomMethods

    public void SetTimeOfAnimation()
    {
        GetComponent<Animator>().speed = animationSpeed;
    }

    // Used in ObjectManager
    private void EnemySetDeltaTime(float EnemyDeltaTime)
    {
        enemyDeltaTime = EnemyDeltaTime;

        if (spriteAnimator != null)
        {
            spriteAnimator.speed = enemyDeltaTime;
        }

        // Example: a factor of 1.5 gives spriteAnimator 1.5 and this Animator animationSpeed +
        // 0.5. A factor of 1 leaves animationSpeed unchanged.
        enemyDeltaTime--;

        GetComponent<Animator>().speed = animationSpeed + enemyDeltaTime;
    }

    private void EnemyReset()
    {
        SetTimeOfAnimation();
    }

    #endregion CustomMethods
}
