/*
 * A timed size change: each shrink or grow call replaces the timer and the scale, and Update
 * counts down and restores scale 1 once time runs out.
 */
using UnityEngine;

/// <summary>
/// Shrink and grow power-ups: the bee's scale changes for a time, then goes back to 1.
/// </summary>
public class PlayerChangeSize : MonoBehaviour
{
    private float timeToChangeSize = 0f;

    private void Update()
    {
        if (timeToChangeSize <= 0)
            return;

        timeToChangeSize -= Time.deltaTime;
        // Only the frame that crosses zero restores the size; later frames stop at the guard
        // above.
        if (timeToChangeSize <= 0)
            SetSize(1);
    }

    public void SetShrinkTime(float ShrinkTime, float ChangeSizeAmount)
    {
        timeToChangeSize = ShrinkTime;
        // An amount of 0.3 gives scale 0.7 here and 1.3 when growing.
        SetSize(1 - ChangeSizeAmount);
    }

    public void SetGrowTime(float GrowTime, float ChangeSizeAmount)
    {
        timeToChangeSize = GrowTime;
        SetSize(1 + ChangeSizeAmount);
    }

    public void PlayerReset()
    {
        timeToChangeSize = 0;
        SetSize(1);
    }

    private void SetSize(float Size)
    {
        transform.localScale = new Vector3(Size, Size, 1);
    }
}
