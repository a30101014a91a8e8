// Stands in for the Google Play Games bridge (SocialManagerAndroid): a local player, with achievements and each level's best score kept in memory.
using System.Collections.Generic;
using UnityEngine;

public class SocialManagerAndroid : MonoBehaviour
{
    private const string PLAYER_NAME = "LocalPlayer";

    // The platform's state outlives scenes, as the signed-in player and their records do on a device.
    private static bool isLoggedIn;
    private static int currentLevel = -1;
    private static Dictionary<string, float> achievementProgress = new Dictionary<string, float>();
    private static HashSet<string> unlockedAchievements = new HashSet<string>();
    private static SortedDictionary<int, int> bestScores = new SortedDictionary<int, int>();

    public void InitStart()
    {
        isLoggedIn = true;
        Debug.Log("Play Games: signed in as " + PLAYER_NAME);
    }

    public void OnLogOut()
    {
        isLoggedIn = false;
        Debug.Log("Play Games: signed out");
    }

    public bool IsUserLoggedIn()
    {
        Debug.Log("Play Games: " + (isLoggedIn ? "signed in" : "signed out"));
        return isLoggedIn;
    }

    // Like the platform, nothing is recorded for a player who is not signed in.
    private static bool SignedIn(string what)
    {
        if (!isLoggedIn)
            Debug.Log("Play Games: not signed in, " + what + " not sent");
        return isLoggedIn;
    }

    public void UnlockAchievement(string achievementId)
    {
        if (!SignedIn("achievement " + achievementId))
            return;
        unlockedAchievements.Add(achievementId);
        Debug.Log("Play Games: achievement " + achievementId + " unlocked");
    }

    /// <summary>
    /// Adds to the achievement's progress; it unlocks once the progress reaches the total.
    /// </summary>
    public void UnlockIncrementalAchievement(string achievementId, float amountToIncreaseBy, float total)
    {
        if (!SignedIn("achievement " + achievementId))
            return;
        float progress;
        achievementProgress.TryGetValue(achievementId, out progress);
        progress = System.Math.Min(progress + amountToIncreaseBy, total);
        achievementProgress[achievementId] = progress;
        if (progress >= total)
            unlockedAchievements.Add(achievementId);
        Debug.Log("Play Games: achievement " + achievementId + " at " + progress + "/" + total + (unlockedAchievements.Contains(achievementId) ? ", unlocked" : ""));
    }

    /// <summary>
    /// Keeps the best score of each level; the level becomes the current one.
    /// </summary>
    public void OnAddScoreToLeaderBorad(int level, int score)
    {
        if (!SignedIn("level " + level + " score"))
            return;
        currentLevel = level;
        int best;
        if (!bestScores.TryGetValue(level, out best) || score > best)
            bestScores[level] = score;
        Debug.Log("Play Games: level " + level + " score " + score + " submitted, best " + bestScores[level]);
    }

    public void ShowAchievements()
    {
        List<string> shown = new List<string>(unlockedAchievements);
        foreach (KeyValuePair<string, float> progress in achievementProgress)
        {
            if (!unlockedAchievements.Contains(progress.Key))
                shown.Add(progress.Key + " at " + progress.Value);
        }
        Debug.Log("Play Games: achievements shown: " + (shown.Count > 0 ? string.Join(", ", shown) : "none"));
    }

    public void ShowAllLeaderboards()
    {
        List<string> shown = new List<string>();
        foreach (KeyValuePair<int, int> best in bestScores)
            shown.Add("level " + best.Key + " " + best.Value);
        Debug.Log("Play Games: leaderboards shown: " + (shown.Count > 0 ? string.Join(", ", shown) : "no scores"));
    }

    public void ShowCurrentLevelLeaderBoard()
    {
        OnShowLeaderBoard(currentLevel);
    }

    public void OnShowLeaderBoard(int level)
    {
        int best;
        Debug.Log("Play Games: leaderboard for level " + level + " shown: " + (bestScores.TryGetValue(level, out best) ? PLAYER_NAME + " " + best : "no scores"));
    }

    /// <summary>
    /// The local player is the only one on each board, so a recorded score ranks first.
    /// </summary>
    public void GetRanking(int level)
    {
        int best;
        Debug.Log("Play Games: level " + level + " ranking: " + (bestScores.TryGetValue(level, out best) ? "1st with " + best : "unranked"));
    }
}
