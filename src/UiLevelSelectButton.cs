using UnityEngine;
using UnityEngine.UI;

public class UiLevelSelectButton : MonoBehaviour
{
    public Text levelNumberText;

    private LevelManager levelManager;
    private int levelNumber;

    public void SetDefaultColorTint(Color ColorTint)
    {
        GetComponent<Image>().color = ColorTint;
    }

    /// <summary>
    /// LevelNumber is the build index minus levelStartOffset, so 0 is the tutorial.
    /// </summary>
    public void SetButton(LevelManager LevelManager, int LevelNumber)
    {
        levelManager = LevelManager;
        levelNumber = LevelNumber;
        levelNumberText.text = levelNumber.ToString();
    }

    public void RefreshButtonLock()
    {
        // The tutorial is always open.
        GetComponent<Button>().interactable = levelNumber == 0 || levelManager.IsLevelUnlocked(levelNumber);
    }

    // Wired to the button's click.
    public void OnClick()
    {
        levelManager.LoadLevel(levelNumber + levelManager.levelStartOffset);
    }
}
