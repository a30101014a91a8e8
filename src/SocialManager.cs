/*
 * Forwards login, leaderboard, achievement and ranking calls to the Android social manager. Start
 * logs in only when LevelManager reports the main menu.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// When true, each method returns without calling the Android manager, and IsUserLoggedIn
    /// reports false.
    /// </summary>
    public bool disableSocial;

    public SocialManagerAndroid socialManagerAndroid;
    public SocialManageriOS socialManageriOS;

    // Use this for initialization
    void Start()
    {
        // Requires an object named "CanvasLevelSelect" with a LevelManager.
        if (GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>().isInMainMenu())
        {
            LogIn();
        }
    }

    public void LogIn()
    {
        if (disableSocial)
            return;

        socialManagerAndroid.InitStart();
    }

    public void ShowAllLeaderboards()
    {
        if (disableSocial)
            return;

        socialManagerAndroid.ShowAllLeaderboards();
    }

    public void ShowCurrentLevelLeaderBoard()
    {
        if (disableSocial)
            return;

        socialManagerAndroid.ShowCurrentLevelLeaderBoard();
    }

    public void OnShowLeaderBoard(int levelToDisplay)
    {
        if (disableSocial)
            return;

        // Passes the level number through unchanged.
        socialManagerAndroid.OnShowLeaderBoard(levelToDisplay);
    }

    public void OnAddScoreToLeaderBorad(int currentLevel, int scoreToSubmit)
    {
        if (disableSocial)
            return;

        // Level and score are passed through unchanged; nothing is checked or converted here.
        socialManagerAndroid.OnAddScoreToLeaderBorad(currentLevel, scoreToSubmit);
    }

    public void ShowAchievements()
    {
        if (disableSocial)
            return;

        socialManagerAndroid.ShowAchievements();
    }

    public void UnlockAchievement(string AchievementToUnlock)
    {
        if (disableSocial)
            return;

        socialManagerAndroid.UnlockAchievement(AchievementToUnlock);
    }

    public void UnlockIncrementalAchievement(string AchievementToUnlock, float amountToIncreaseBy, float total)
    {
        if (disableSocial)
            return;

        // Passes the increment and the total straight through.
        socialManagerAndroid.UnlockIncrementalAchievement(AchievementToUnlock, amountToIncreaseBy, total);
    }

    public void GetRanking(int currentLevel)
    {
        if (disableSocial)
            return;

        socialManagerAndroid.GetRanking(currentLevel);
    }

    public bool IsUserLoggedIn()
    {
        if (disableSocial)
            return false;

        // Reports the Android manager's login state.
        return socialManagerAndroid.IsUserLoggedIn();
    }

    

    public void OnLogOut()
    {
        if (disableSocial)
            return;

        socialManagerAndroid.OnLogOut();
    }
}
