using UnityEngine;

/// <summary>
/// Component whose SetObjectActive hides the whole object; the name says active but it always
/// deactivates.
/// </summary>
public class DisableAfterAnimation : MonoBehaviour
{
    //used by... enemy 
    //type of script.... component

    #region UnityMethods
    #endregion

    #region CustomMethods
    public void SetObjectActive()
    {
        // Used in animation event
        gameObject.SetActive(false);
    }

    // Used in ObjectManager
    private void EnemyReset()
    {
        SetObjectActive();
    }

    #endregion
}
