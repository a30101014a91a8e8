/*
 * Turns this object's Image on while the flag is true and off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlowMotionEffect : MonoBehaviour
{
    public void SetEffect(bool IsOn)
    {
        GetComponent<Image>().enabled = IsOn;
    }
}
