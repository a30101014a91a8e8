// The rules the jobs rest on: lives, nectar, pause and slow motion, ads, unlocks, field guide, achievements, language.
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

    // Lives: each failure spends one until the game-over screen, the next latches; LivesDisabled spends none and never latches.
    [Fact]
    public void LivesRunOutThenLatchGameOverUnlessDisabled()
    {
        GameManager gm = TestWorld.Play(4);
        GameObject[] icons = F<UIPlayerAttemptsCounter>("LivesCounter").lifeIcons;
        Canvas gameOver = F<Canvas>("CanvasGameOver");
        gm.SetGameOver(true);
        Assert.Equal(2, gm.GetPlayerAttemptLeft());
        Assert.True(gm.gameOverFadeOut.activeSelf && icons[1].activeSelf && !icons[2].activeSelf && !gameOver.enabled);
        gm.SetGameOver(false);
        Assert.False(gm.gameOverFadeOut.activeSelf);
        gm.SetGameOver(true);
        gm.SetGameOver(true);
        Assert.True(gameOver.enabled && !icons[0].activeSelf && !gm.DoesPlayerHaveAttemptLeft());
        SecurePlayerPrefs.SetInt("LivesDisabled", 1);
        gm.SetGameOver(true);
        Assert.False(gm.HasPlayerGameOverInLevel());
        SecurePlayerPrefs.SetInt("LivesDisabled", 0);
        gm.SetGameOver(true);
        Assert.True(gm.HasPlayerGameOverInLevel());
        Assert.Equal(0, gm.GetPlayerAttemptLeft());

        gm = TestWorld.Play(4);
        SecurePlayerPrefs.SetInt("LivesDisabled", 1);
        icons = F<UIPlayerAttemptsCounter>("LivesCounter").lifeIcons;
        gm.SetGameOver(true);
        Assert.Equal(3, gm.GetPlayerAttemptLeft());
        Assert.True(gm.gameOverFadeOut.activeSelf && icons[2].activeSelf && !F<Canvas>("CanvasGameOver").enabled);
        gm.UpdateLivesCountersToUnlimited();
        Assert.True(F<UIPlayerAttemptsCounter>("LivesCounterGameOver").unlimitedGraphic.activeSelf && !icons[0].activeSelf);
        TestWorld.Load(0);
        Assert.Null(Record.Exception(() => F<GameManager>("GameManager").UpdateLivesCountersToUnlimited()));
    }

    // A reset rolls nectar back to the last checkpoint (none: 0); finishing is a checkpoint and runs once.
    [Fact]
    public void NectarRollsBackToTheCheckpointAndFinishingKeepsItOnce()
    {
        GameManager gm = TestWorld.Play(4);
        Text counter = F<Text>("NectarCounter");
        gm.CollectNectar(4);
        gm.ResetAllGameObjectsForRespawn();
        Assert.Equal("0", counter.text);
        gm.CollectNectar(6);
        gm.SetLevelFinished();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("LoadTutorial"));
        gm.CollectNectar(1);
        gm.SetLevelFinished();
        Assert.Equal(6, gm.nectarCollected);
        Assert.Equal("6", F<Text>("NectarCollected").text);
        gm.ResetAllGameObjectsForRespawn();
        gm.ResetAllGameObjectsForRespawn();
        Assert.Equal("6", counter.text);
    }

    // Slow motion counts down real seconds, holds while paused (time and physics stopped, bees told) and ends once.
    [Fact]
    public void SlowMotionEndsInRealSecondsHoldsWhilePausedAndEndsOnce()
    {
        GameManager gm = TestWorld.Play(4);
        Image vignette = F<Image>("Vignette");
        gm.SetSlowMoTime(1f);
        Engine.RunFrames(55);
        Assert.True(gm.IsInSlowMotion());
        Engine.RunFrames(10);
        Assert.True(Time.timeScale < 0.9f && !gm.IsInSlowMotion() && !vignette.enabled);
        vignette.enabled = true;
        Engine.RunFrames(2);
        Assert.True(vignette.enabled);

        PlayerMovement bee = F<PlayerManager>("PlayerManager").players[0].GetComponent<PlayerMovement>();
        gm.SetSlowMoTime(1f);
        gm.PauseGame(true);
        Engine.RunFrames(120);
        Assert.True(gm.IsInSlowMotion() && bee.isPaused);
        Assert.Equal(0f, Time.timeScale + Time.fixedDeltaTime);
        gm.PauseGame(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(bee.isPaused);
        Engine.RunFrames(65);
        Assert.False(gm.IsInSlowMotion() || gm.slowMoActive);
    }

    // Between-level ads: threshold from level 2, never to the menu or field guide, none when disabled; only the reward path refills.
    [Fact]
    public void AdsNeedTheThresholdAndAdsOnAndOnlyTheRewardPathRefills()
    {
        TestWorld.Play(4);
        F<LevelManager>("CanvasLevelSelect").ShouldUnlockAds();
        Assert.Equal(0, SecurePlayerPrefs.GetInt("AdsThresholdReached"));
        TestWorld.Load(5);
        F<LevelManager>("CanvasLevelSelect").ShouldUnlockAds();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("AdsThresholdReached"));
        Assert.Equal(0, Count("Ads: showing"));
        TestWorld.Load(0);
        TestWorld.Load(2);
        Assert.Equal(0, Count("Ads: showing"));
        TestWorld.Load(4);
        Assert.Equal(1, Count("Ads: showing video"));
        SecurePlayerPrefs.SetInt("AdsDisabled", 1);
        TestWorld.Load(4);
        Assert.Equal(1, Count("Ads: showing"));

        GameManager gm = F<GameManager>("GameManager");
        for (int i = 0; i < 3; i++)
            gm.SetGameOver(true);
        AdsManager ads = F<AdsManager>("AdsManager");
        ads.randomForRewardVideoBetweenLevels = 0f;
        ads.ShowBetweenLevelsAd();
        Assert.Equal(1, Count("Ads: showing rewardedVideo"));
        Assert.True(F<Canvas>("CanvasGameOver").enabled && gm.GetPlayerAttemptLeft() == 0);
        ads.ShowRewardAdForExtraAttempts();
        Assert.Equal(3, gm.GetPlayerAttemptLeft());
    }

    // Unlock keys by level number, button and chapter locks, the chapter index bounds, level names, the cheat off.
    [Fact]
    public void UnlockKeysLocksChapterIndexAndLevelNames()
    {
        TestWorld.Play(3);
        LevelManager lm = F<LevelManager>("CanvasLevelSelect");
        Assert.Equal("Tutorial", lm.GetLevelNumberName());
        Assert.True(lm.levelButtons[0].GetComponent<Button>().interactable);
        Assert.False(lm.levelButtons[1].GetComponent<Button>().interactable);
        Assert.False(F<Button>("ChapterButton_Swamp").interactable);
        Assert.Equal(0, lm.GetCurrentLevelUnlocked());
        SecurePlayerPrefs.SetInt("Level1Unlocked", 1);
        SecurePlayerPrefs.SetInt("Level3Unlocked", 1);
        Assert.True(lm.IsLevelUnlocked(1) && !lm.IsLevelUnlocked(2));
        Assert.Equal(1, lm.GetCurrentLevelUnlocked());
        Assert.Equal(0, lm.GetCurrentChapterIndex(0));
        Assert.Equal(-1, lm.GetCurrentChapterIndex(6));

        TestWorld.Load(4);
        lm = F<LevelManager>("CanvasLevelSelect");
        Assert.Equal("1", lm.GetLevelNumberName());
        Assert.True(lm.levelButtons[1].GetComponent<Button>().interactable);
        lm.SetUnlockAllLevelsCheat(true);
        TestWorld.ReloadPrefs();
        Assert.True(lm.IsLevelUnlocked(1) && F<Button>("ChapterButton_Forest").interactable && F<Button>("ChapterButton_Swamp").interactable);
        lm.SetUnlockAllLevelsCheat(false);
        TestWorld.ReloadPrefs();
        Assert.False(lm.IsLevelUnlocked(1));
        Assert.False(lm.levelButtons[1].GetComponent<Button>().interactable);
        Assert.True(lm.levelButtons[0].GetComponent<Button>().interactable);
    }

    // Field guide states: 0 locked, 2 new, other unlocked; counts to the last entry; a repeated random pick unlocks nothing.
    [Fact]
    public void FieldGuideStatesCountsAndRandomUnlocks()
    {
        TestWorld.Launch();
        FieldGuideManager guide = F<FieldGuideManager>("FieldGuideManager");
        SecurePlayerPrefs.SetInt("DictionaryObjectStateEnemy11", 1);
        Assert.Equal("1/11", guide.HowManyEnemiesUnlockedDisplay());
        Assert.False(guide.AnyItemNeedsToBeViewed());
        SecurePlayerPrefs.SetInt("DictionaryObjectStatePlant20", 2);
        Assert.True(guide.FlowerItemNeedsToBeViewed() && !guide.EnemyItemNeedsToBeViewed());
        Assert.Equal("1/20", guide.HowManyFlowersUnlockedDisplay());
        SecurePlayerPrefs.SetInt("DictionaryObjectStateEnemy11", 2);
        Assert.True(guide.EnemyItemNeedsToBeViewed());

        UnityEngine.Random.InitState(2);
        Assert.True(guide.UnlockRandomItem());
        Assert.Equal("2/11", guide.HowManyEnemiesUnlockedDisplay());
        UnityEngine.Random.InitState(2);
        Assert.False(guide.UnlockRandomItem());
        Assert.Equal("2/11", guide.HowManyEnemiesUnlockedDisplay());

        guide.UnlockAllFieldGuideCheat();
        SecurePlayerPrefs.SetInt("DictionaryObjectStateEnemy11", 0);
        Assert.False(guide.IsEntireFieldGuideUnlocked());
        TestWorld.ReloadPrefs();
        Assert.Equal("11/11", guide.HowManyEnemiesUnlockedDisplay());
        Assert.Equal("20/20", guide.HowManyFlowersUnlockedDisplay());
        Assert.True(guide.IsEntireFieldGuideUnlocked());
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

    // The language saves only on a change to English or French; later handlers, level names and script texts follow it.
    [Fact]
    public void LanguageSavesOnlyChangesWithinTwoValues()
    {
        TestWorld.Launch();
        Text play = F<Text>("Button_Play_Label");
        try
        {
            GameSettings.Instance.ActiveLanguage = LanguageType.English;
            GameSettings.Instance.ActiveLanguage = (LanguageType)2;
            Assert.False(SecurePlayerPrefs.HasKey("active_language"));
            Assert.Equal("Play", play.text);
            GameSettings.Instance.ActiveLanguage = LanguageType.French;
            GameSettings.Instance.ActiveLanguage = (LanguageType)2;
            Assert.Equal("Jouer", play.text);
            TestWorld.ReloadPrefs();
            Assert.Equal(1, SecurePlayerPrefs.GetInt("active_language"));
            Assert.Equal(LanguageType.French, GameSettings.Instance.ActiveLanguage);

            TestWorld.Load(3);
            LanguageScriptController script = F<LanguageScriptController>("CanvasLevelSelect");
            Assert.Equal("Tutoriel", F<LevelManager>("CanvasLevelSelect").GetLevelNumberName());
            Assert.Equal("Reprendre", F<Text>("Button_Resume_Label").text);
            Assert.Equal("Nectar : 7", script.GetTextFormatted("nectarCollected", new[] { "7", "8" }));
            Assert.Equal("NO TRANSLATION", script.GetText("play"));
        }
        finally
        {
            GameSettings.Instance.ActiveLanguage = LanguageType.English;
        }
    }
}
