/*
 * Locks or unlocks this object's Button by setting interactable to the opposite of the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDisableChapterButton : MonoBehaviour
{
    public void SetChapterLock(bool IsLocked)
    {
        GetComponent<Button>().interactable = !IsLocked;
    }
}
