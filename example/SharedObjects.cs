// The objects that the menu, the core scene and the field guide each hold: managers, level select menu, loading screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SharedObjects
{
    // The PlayerManager of the scene last built with a GameManager.
    internal static PlayerManager playerManager;

    /// <summary>
    /// Builds the managers. With a GameManager (menu and core scene; first, so that its Start writes the
    /// first-run settings before the sound toggles read them) come the social, achievement, player and
    /// pool objects that play needs.
    /// </summary>
    internal static GameManager Build(bool withGameManager, bool inMenu = false)
    {
        GameManager gameManager = null;
        if (withGameManager)
        {
            gameManager = GameScenes.New("GameManager").AddComponent<GameManager>();
            gameManager.inMenu = inMenu;
        }
        GameScenes.New("EventSystem");
        GameScenes.New("GoogleAnalytics", tag: "GoogleAnalyticsCurrent").AddComponent<GoogleAnalyticsV4>();
        GameScenes.New("LanguageManager").AddComponent<LanguageManager>().languageDictionaryFile = GameScenes.ReadText(LanguageXMLLoader.FILE_PATH);
        GameScenes.New("AdsManager").AddComponent<AdsManager>();
        GameScenes.New("FieldGuideManager").AddComponent<FieldGuideManager>();

        if (withGameManager)
        {
            GameObject social = GameScenes.New("SocialManager");
            // SocialManager first, so "call SocialManager ..." reaches the front, not the bridge.
            SocialManager socialManager = social.AddComponent<SocialManager>();
            socialManager.socialManagerAndroid = social.AddComponent<SocialManagerAndroid>();
            socialManager.disableSocial = GameScenes.DisableSocial;
            GameScenes.New("AchievementManager").AddComponent<AchievementManager>();

            playerManager = GameScenes.New("PlayerManager").AddComponent<PlayerManager>();
            playerManager.players = new List<GameObject>();

            ObjectPooler pooler = GameScenes.New("ObjectPooler").AddComponent<ObjectPooler>();
            pooler.pooledObject = GameScenes.beePrefab;
            pooler.isPlayerPooler = true;
            pooler.pooledAmount = 10;
        }

        LevelSelect();
        LoadingScreen();
        return gameManager;
    }

    /// <summary>
    /// CanvasLevelSelect and its chapters. chapterMaxLevels are build indices: the buttons of build
    /// indices [3, 5) go under Forest, [5, 7) under Swamp; chapter 0 is only the lower bound.
    /// levelSelectMenus[0] is Forest's menu, [1] Swamp's.
    /// </summary>
    private static void LevelSelect()
    {
        GameObject canvas = GameScenes.New("CanvasLevelSelect");
        canvas.AddComponent<Canvas>().enabled = false;
        AudioSource click = GameScenes.Sound(canvas);
        ToggleSoundFromSettings toggle = canvas.AddComponent<ToggleSoundFromSettings>();
        toggle.audioSource = click;

        LanguageScriptController script = canvas.AddComponent<LanguageScriptController>();
        script.translationKeys = new[] { "tutorial", "nectarCollected" };

        LevelManager levelManager = canvas.AddComponent<LevelManager>();
        levelManager.languageScriptController = script;
        levelManager.levelSelectButton = GameScenes.levelButtonPrefab;
        levelManager.levelNumForMenu = GameScenes.MenuIndex;
        levelManager.levelNumForCore = GameScenes.CoreIndex;
        levelManager.levelNumForFieldGuide = GameScenes.FieldGuideIndex;
        levelManager.levelStartOffset = GameScenes.LevelStartOffset;
        levelManager.maxLevelsInGame = GameScenes.MaxLevelsInGame;
        levelManager.menuLevelsStart = GameScenes.MenuLevelsStart;
        // Reached by finishing level 2.
        levelManager.showAdsThreshold = 2;
        levelManager.tempLevelDisplay = GameScenes.Label("LevelNameDisplay", canvas);

        levelManager.chapterSelectObject = GameScenes.New("ChapterSelect", canvas);
        levelManager.scrollObject = GameScenes.New("ChapterScroll", levelManager.chapterSelectObject);
        levelManager.scrollObject.AddComponent<RectTransform>();
        levelManager.scrollObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(600f, 400f);

        Color forest = new Color(0.6f, 1f, 0.6f, 1f), swamp = new Color(0.6f, 0.8f, 0.7f, 1f);
        levelManager.chapterMenu = new[]
        {
            new LevelManager.ChapterMenu { chapterMaxLevels = GameScenes.LevelStartOffset, chapterName = "Start" },
            Chapter(levelManager, "Forest", 5, forest),
            Chapter(levelManager, "Swamp", 7, swamp),
        };
        // chapterMenu[k].chapterButton unlocks with the level at chapterMaxLevels[k], the first of the next chapter:
        // Swamp's button goes on [1]; Forest's, whose first level is the tutorial, is never locked.
        ChapterButton(levelManager, "Forest", forest);
        levelManager.chapterMenu[1].chapterButton = ChapterButton(levelManager, "Swamp", swamp);
        levelManager.levelSelectMenus = new[] { levelManager.chapterMenu[1].menuGridOfButton.transform.parent.gameObject, levelManager.chapterMenu[2].menuGridOfButton.transform.parent.gameObject };

        levelManager.playTutorialAgain = GameScenes.UiButton("Button_PlayTutorialAgain", canvas, "tutorial");
        levelManager.levelSelectBackButton = GameScenes.UiButton("Button_LevelSelectBack", canvas, "levelSelect");
        levelManager.levelSelectBackButton.SetActive(false);
    }

    private static GameObject ChapterButton(LevelManager levelManager, string name, Color color)
    {
        GameObject chapterButton = GameScenes.UiButton("ChapterButton_" + name, levelManager.scrollObject, null, name);
        chapterButton.GetComponent<Image>().color = color;
        chapterButton.AddComponent<UIDisableChapterButton>();
        return chapterButton;
    }

    private static LevelManager.ChapterMenu Chapter(LevelManager levelManager, string name, int maxLevels, Color color)
    {
        GameObject menu = GameScenes.New("LevelSelect_" + name, levelManager.gameObject);
        menu.AddComponent<Animator>();

        return new LevelManager.ChapterMenu
        {
            chapterMaxLevels = maxLevels,
            menuGridOfButton = GameScenes.New("Grid_" + name, menu),
            chapterName = name,
            buttonColor = color,
            imageButton = GameScenes.Blank("Button_" + name),
            imageButtonPressed = GameScenes.Blank("Button_" + name + "_Pressed"),
            imageButtonLocked = GameScenes.Blank("Button_" + name + "_Locked"),
            cutsceneName = name,
        };
    }

    // The loading screen: its animation's end event calls SetLoadLevel; a tap calls RemoveLoadScreen.
    private static void LoadingScreen()
    {
        GameObject honeycomb = GameScenes.New("HoneycombANI");
        honeycomb.AddComponent<Animator>();
        Button button = honeycomb.AddComponent<Button>();

        UIRandomBeeFacts facts = honeycomb.AddComponent<UIRandomBeeFacts>();
        facts.factsFile = GameScenes.ReadText(FactsXMLLoader.FILE_PATH);
        facts.factText = GameScenes.Label("FactText", honeycomb);
        honeycomb.AddComponent<LoadLevelAfterAnimation>().loadScreenButton = button;
        GameScenes.Label("LoadingText", honeycomb, "loading");
    }

    // A camera as the levels see it: at x 10 (CameraBeeMovement.cameraOffsetFollow), 15 units in front of them.
    internal static GameObject MainCamera()
    {
        GameObject camera = GameScenes.New("MainCamera", tag: "MainCamera");
        camera.transform.position = new Vector3(10f, 0f, -15f);
        camera.AddComponent<Camera>().fieldOfView = 60f;
        return camera;
    }

    // The menu and field guide music: toggled by the settings, faded in on load and out when loading.
    internal static void MenuMusic()
    {
        GameObject music = GameScenes.New("Music");
        AudioSource source = GameScenes.Sound(music, "Song_Menu", true);
        source.loop = true;
        ToggleSoundFromSettings toggle = music.AddComponent<ToggleSoundFromSettings>();
        toggle.isMusic = true;
        toggle.audioSource = source;
        music.AddComponent<SetFadeOnAudioWhenLoading>().audioSource = source;
    }
}
