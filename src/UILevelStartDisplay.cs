using UnityEngine;

/// <summary>
/// Shows the level title, or the "tap to play" text after a restart.
/// </summary>
public class UILevelStartDisplay : MonoBehaviour
{
    public GameObject levelTitle;
    public GameObject tapScreenText;

    public void SetTapScreenType(bool ShowLevelTitle)
    {
        levelTitle.SetActive(ShowLevelTitle);
        tapScreenText.SetActive(!ShowLevelTitle);
    }
}
