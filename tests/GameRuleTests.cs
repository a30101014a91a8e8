// The rules the jobs rest on beyond their main paths: unlimited lives, slow motion while paused, finishing once, field guide picks, achievements.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRuleTests
{
    static T F<T>(string name) where T : Component => TestWorld.Find<T>(name);

    static int Count(string text) => TestWorld.Log.ToString().Split(text).Length - 1;

    // Adds bees with key A, a press every 2 frames once play has sped up.
    static void Bees(int count)
    {
        Engine.RunFrames(10);
        for (int i = 0; i < count; i++)
        {
            Engine.PressKey(KeyCode.A);
            Engine.RunFrames(2);
        }
    }

    // Runs frames until the camera reaches x; gives the distance reports so far.
    static int FlyTo(float x)
    {
        while (Camera.main.transform.position.x < x)
            Engine.RunFrames(1);
        return Count("flight_of_the_bee");
    }

    // LivesDisabled spends no life and never latches game over; the counters show the unlimited graphic, except in the menu.
    [Fact]
    public void DisabledLivesAreNotSpentAndShowAsUnlimited()
    {
        GameManager gm = TestWorld.Play(4);
        SecurePlayerPrefs.SetInt("LivesDisabled", 1);
        for (int i = 0; i < 4; i++)
            gm.SetGameOver(true);
        Assert.Equal(3, gm.GetPlayerAttemptLeft());
        Assert.False(gm.HasPlayerGameOverInLevel() || F<Canvas>("CanvasGameOver").enabled);
        gm.UpdateLivesCountersToUnlimited();
        UIPlayerAttemptsCounter lives = F<UIPlayerAttemptsCounter>("LivesCounter");
        Assert.True(lives.unlimitedGraphic.activeSelf && !lives.lifeIcons[0].activeSelf);
        TestWorld.Load(0);
        Assert.Null(Record.Exception(() => F<GameManager>("GameManager").UpdateLivesCountersToUnlimited()));
    }

    // Slow motion's countdown holds while paused; a level finishes once, keeping the nectar of the first finish.
    [Fact]
    public void SlowMotionHoldsWhilePausedAndALevelFinishesOnce()
    {
        GameManager gm = TestWorld.Play(4);
        gm.SetSlowMoTime(1f);
        gm.PauseGame(true);
        Engine.RunFrames(120);
        gm.PauseGame(false);
        Assert.True(gm.IsInSlowMotion());
        Engine.RunFrames(65);
        Assert.False(gm.IsInSlowMotion());

        gm.CollectNectar(6);
        gm.SetLevelFinished();
        gm.CollectNectar(1);
        gm.SetLevelFinished();
        Assert.Equal(6, gm.nectarCollected);
        Assert.Equal("6", F<Text>("NectarCollected").text);
    }

    // Only state 2 is a new entry; a random pick of an entry already unlocked unlocks nothing.
    [Fact]
    public void FieldGuideFlagsOnlyNewEntriesAndARepeatedPickUnlocksNothing()
    {
        TestWorld.Launch();
        FieldGuideManager guide = F<FieldGuideManager>("FieldGuideManager");
        SecurePlayerPrefs.SetInt("DictionaryObjectStateEnemy11", 1);
        Assert.False(guide.AnyItemNeedsToBeViewed());
        SecurePlayerPrefs.SetInt("DictionaryObjectStatePlant20", 2);
        Assert.True(guide.FlowerItemNeedsToBeViewed() && !guide.EnemyItemNeedsToBeViewed());

        UnityEngine.Random.InitState(2);
        Assert.True(guide.UnlockRandomItem());
        Assert.Equal("2/11", guide.HowManyEnemiesUnlockedDisplay());
        UnityEngine.Random.InitState(2);
        Assert.False(guide.UnlockRandomItem());
        Assert.Equal("2/11", guide.HowManyEnemiesUnlockedDisplay());
    }

    // Swarm once at 15, a report per 300 units, none signed out; end-of-level and chapter achievements by their conditions.
    [Fact]
    public void AchievementsFollowTheirConditions()
    {
        GameManager gm = TestWorld.Play(4);
        PlayerManager players = F<PlayerManager>("PlayerManager");
        SocialManager social = F<SocialManager>("SocialManager");
        gm.RestartLevel();
        gm.StartGame();
        players.playerCantDieCheat = true;
        players.ButtonDown();
        Bees(13);
        Assert.Equal(14, players.GetBeeCount());
        Assert.Equal(0, Count("multi_bees"));
        Bees(3);
        Assert.Equal(1, Count("multi_bees"));
        Assert.Equal(new[] { 0, 1, 1, 2 }, new[] { 290f, 320f, 600f, 640f }.Select(x => FlyTo(x)));
        social.OnLogOut();
        Assert.Equal(2, FlyTo(1000f));
        social.LogIn();
        gm.SetLevelFinished();
        Assert.Equal(new[] { 1, 1, 0, 1, 0 }, new[] { Count("level_decimated"), Count("m.v.bee"), Count("no_bee_left_behind"), Count("lost_woods"), Count("honey_quest") });

        gm = TestWorld.Play(6);
        for (int i = 0; i < 4; i++)
            gm.SetGameOver(true);
        gm.SetLevelFinished();
        Assert.Equal(new[] { 0, 0, 1, 1, 1 }, new[] { Count("level_decimated"), Count("m.v.bee"), Count("no_bee_left_behind"), Count("my_swamp"), Count("honey_quest") });

        gm = TestWorld.Play(3);
        Bees(9);
        gm.SetLevelFinished();
        Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { Count("level_decimated"), Count("m.v.bee"), Count("no_bee_left_behind"), Count("odyssey_begins") });
    }
}
