/*
 * Shows this object's Canvas when the flag is true and hides it otherwise.
 */
using UnityEngine;

public class UIGameOverScreen : MonoBehaviour
{
    public void SetUIGameOver(bool IsGameOver)
    {
        GetComponent<Canvas>().enabled = IsGameOver;
    }
}
