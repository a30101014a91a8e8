// One test a job of ../shared/JOBS.md, each played through the example's scenes as the player plays it.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestWorld;
using static UnityEngine.Engine;

public class JobTests
{
    /// <summary>
    /// Each access looks the object up again, so after a scene load these return the instance in
    /// the current scenes, not one kept from before.
    /// </summary>
    static LevelManager Levels => Find<LevelManager>("CanvasLevelSelect");
    static GameManager Game => Find<GameManager>("GameManager");
    static PlayerManager Bees => Find<PlayerManager>("PlayerManager");
    static GameObject Obj(string name) => GameObject.Find(name);
    /// <summary>
    /// Searches the whole Log text as it stands, so any earlier line holding that text also
    /// satisfies a check.
    /// </summary>
    static bool Logged(string text) => Log.ToString().Contains(text);
    /// <summary>
    /// Index into the loaded scenes: Job01 expects slot 0 to hold the menu, core or field-guide
    /// scene and slot 1 the level.
    /// </summary>
    static Scene Slot(int index) => SceneManager.GetSceneAt(index);

    // The loading animation's end event, then the frame that applies the load.
    static void EndLoading()
    {
        Find<LoadLevelAfterAnimation>("HoneycombANI").SetLoadLevel();
        RunFrames(1);
    }

    /// <summary>
    /// Plays the level at buildIndex, holds the fly button and runs the frames, then looks the
    /// PlayerManager up afresh for the caller.
    /// </summary>
    static PlayerManager Fly(int buildIndex, int frames)
    {
        Play(buildIndex);
        Bees.ButtonDown();
        RunFrames(frames);
        return Bees;
    }

