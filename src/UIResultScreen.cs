using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the nectar collected at the end of a level and grants what finishing a level earns.
/// </summary>
public class UIResultScreen : MonoBehaviour
{
    public Text nectarCollectedText;

    private GameManager gameManager;
    private LevelManager levelManager;
    private AchievementManager achievementManager;
    private FieldGuideManager fieldGuideManager;
    private SocialManager socialManager;

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();
        achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
        fieldGuideManager = GameObject.Find("FieldGuideManager").GetComponent<FieldGuideManager>();
        socialManager = GameObject.Find("SocialManager").GetComponent<SocialManager>();
    }

    /// <summary>
    /// Called once by GameManager.SetLevelFinished after the nectar checkpoint; the caller saves
    /// right after, so nothing is saved here.
    /// </summary>
    public void EndOfLevel()
    {
        GetComponent<Canvas>().enabled = true;
        nectarCollectedText.text = gameManager.nectarCollected.ToString();

        levelManager.UnlockNextLevel();
        levelManager.ShouldUnlockAds();
        achievementManager.UnlockChapterAchivements();
        achievementManager.UnlockEndOfLevelAchivements();
        fieldGuideManager.UnlockRandomItem();
        socialManager.OnAddScoreToLeaderBorad(levelManager.GetLevelNumber(), gameManager.nectarCollected);
    }
}
