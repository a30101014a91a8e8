/*
 * Reports player milestones to the achievement service through SocialManager. Start finds the
 * other managers by GameObject name and takes the main camera. Update checks swarm size and camera
 * travel every frame. The public methods let other code report enemy alerts, chapter completion,
 * level end, flower hits and sharing. Flower hits are counted in this instance and sent once at
 * level end. Some unlock calls check IsUserLoggedIn first and others do not.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    private PlayerManager playerManager;
    private GameManager gameManager;
    private LevelManager levelManager;
    private SocialManager socialManager;
    /// <summary>
    /// Latched once the swarm threshold is met, so the unlock is sent at most once per instance. It
    /// is set even when no user is logged in, so that unlock is not tried again.
    /// </summary>
    private bool swarmAchievement = false;
    /// <summary>
    /// Passed as the total step count for the flight achievement.
    /// </summary>
    private float totalFlyDistanceAchievement = 300;
    /// <summary>
    /// World-unit distance the camera must cover from lastDistancePoint before one progress report.
    /// Each report adds distanceFlow / 100 steps, so 300 / 100 = 3 steps.
    /// </summary>
    private float distanceFlow = 300;
    public GameObject cameraObject;
    /// <summary>
    /// Starts at the zero vector until ResetFlyDistanceAchievementProgress stores the camera
    /// position.
    /// </summary>
    private Vector3 lastDistancePoint;
    private float amountOfFlowersVisited = 0;
    private FieldGuideManager fieldGuideManager;

    private void Start()
    {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();
        socialManager = GameObject.Find("SocialManager").GetComponent<SocialManager>();
        fieldGuideManager = GameObject.Find("FieldGuideManager").GetComponent<FieldGuideManager>();
        cameraObject = Camera.main.gameObject;
    }

    private void Update()
    {
        SwarmAchievement();
        FlyDistanceAchievement();
    }

    private void SwarmAchievement()
    {
        if (playerManager.players.Count >= 15 && !swarmAchievement)
        {
            if (socialManager.IsUserLoggedIn())
            {
                socialManager.UnlockAchievement("achievement_multi_bees");
            }
            swarmAchievement = true;
        }
    }

    private void FlyDistanceAchievement()
    {
        // The Vector3 arguments convert to Vector2, so only x/y travel counts. It is straight-line
        // distance from the stored point, not path length.
        if (Vector2.Distance(lastDistancePoint, cameraObject.transform.position) > distanceFlow)
        {
            if (socialManager.IsUserLoggedIn())
            {
                // Example: moving more than 300 units reports 3 of 300 steps.
                socialManager.UnlockIncrementalAchievement("achievement_flight_of_the_bee", distanceFlow / 100f, totalFlyDistanceAchievement);
            }
            // Resets even when no user is logged in, so that travel is not carried over to a later
            // report.
            ResetFlyDistanceAchievementProgress();
        }
    }

    public void AlertEnemyAchivement()
    {
        if (socialManager.IsUserLoggedIn())
        {
            socialManager.UnlockIncrementalAchievement("achievement_bee_drill", 1f, 50f);
        }
    }

    public void UnlockChapterAchivements()
    {
        // This unlock and the chapter unlocks below do not check login.
        if (levelManager.IsInTutorial())
        {
            socialManager.UnlockAchievement("achievement_the_odyssey_begins");
        }

        for (int i = 0; i < levelManager.chapterMenu.Length; i++)
        {
            // Matches when the next level number equals the chapter's max minus the offset.
            // Example: chapterMaxLevels 20, levelStartOffset 5 and GetLevelNumber 14 give 15 ==
            // 15. Index 0 has no unlock of its own. The last index also unlocks the final
            // achievement, on top of any for indices 1 to 4.
            if (levelManager.GetLevelNumber() + 1 == levelManager.chapterMenu[i].chapterMaxLevels - levelManager.levelStartOffset)
            {
                if (i == 1)
                {
                    socialManager.UnlockAchievement("achievement_escape_the_lost_woods");
                }
                if (i == 2)
                {
                    socialManager.UnlockAchievement("achievement_what_are_you_doing_in_my_swamp");
                }
                if (i == 3)
                {
                    socialManager.UnlockAchievement("achievement_the_grass_is_always_greener");
                }
                if (i == 4)
                {
                    socialManager.UnlockAchievement("achievement_good_things_grow_in_ontario");
                }
                if (i == levelManager.chapterMenu.Length - 1)
                {
                    socialManager.UnlockAchievement("achievement_honey_quest");
                }
            }
        }
    }

    public void UnlockEndOfLevelAchivements()
    {
        // None of the level-end unlocks or increments here check login.
        if (playerManager.players.Count >= 10 && !levelManager.IsInTutorial())
        {
            socialManager.UnlockAchievement("achievement_level_decimated");
        }
        if (!gameManager.HasPlayerGameOverInLevel() && !levelManager.IsInTutorial())
        {
            socialManager.UnlockAchievement("achievement_m.v.bee");
        }
        if (!playerManager.HasPlayerDiedInLevel() && !levelManager.IsInTutorial())
        {
            socialManager.UnlockAchievement("achievement_no_bee_left_behind");
        }
        // A level loads with a new core scene and this manager, so the flower count is this level's.
        socialManager.UnlockIncrementalAchievement("achievement_pollination_nation", amountOfFlowersVisited, 10000f);
        // Checks login itself, unlike the calls around it.
        CheckIfFieldGuideAllUnlocked();
        // The current player count is the increment toward both totals, 100 and 500.
        socialManager.UnlockIncrementalAchievement("achievement_epic_swarm", playerManager.players.Count, 100f);
        socialManager.UnlockIncrementalAchievement("achievement_full_hive", playerManager.players.Count, 500f);
    }

    private void CheckIfFieldGuideAllUnlocked()
    {
        if (fieldGuideManager.IsEntireFieldGuideUnlocked() && socialManager.IsUserLoggedIn())
        {
            socialManager.UnlockAchievement("achievement_field_explorer");
        }
    }

    public void ResetFlyDistanceAchievementProgress()
    {
        lastDistancePoint = cameraObject.transform.position;
    }

    public void FlowerHitAchievement()
    {
        // Counts hits for this instance only. The total is sent in UnlockEndOfLevelAchivements.
        amountOfFlowersVisited++;
    }

    public void SoicalShareAchievement()
    {
        if (socialManager.IsUserLoggedIn())
        {
            socialManager.UnlockAchievement("achievement_whats_the_buzz");
        }
    }
}