    /// <summary>
    /// Each A press gets two frames before the next; Job16 expects ten calls to take the swarm from
    /// 1 to 11 bees, one bee a press.
    /// </summary>
    static void AddBees(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PressKey(KeyCode.A);
            RunFrames(2);
        }
    }

    // Respawns at a checkpoint, dropping down, and taps to play.
    static void Respawn(float x, float y)
    {
        Bees.SetCurrentCheckpointPos(new Vector3(x, y, 0), new Vector3(0, -1, 0));
        Game.RestartLevel();
        // The fly button is left as it was; callers that want the bee to climb press it
        // themselves, as Job14 does after Respawn(0, 0).
        Game.StartGame();
    }

    [Fact]
    public void Job01_MenuAndSceneFlow()
    {
        Launch();
        Assert.Equal("MENUScene", Slot(0).name);
        Assert.True(Slot(1).buildIndex >= 5);
        LevelManager levels = Levels;
        // On a fresh start only the first of the four level buttons is expected to be open, with
        // two buttons under each chapter grid and only the forest chapter open.
        Assert.Equal(new[] { true, false, false, false }, levels.levelButtons.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal(new[] { "Grid_Forest", "Grid_Forest", "Grid_Swamp", "Grid_Swamp" }, levels.levelButtons.Select(b => b.transform.parent.name));
        Assert.Equal((true, false), (Find<Button>("ChapterButton_Forest").interactable, Find<Button>("ChapterButton_Swamp").interactable));
        // Opening the menu and the forest chapter sets the GoOnScreen flag on its animator;
        // removing all level-select menus clears it again.
        levels.UIBringMenuOnScreen(true);
        levels.UIBringDownLevelSelectFromChapter(0);
        Animator forest = Find<Animator>("LevelSelect_Forest");
        Assert.True(levels.GetComponent<Canvas>().enabled && forest.GetBool("GoOnScreen"));
        levels.UIRemoveAllLevelSelectMenus();
        Assert.False(forest.GetBool("GoOnScreen"));

        // First run: the language choice starts the tutorial; a menu load before it is finished starts it again.
        Find<UIChooseLanguageScreen>("ChooseLanguageScreen").ChooseLanguage(0);
        RunFrames(20);
        EndLoading();
        Assert.Equal(new[] { "CoreScene", "Level00_Tutorial" }, new[] { Slot(0).name, Slot(1).name });
        Levels.GoToFieldGuide();
        EndLoading();
        Assert.Equal("FieldGuideScene", Slot(0).name);
        Levels.GoToMainMenu();
        EndLoading();
        // The language screen stays hidden on this second menu visit, yet the tutorial still
        // starts after 20 frames.
        Assert.False(Find<Canvas>("ChooseLanguageScreen").enabled);
        RunFrames(20);
        EndLoading();
        // Splitting on the movie line yields one more part than matches, so Length - 1 counts
        // plays: 2 means once after the language choice and once after the menu return.
        Assert.Equal(2, Log.ToString().Split("PlayFullScreenMovie: intro.mp4").Length - 1);
        // Finishing each level and loading the next walks build indices 4, 5 and 6 in turn,
        // starting from the tutorial loaded above.
        for (int index = 4; index <= 6; index++)
        {
            Game.SetLevelFinished();
            Levels.LoadNextLevel();
            EndLoading();
            Assert.Equal(index, Slot(1).buildIndex);
        }
        Levels.ReloadCurrentLevel();
        EndLoading();
        // After a reload of the level at build index 6, finishing it and going to the menu is
        // expected to play the English outro within 40 frames, before the menu returns.
        Game.SetLevelFinished();
        Levels.GoToMainMenu();
        RunFrames(40);
        Assert.True(Logged("PlayFullScreenMovie: outroEN.mp4"));
        EndLoading();
        Assert.Equal("MENUScene", Slot(0).name);
    }

    [Fact]
    public void Job02_Flight()
    {
        // Build index 3 is the tutorial, as the death log below names it; after 120 frames of
        // holding, the leader is expected past x 9 and above y 4.5.
        PlayerManager bees = Fly(3, 120);
        Transform leader = bees.players[0].transform;
        Assert.True(leader.position.x > 9f && leader.position.y > 4.5f);
        PressKey(KeyCode.A);
        RunFrames(31);
        Assert.Equal(2, bees.GetBeeCount());
        bees.ButtonUp();
        // Speeds are taken the moment the button is released, so the later checks compare against
        // the speeds at release.
        Rigidbody2D first = bees.players[0].GetComponent<Rigidbody2D>(), trailing = bees.players[1].GetComponent<Rigidbody2D>();
        float leaderSpeed = first.velocity.x, trailingSpeed = trailing.velocity.x;
        RunFrames(30);
        Assert.True(leader.position.y < 4.3f);
        // Released, the leader keeps its speed while the trailing bee is pulled forward toward it.
        Assert.Equal(leaderSpeed, first.velocity.x);
        Assert.True(trailing.velocity.x > trailingSpeed + 0.3f);
        // Left unpressed for 120 more frames, both bees leave the screen and the log names
        // OffScreen in the tutorial as the cause.
        RunFrames(120);
        Assert.Equal(0, bees.GetBeeCount());
        Assert.True(Logged("Player_Death / Tutorial / OffScreen"));
    }

    [Fact]
    public void Job03_StartPauseAndSlowMotion()
    {
        Launch();
        Load(4);
        // Loaded with Load rather than Play and not started, the first bee is expected to stay at
        // the origin through 60 frames.
        RunFrames(60);
        GameObject bee = Bees.players[0];
        Assert.Equal(Vector3.zero, bee.transform.position);
        Game.StartGame();
        Bees.ButtonDown();
        RunFrames(120);
        // Q toggles the bees' movement pause: one frame after the first press isPaused is set, and
        // the position must not change at all for 60 frames; a second press resumes flight.
        PressKey(KeyCode.Q);
        RunFrames(1);
        Vector3 paused = bee.transform.position;
        Assert.True(bee.GetComponent<PlayerMovement>().isPaused);
        RunFrames(60);
        Assert.Equal(paused, bee.transform.position);
        PressKey(KeyCode.Q);
        RunFrames(60);
        Assert.True(bee.transform.position.x > paused.x + 5f);
        // PauseGame drives Time.timeScale directly, 0 when paused and 1 when resumed.
        Game.PauseGame(true);
        Assert.Equal(0f, Time.timeScale);
        Game.PauseGame(false);
        Assert.Equal(1f, Time.timeScale);

        // A slow-motion time of 1 turns the vignette on and scales the dragonfly's enemyDeltaTime
        // to 0.2; the checks after 55 and after 62 frames bracket where it ends and both values
        // return.
        Game.SetSlowMoTime(1);
        Image vignette = Find<Image>("Vignette");
        DragonFlyEnemy dragonFly = Find<DragonFlyEnemy>("DragonFly");
        Assert.True(vignette.enabled);
        Assert.Equal(0.2f, dragonFly.enemyDeltaTime);
        RunFrames(55);
        Assert.True(Game.IsInSlowMotion());
        RunFrames(7);
        Assert.False(Game.IsInSlowMotion() || vignette.enabled);
        Assert.Equal(1f, dragonFly.enemyDeltaTime);
    }

    [Fact]
    public void Job04_DeathLivesAndRestart()
    {
        Fly(4, 240);
        GameManager game = Game;
        Bees.ButtonUp();
        RunFrames(120);
        // Build index 4 logs as level 1; one death leaves 2 attempts, so three attempts are
        // counted in all.
        Assert.True(Logged("Player_Death / 1 / SpikedWall"));
        Assert.Equal(2, game.GetPlayerAttemptLeft());
        Assert.True(game.gameOverFadeOut.activeSelf);
        Canvas gameOver = Find<Canvas>("CanvasGameOver");
        // Each pass restarts with one bee, starts without pressing, and lets 240 frames run,
        // taking attempts to 1 and then 0; the game-over canvas is expected only after the last.
        for (int lives = 1; lives >= 0; lives--)
        {
            Assert.False(gameOver.enabled);
            game.RestartLevel();
            Assert.False(game.gameOverFadeOut.activeSelf);
            Assert.Equal(1, Bees.GetBeeCount());
            game.StartGame();
            RunFrames(240);
            Assert.Equal(lives, game.GetPlayerAttemptLeft());
        }
        Assert.True(Logged("Player_Death / 1 / OffScreen"));
        Assert.True(gameOver.enabled);
        // The reward ad restores the full 3 attempts, hides game over and brings one bee back.
        Find<AdsManager>("AdsManager").ShowRewardAdForExtraAttempts();
        Assert.Equal(3, game.GetPlayerAttemptLeft());
        Assert.False(gameOver.enabled);
        Assert.Equal(1, Bees.GetBeeCount());
    }

    [Fact]
    public void Job05_NectarAndCheckpoints()
    {
        GameManager game = Play(4);
        game.CollectNectar(5);
        // The checkpoint is set between the two collections, so it holds a count of 5 while the
        // counter reaches 5 + 3 = 8.
        Bees.SetCurrentCheckpointPos(new Vector3(20, 4, 0), new Vector3(5, 0, 0));
        game.CollectNectar(3);
        Text counter = Find<Text>("NectarCounter");
        Assert.Equal("8", counter.text);
        RunFrames(240);
        // Restarting rolls nectar back to the 5 held at the checkpoint, in both the counter text
        // and nectarCollectedInternal, and places the bee at the checkpoint.
        game.RestartLevel();
        Assert.Equal("5", counter.text);
        Assert.Equal(5, game.nectarCollectedInternal);
        Assert.Equal(new Vector3(20, 4, 0), Bees.players[0].transform.position);
    }

    [Fact]
    public void Job06_LevelComplete()
    {
        // Build index 5 reports as level 2 in the score log; finishing it with 4 nectar unlocks
        // level index 3 and sets the ads threshold.
        GameManager game = Play(5);
        game.CollectNectar(4);
        game.SetLevelFinished();
        Assert.True(Find<Canvas>("CanvasResultScreen").enabled);
        Assert.Equal("4", Find<Text>("NectarCollected").text);
        Assert.True(Levels.IsLevelUnlocked(3));
        Assert.Equal(1, SecurePlayerPrefs.GetInt("AdsThresholdReached"));
        Assert.True(Logged("achievement_m.v.bee unlocked"));
        Assert.True(Find<FieldGuideManager>("FieldGuideManager").AnyItemNeedsToBeViewed());
        Assert.True(Logged("level 2 score 4 submitted"));
        // ReloadPrefs rereads saved data, so Level3Unlocked reading 1 after it shows the unlock
        // was written out, not only held in memory.
        ReloadPrefs();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("Level3Unlocked"));
    }

    [Fact]
    public void Job07_Ads()
    {
        Launch();
        AdsManager ads = Find<AdsManager>("AdsManager");
        // Between-level ads wait for AdsThresholdReached; with it set, index 4 qualifies while 0
        // and 2 do not.
        Assert.False(ads.ShouldPlayAdBetweenLevels(4));
        SecurePlayerPrefs.SetInt("AdsThresholdReached", 1);
        Assert.True(ads.ShouldPlayAdBetweenLevels(4));
        Assert.False(ads.ShouldPlayAdBetweenLevels(0) || ads.ShouldPlayAdBetweenLevels(2));
        // Which ad kind a load of index 4 shows follows the seeded UnityEngine.Random draws: seed
        // 1 is expected to give the plain video and seed 10 the rewarded one, so a change in the
        // draws made before the choice can swap them.
        UnityEngine.Random.InitState(1);
        Load(4);
        Assert.True(Logged("Ads: showing video"));
        Assert.False(Logged("Ads: showing rewardedVideo"));
        UnityEngine.Random.InitState(10);
        Load(4);
        Assert.True(Logged("Ads: showing rewardedVideo"));
        // Showing the rewarded video on a load is not expected to log a reward by itself.
        Assert.False(Logged("Rewarding"));
    }

    [Fact]
    public void Job08_Social()
    {
        Launch();
        Assert.True(Logged("signed in as LocalPlayer"));
        Load(4);
        SocialManager social = Find<SocialManager>("SocialManager");
        Assert.True(social.IsUserLoggedIn());
        Game.StartGame();
        Bees.ButtonDown();
        // 360 frames of flight, fourteen more bees (fifteen in all) and 1200 further frames, then
        // the share, the field-guide cheat and a finished level, together lead to the eight
        // achievement lines checked below.
        RunFrames(360);
        AddBees(14);
        RunFrames(1200);
        Find<AchievementManager>("AchievementManager").SoicalShareAchievement();
        Find<FieldGuideManager>("FieldGuideManager").UnlockAllFieldGuideCheat();
        Game.SetLevelFinished();
        social.ShowAllLeaderboards();
        foreach (string id in new[] { "bee_drill at", "multi_bees unlocked", "flight_of_the_bee at", "whats_the_buzz unlocked", "escape_the_lost_woods unlocked", "m.v.bee unlocked", "field_explorer unlocked", "epic_swarm at" })
            Assert.True(Logged("achievement_" + id), id);
        Assert.True(Logged("level 1 score 0 submitted") && Logged("leaderboards shown: level"));

        // The second run starts by hand rather than through Launch, with DisableSocial set ahead
        // of Register and LoadFirstScene; after a finished level neither a sign-in nor any Play
        // Games log is expected.
        Fresh();
        GameScenes.DisableSocial = true;
        GameScenes.Register();
        LoadFirstScene();
        RunFrames(1);
        Load(4);
        Game.SetLevelFinished();
        Assert.False(Find<SocialManager>("SocialManager").IsUserLoggedIn());
        Assert.False(Logged("Play Games"));
    }

    [Fact]
    public void Job09_FieldGuide()
    {
        Launch();
        Load(2);
        FieldGuideManager guide = Find<FieldGuideManager>("FieldGuideManager");
        Assert.Equal("0/11", guide.HowManyEnemiesUnlockedDisplay());
        Assert.False(guide.AnyItemNeedsToBeViewed());
        // With seed 1 the random unlock is expected to pick a flower, leaving enemies at 0/11 and
        // flowers at 1/20, and to flag the item as not yet viewed.
        UnityEngine.Random.InitState(1);
        Assert.True(guide.UnlockRandomItem());
        Assert.True(guide.AnyItemNeedsToBeViewed());
        Assert.Equal(new[] { "0/11", "1/20" }, new[] { guide.HowManyEnemiesUnlockedDisplay(), guide.HowManyFlowersUnlockedDisplay() });
        Assert.False(guide.IsEntireFieldGuideUnlocked());
        // The cheat opens all 11 enemies and all 20 flowers, and then the whole guide is reported
        // unlocked.
        guide.UnlockAllFieldGuideCheat();
        Assert.Equal(new[] { "11/11", "20/20" }, new[] { guide.HowManyEnemiesUnlockedDisplay(), guide.HowManyFlowersUnlockedDisplay() });
        Assert.True(guide.IsEntireFieldGuideUnlocked());
    }

    [Fact]
    public void Job10_Languages()
    {
        Launch();
        Text play = Find<Text>("Button_Play_Label");
        Image logo = Find<Image>("Logo");
        Assert.Equal(("Play", "Logo_EN"), (play.text, logo.sprite.name));
        UIChooseLanguageScreen chooser = Find<UIChooseLanguageScreen>("ChooseLanguageScreen");
        // The shipped translation file is read first and written back in finally, with English
        // chosen again, so the dictionary saved below and the French choice do not carry into
        // other tests.
        string shipped = File.ReadAllText(LanguageXMLLoader.FILE_PATH);
        try
        {
            chooser.ChooseLanguage(1);
            Assert.Equal(("Jouer", "Logo_FR"), (play.text, logo.sprite.name));
            Assert.Equal("Chargement...", Find<Text>("LoadingText").text);
            LanguageScriptController script = Find<LanguageScriptController>("CanvasLevelSelect");
            // The nectarCollected entry fills its placeholder with the argument, giving "Nectar :
            // 12" in French.
            Assert.Equal("Nectar : 12", script.GetTextFormatted("nectarCollected", new[] { "12" }));
            // A listed key that the translations don't hold yet gives the placeholder.
            script.translationKeys = script.translationKeys.Append("bonusCollected").ToArray();
            Assert.Equal("NO TRANSLATION", script.GetTextFormatted("bonusCollected", new[] { "3" }));
            // After ReloadPrefs the language index 1 is still stored, so the choice was saved.
            ReloadPrefs();
            Assert.Equal(1, SecurePlayerPrefs.GetInt("active_language"));
            // A fresh LanguageDictionary reads back the entry that a previous instance saved,
            // shown by asking for it in English.
            LanguageDictionary dictionary = new LanguageDictionary();
            dictionary.AddEntry("bonus", "Bonus round");
            dictionary.SaveDictionary();
            Assert.Equal("Bonus round", new LanguageDictionary().GetTranslation("bonus", LanguageType.English));
        }
        finally
        {
            chooser.ChooseLanguage(0);
            File.WriteAllText(LanguageXMLLoader.FILE_PATH, shipped);
        }
    }

    [Fact]
    public void Job11_SavedProgress()
    {
        Launch();
        string save = Path.Combine(Application.persistentDataPath, "playerdata.save");
        // The key name is not expected to appear as plain text in the save file after Launch.
        Assert.DoesNotContain("ToggleMusicAudio", File.ReadAllText(save));
        // Overwriting the main save with nine zero bytes damages it; both audio toggles are still
        // expected to read 1 after reloading.
        File.WriteAllBytes(save, new byte[9]);
        ReloadPrefs();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("ToggleMusicAudio"));
        Assert.Equal(1, SecurePlayerPrefs.GetInt("ToggleSoundEffectsAudio"));
        Button level1 = Levels.levelButtons[1].GetComponent<Button>();
        Assert.False(level1.interactable);
        // The unlock-all cheat opens level button 1 and the swamp chapter at once, and the unlock
        // of index 3 survives a reload.
        Levels.SetUnlockAllLevelsCheat(true);
        Assert.True(level1.interactable && Find<Button>("ChapterButton_Swamp").interactable);
        ReloadPrefs();
        Assert.True(Levels.IsLevelUnlocked(3));

        // With the backup damaged too the data resets, and the next save writes both files again.
        File.WriteAllBytes(save, new byte[9]);
        File.WriteAllBytes(save + "backup", new byte[9]);
        ReloadPrefs();
        Assert.False(Levels.IsLevelUnlocked(1));
        SecurePlayerPrefs.Save();
        // The two files are compared byte for byte.
        Assert.Equal(File.ReadAllBytes(save), File.ReadAllBytes(save + "backup"));
    }

    [Fact]
    public void Job12_SoundAndMusic()
    {
        Launch();
        // Both lookups use the name Music: the AudioSource and the settings toggle are found by
        // that same name.
        AudioSource menuMusic = Find<AudioSource>("Music");
        ToggleSoundFromSettings toggle = Find<ToggleSoundFromSettings>("Music");
        Assert.True(menuMusic.isPlaying && menuMusic.clip.name == "Song_Menu");
        SecurePlayerPrefs.SetInt("ToggleMusicAudio", 0);
        // With ToggleMusicAudio at 0, LoadSoundSettings disables the source as well as stopping
        // it; setting 1 and loading again restarts it.
        toggle.LoadSoundSettings();
        Assert.False(menuMusic.enabled || menuMusic.isPlaying);
        SecurePlayerPrefs.SetInt("ToggleMusicAudio", 1);
        toggle.LoadSoundSettings();
        Assert.True(menuMusic.isPlaying);
        RunFrames(30);
        float volume = menuMusic.volume;
        // Starting a level load lowers the menu music within 30 frames, before the load ends.
        Levels.LoadLevel(4);
        RunFrames(30);
        Assert.True(menuMusic.volume < volume);

        EndLoading();
        Game.StartGame();
        RunFrames(60);
        // Looked up again after the load, Music now names the level's source, playing Song_Forest.
        AudioSource music = Find<AudioSource>("Music");
        Assert.True(music.isPlaying && music.clip.name == "Song_Forest");
        Find<PlaySoundFromAnimationEvent>("Bird").PlayAudioFromAnimationEvent(0);
        AudioSource bird = Find<AudioSource>("Bird");
        Assert.True(bird.isPlaying);
        Find<StopSoundFromAnimationEvent>("Bird").SetSoundStop(0);
        Assert.False(bird.isPlaying);
        Bees.ButtonDown();
        // 630 frames of flight reach the sound triggers, the rock's crash sound, the swamp music
        // and a waterfall above 0.9 volume.
        RunFrames(630);
        Assert.True(Find<AudioSource>("SoundTrigger").isPlaying && Find<AudioSource>("BuzzTrigger").isPlaying && Find<PlaySoundOnImpact>("Rock").crashSound.isPlaying);
        Assert.Equal("Song_Swamp", music.clip.name);
        AudioSource waterfall = Find<AudioSource>("Waterfall");
        Assert.True(waterfall.isPlaying && waterfall.volume > 0.9f);
        // Pausing silences the waterfall within one frame; 300 frames after resuming, the music is
        // expected back on Song_Forest.
        Game.PauseGame(true);
        RunFrames(1);
        Assert.Equal(0f, waterfall.volume);
        Game.PauseGame(false);
        RunFrames(300);
        Assert.Equal("Song_Forest", music.clip.name);
    }

    [Fact]
    public void Job13_Camera()
    {
        Launch();
        // Screen size is set before Load, so the 73.99 field of view, checked to 2 decimals, is
        // the one fitted to 1024 by 768.
        Screen.width = 1024;
        Screen.height = 768;
        Load(4);
        Camera view = Find<Camera>("MainCamera");
        Transform camera = view.transform;
        Assert.Equal(73.99f, view.fieldOfView, 2);
        Game.StartGame();
        // No button is pressed, yet the camera is expected past x 12 after 120 frames; C then
        // holds it within 0.5 units for 60 frames, and a second C lets it go again.
        RunFrames(120);
        float x = camera.position.x;
        Assert.True(x > 12f);
        PressKey(KeyCode.C);
        RunFrames(60);
        Assert.InRange(camera.position.x, x, x + 0.5f);
        PressKey(KeyCode.C);
        Bees.ButtonDown();
        RunFrames(660);
        // With the bees flying for 660 frames the camera stays 5 to 10 units ahead of the furthest
        // bee; 73.99 + 5 = 78.99 lies in the 78.5 to 79 range below.
        Assert.InRange(camera.position.x - Bees.GetFurthestBee().transform.position.x, 5f, 10f);
        Assert.Equal(3f, camera.GetComponent<CameraBeeMovement>().speedOfCameraGoal.x);
        // The zoom block's +5 counts from the fitted field of view.
        Assert.InRange(view.fieldOfView, 78.5f, 79f);
        Transform barrier = Obj("LevelBarrierTop").transform;
        // The top barrier follows the camera's x to 3 decimals and sits more than 5 units above
        // it.
        Assert.Equal(camera.position.x, barrier.position.x, 3);
        Assert.True(barrier.position.y > camera.position.y + 5f);
        // Restarting at a checkpoint at x 150 places the camera at x 160, 10 units ahead.
        Bees.SetCurrentCheckpointPos(new Vector3(150, 2, 0), Vector3.zero);
        Game.RestartLevel();
        Assert.Equal(160f, camera.position.x);
        Game.StartGame();
        // Frames run one at a time until the camera reaches x 190 or 600 frames pass; stopping at
        // x 190.2, say, makes the expected height (190.2 - 180) / 10 = 1.02.
        for (int i = 0; i < 600 && camera.position.x < 190f; i++)
            RunFrames(1);
        // Halfway between the height markers, the linear 0-to-1 curve gives half of the 2 units.
        Assert.Equal((camera.position.x - 180f) / 10f, Find<CameraHeightBlock>("CameraHeightBlock").GetHeight(camera.gameObject), 2);
        // After 300 more frames the camera is expected to settle at height 2, to 1 decimal.
        RunFrames(300);
        Assert.Equal(2f, camera.position.y, 1);
    }

    [Fact]
    public void Job14_EnemiesAndHazards()
    {
        Play(4);
        // Respawned at x 94.8 with the button up, the bee is still expected past x 95.5 after 90
        // frames.
        Respawn(94.8f, 1);
        RunFrames(90);
        Assert.True(Bees.players[0].transform.position.x > 95.5f);
        Respawn(0, 0);
        Bees.ButtonDown();
        RunFrames(420);
        Animator bird = Find<Animator>("Bird");
        Transform burr = Obj("Burr").transform;
        CrawlSpiderEnemy spider = Find<CrawlSpiderEnemy>("CrawlSpider");
        Transform dragonFly = Obj("DragonFly").transform;
        // After 420 frames of flight from the origin, each enemy along the way is expected to have
        // reacted: bird and leaf-trap animator flags, the burr moved off x 30, the spider crawling
        // and the dragonfly attacking left of x 80.
        Assert.True(bird.GetBool("Attack") && Find<Animator>("LeafTrap").GetBool("Hit"));
        Assert.NotEqual(30f, burr.position.x);
        Assert.True(spider.crawlForwardToAttack);
        Assert.True(Find<Animator>("DragonFlyBody").GetBool("Attack") && dragonFly.position.x < 80f);
        Assert.True(Logged("achievement_bee_drill"));
        Assert.Equal(new Color(1f, 0.92f, 0.016f, 1f), Find<FlowerCrabSpider>("FlowerCrabSpider").middleColor);
        // Slow-motion time 2 sets enemyDeltaTime to 0.2 on both the spider and the mantis, the
        // same factor Job03 sees for 1.
        Game.SetSlowMoTime(2);
        Assert.Equal(new[] { 0.2f, 0.2f }, new[] { spider.enemyDeltaTime, Find<EnemyMantis>("Mantis").enemyDeltaTime });
        RunFrames(150);
        GameObject stick = Obj("StickPart0");
        Assert.Equal(9, stick.layer);

        // Releasing and restarting resets the enemies: flags cleared, the burr, spider and
        // dragonfly back at x 30, 68 and 80, and StickPart0 back from layer 9 to 0.
        Bees.ButtonUp();
        Game.RestartLevel();
        Assert.False(bird.GetBool("Attack") || spider.crawlForwardToAttack);
        Assert.Equal(new[] { 30f, 68f, 80f }, new[] { burr.position.x, spider.transform.position.x, dragonFly.position.x });
        Assert.Equal(0, stick.layer);
        // Each respawn point then reaches one hazard: the spiked stick near x 75, the
        // distance-triggered spider near x 125, and water at x 140, where the splash is expected
        // at x 140 to 0 decimals.
        Respawn(75, 0);
        RunFrames(90);
        Assert.True(Logged("Player_Death / 1 / SpikedStick"));
        Respawn(125, 3);
        RunFrames(120);
        Assert.True(Find<CrawlSpiderEnemy>("CrawlSpiderByDistance").crawlForwardToAttack);
        Respawn(140, 0);
        RunFrames(120);
        Assert.True(Logged("Player_Death / 1 / Water"));
        Assert.Equal(140f, Obj("Splash").transform.position.x, 0);
    }

    [Fact]
    public void Job15_PowerUps()
    {
        Play(4);
        RunFrames(60);
        Bees.ButtonDown();
        RunFrames(10);
        Bees.ButtonUp();
        // The bounce power-up is set after a short climb and release; over the next ten frames at
        // least one upward speed above 0.1 is expected.
        Bees.SetAllBeesBounce(2);
        RunFrames(30);
        Rigidbody2D body = Bees.players[0].GetComponent<Rigidbody2D>();
        // ToList runs the lazy Select, so the ten frames advance and each speed is sampled in turn
        // before Contains looks at them.
        Assert.Contains(Enumerable.Range(0, 10).Select(_ => { RunFrames(1); return body.velocity.y; }).ToList(), vy => vy > 0.1f);

        Bees.ButtonDown();
        RunFrames(120);
        AddBees(1);
        // With two bees, the magnet is expected to show its effect object on every bee one frame
        // later.
        Bees.SetAllBeesMagnet(2);
        RunFrames(1);
        Assert.All(Bees.players, b => Assert.True(b.GetComponent<PlayerMagnetForce>().magentEffect.activeSelf));
        // Shrink and grow change localScale at once; the boost of 200 pushes x speed above 16 in
        // 20 frames, the brake brings it under 10 in 10 frames, and after 31 more frames the scale
        // is back to 1.
        Bees.SetAllBeesShrink(1, 0.5f);
        Assert.Equal(0.5f, body.transform.localScale.x);
        Bees.SetAllBeesBoost(new Vector2(200, 0), 0.5f);
        RunFrames(20);
        Assert.True(body.velocity.x > 16f);
        Bees.SetAllBeesBrake();
        RunFrames(10);
        Assert.True(body.velocity.x < 10f);
        RunFrames(31);
        Assert.Equal(1f, body.transform.localScale.x);
        Bees.SetAllBeesGrow(1, 0.5f);
        Assert.Equal(1.5f, body.transform.localScale.x);
        // The crazy power-up with the button released is expected to send the bee down faster than
        // 4 within 10 frames.
        Bees.SetAllBeesCrazy(5, 5, 1);
        Bees.ButtonUp();
        RunFrames(10);
        Assert.True(body.velocity.y < -4f);
    }

    [Fact]
    public void Job16_Pooling()
    {
        PlayerManager bees = Fly(4, 120);
        ObjectPooler pool = Find<ObjectPooler>("ObjectPooler");
        AddBees(10);
        // One starting bee plus ten added makes 11, and every bee is expected to be one of the
        // pool's 11 objects.
        Assert.Equal(11, bees.GetBeeCount());
        Assert.Equal(11, pool.pooledObjects.Count);
        Assert.All(bees.players, b => Assert.Contains(b, pool.pooledObjects));
        bees.ButtonUp();
        Game.RestartLevel();
        Assert.Equal(1, bees.GetBeeCount());
        // After a restart the pool keeps all its objects with only one active, matching the single
        // bee.
        Assert.Single(pool.pooledObjects, b => b.activeSelf);
        // Four bees dropped at x 140, where Job14 expects a water death, are expected to leave
        // four objects in the splash pool.
        Respawn(140, 3);
        RunFrames(20);
        AddBees(3);
        RunFrames(120);
        Assert.Equal(4, Find<ObjectPooler>("ObjectSplashPooler").pooledObjects.Count);
    }

    [Fact]
    public void Job17_Decor()
    {
        Launch();
        RunFrames(1);
        // On the menu one bee is expected exactly at MenuSpawnPos0.
        Assert.Contains(Bees.players, b => b.transform.position == Obj("MenuSpawnPos0").transform.position);
        Load(4);
        Game.StartGame();
        RunFrames(60);
        Assert.True(Obj("Windmill").transform.eulerAngles.z > 5f);
        Transform sun = Obj("Sun").transform;
        // The sun is moved off and one frame later is expected back at the camera's height.
        sun.position = new Vector3(0, 3, 0);
        RunFrames(1);
        Assert.Equal(Obj("MainCamera").transform.position.y, sun.position.y);
        Assert.Equal(0.5f, Find<Animator>("Daisy").GetCurrentAnimatorStateInfo(0).normalizedTime);
        Assert.Equal(0.8f, Find<Animator>("Grass").speed);
        SkinnedMeshRenderer tree = Find<SkinnedMeshRenderer>("Tree");
        Assert.Equal(("Foreground", 5), (tree.sortingLayerName, tree.sortingOrder));
        Find<SpriteFader>("Leaves").FadeOut();
        RunFrames(30);
        Assert.True(Find<SpriteRenderer>("Leaves").color.a < 0.5f);
        Find<DisableAfterAnimation>("FallingPetal").SetObjectActive();
        // After SetObjectActive the petal is no longer found by name, which Obj reports as null.
        Assert.Null(Obj("FallingPetal"));
    }

    [Fact]
    public void Job18_BeeFacts()
    {
        Launch();
        Text fact = Find<Text>("FactText");
        FactsData[] facts = FactsXMLLoader.Load(File.ReadAllBytes(FactsXMLLoader.FILE_PATH)).data;
        // The menu fact must match one loaded entry, its body lines joined with single spaces.
        Assert.Contains(fact.text, facts.Select(f => string.Join(" ", f.body)));
        Levels.LoadLevel(4);
        Assert.True(fact.enabled);
        // With AdsThresholdReached set, the same flag Job07 uses for between-level ads, the next
        // level load is expected to leave the fact hidden.
        SecurePlayerPrefs.SetInt("AdsThresholdReached", 1);
        Levels.LoadLevel(4);
        Assert.False(fact.enabled);
    }
}
