/*
 * Decides when ads appear and plays them through Unity Ads, using the "video" and "rewardedVideo"
 * placements. Start must run before ShouldPlayAdBetweenLevels, because it looks up the level
 * manager that the check reads. The game manager is looked up only if one exists in the scene. The
 * extra-attempts ad calls back into that game manager to respawn the player.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour 
{
    private GameManager gameManager = null;
    private LevelManager levelManager = null;

    public float randomForRewardVideoBetweenLevels = 0.9f;


    private void Start()
    {
        if (GameObject.Find("GameManager") != null)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        
        levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();
    }

	public bool ShouldPlayAdBetweenLevels(int LevelToLoad)
    {
        // Loading the menu or the field guide never triggers an ad, whatever the saved flags say.
        if (LevelToLoad != levelManager.levelNumForMenu && LevelToLoad != levelManager.levelNumForFieldGuide)
        {
            if (SecurePlayerPrefs.GetInt("AdsDisabled") == 0 &&
                SecurePlayerPrefs.GetInt("AdsThresholdReached") == 1 &&
                Advertisement.IsReady("video")) 
            {
                return true;
            }
        }

        return false;
    }

    ////x% need to show this type: skippable ad
    ////(100-x)% need to show this type: reward ad
    public void ShowBetweenLevelsAd()
    {
        // With the default 0.9, a Random.value below 0.9 (about 90% of calls) shows the skippable
        // ad. Otherwise the rewarded ad plays with no reward attached.
        if (randomForRewardVideoBetweenLevels > Random.value) 
        {
            ShowSkippableAd();    
        } else 
        {
            ShowRewardAdNoReward();
        }
    }

    private void ShowSkippableAd()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    private void ShowRewardAdNoReward()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo");
        }
    }

    ////show reward ad for extra attempts
    public void ShowRewardAdForExtraAttempts()
    {
        ShowOptions options = new ShowOptions();
        // Only this callback grants the reward: a Finished result restores the player through
        // ReplawnFromGameOver, while Skipped or Failed only log.
        options.resultCallback = AdCallbackhanler;

        // When no rewarded ad is ready, nothing is shown and the callback never runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void AdCallbackhanler(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Ad Finished. Rewarding player...");
            gameManager.ReplawnFromGameOver();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.Log("Ad Skipped");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.Log("Ad failed");
        }
    }

    public bool AreRewardAdsReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
}
