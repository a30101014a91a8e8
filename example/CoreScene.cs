// Build scene 1, the core scene under every level: managers, camera, music, splash pool and the play screens.
using UnityEngine;
using UnityEngine.UI;

public static class CoreScene
{
    internal static void Build()
    {
        GameManager gameManager = SharedObjects.Build(true);

        PlayMusicPerLevel music = Music();
        BuildCamera(music);

        ObjectPooler splashPooler = GameScenes.New("ObjectSplashPooler").AddComponent<ObjectPooler>();
        splashPooler.pooledObject = GameScenes.splashPrefab;
        splashPooler.pooledAmount = 3;

        // The hold area: pointer down calls PlayerManager.ButtonDown, pointer up ButtonUp.
        GameObject hud = GameScenes.UiCanvas("CanvasHUD", true).gameObject;
        GameScenes.Label("NectarCounter", hud, null, "0");
        GameScenes.UiButton("PauseButton", hud, "pause");
        Lives("LivesCounter", hud);
        GameObject vignette = GameScenes.New("Vignette", hud);
        vignette.AddComponent<Image>().enabled = false;
        vignette.AddComponent<UISlowMotionEffect>();

        // A tap calls GameManager.StartGame.
        Canvas start = GameScenes.UiCanvas("CanvasGameStart", true);
        UILevelStartDisplay startDisplay = start.gameObject.AddComponent<UILevelStartDisplay>();
        startDisplay.levelTitle = GameScenes.Label("LevelTitle", start.gameObject).gameObject;
        startDisplay.tapScreenText = GameScenes.Label("TapToPlay", start.gameObject, "tapToPlay").gameObject;
        startDisplay.tapScreenText.SetActive(false);
        gameManager.canvasGameStart = start;

        // Resume calls GameManager.PauseGame false, Restart GameManager.RestartLevel, the menu buttons
        // CanvasLevelSelect.GoToMainMenu, the level select buttons CanvasLevelSelect.UIBringMenuOnScreen true.
        GameObject pause = GameScenes.UiCanvas("CanvasPause", false).gameObject;
        GameScenes.Label("Title", pause, "pause");
        GameScenes.UiButton("Button_Resume", pause, "resume");
        GameScenes.UiButton("Button_Restart_Pause", pause, "restart");
        GameScenes.UiButton("Button_Menu_Pause", pause, "mainMenu");
        GameScenes.UiButton("Button_LevelSelect_Pause", pause, "levelSelect");

        // Watch Ad calls AdsManager.ShowRewardAdForExtraAttempts.
        GameObject gameOver = GameScenes.UiCanvas("CanvasGameOver", false).gameObject;
        gameOver.AddComponent<UIGameOverScreen>();
        GameScenes.Label("Title", gameOver, "gameOver");
        Lives("LivesCounterGameOver", gameOver);
        gameManager.UIWatchAd = GameScenes.UiButton("Button_WatchAd", gameOver, "watchAdForLives");
        GameScenes.UiButton("Button_Restart_Gameover", gameOver, "restart");
        GameScenes.UiButton("Button_Menu_Gameover", gameOver, "mainMenu");
        GameScenes.UiButton("Button_LevelSelect_Gameover", gameOver, "levelSelect");

        // Next Level calls CanvasLevelSelect.LoadNextLevel, Main Menu CanvasLevelSelect.GoToMainMenu.
        GameObject result = GameScenes.UiCanvas("CanvasResultScreen", false).gameObject;
        GameScenes.Label("Title", result, "levelComplete");
        GameScenes.Label("NectarLabel", result, "nectar");
        result.AddComponent<UIResultScreen>().nectarCollectedText = GameScenes.Label("NectarCollected", result, null, "0");
        GameScenes.UiButton("Button_NextLevel", result, "nextLevel");
        GameScenes.UiButton("Button_Menu_Result", result, "mainMenu");

        // Shown while a lost life fades out; its animation's end calls GameManager.RestartLevel.
        gameManager.gameOverFadeOut = GameScenes.New("GameOverFadeOut", hud);
        gameManager.gameOverFadeOut.AddComponent<Image>();
        gameManager.gameOverFadeOut.SetActive(false);
    }

    // Songs by level number; the music blocks of level 1 switch to Song_Swamp and back.
    private static PlayMusicPerLevel Music()
    {
        GameObject musicObject = GameScenes.New("Music");
        PlayMusicPerLevel music = musicObject.AddComponent<PlayMusicPerLevel>();
        music.audioSource = GameScenes.Sound(musicObject);
        music.audioSource.loop = true;
        music.songsForLevel = new[]
        {
            new PlayMusicPerLevel.SongForLevel { minLevel = 0, maxLevel = 0, audioClipName = "Song_Menu" },
            new PlayMusicPerLevel.SongForLevel { minLevel = 1, maxLevel = 1, audioClipName = "Song_Forest" },
            new PlayMusicPerLevel.SongForLevel { minLevel = 2, maxLevel = 3, audioClipName = "Song_Swamp" },
        };
        ToggleSoundFromSettings toggle = musicObject.AddComponent<ToggleSoundFromSettings>();
        toggle.isMusic = true;
        toggle.audioSource = music.audioSource;

        GameObject ambience = GameScenes.New("Ambience");
        AudioSource ambienceSound = GameScenes.Sound(ambience, "Song_Forest", true);
        ambience.AddComponent<SetFadeOnAudioWhenLoading>().audioSource = ambienceSound;
        return music;
    }

    /// <summary>
    /// The camera: its 3D box enters the levels' camera blocks. The top barrier is solid, so a held
    /// bee flies along under it; the bottom one is a trigger, so a sinking bee falls off the screen.
    /// </summary>
    private static void BuildCamera(PlayMusicPerLevel music)
    {
        GameObject cameraObject = SharedObjects.MainCamera();
        Camera camera = cameraObject.GetComponent<Camera>();
        BoxCollider box = cameraObject.AddComponent<BoxCollider>();
        box.isTrigger = true;

        GameObject top = GameScenes.New("LevelBarrierTop");
        GameScenes.Box(top, 200f, 1f, false);
        GameObject bottom = GameScenes.New("LevelBarrierBottom");
        GameScenes.Box(bottom, 200f, 1f, true);

        // First, so CameraBeeMovement's Start reads the fitted field of view as its startFOV.
        CameraFOVAutoAdjust fov = cameraObject.AddComponent<CameraFOVAutoAdjust>();
        fov.cameraToChangeFOV = camera;
        fov.levelBarrierTop = top;
        fov.levelBarrierBottem = bottom;
        cameraObject.AddComponent<CameraBeeMovement>().playMusicPreLevel = music;
    }

    // Three life icons, each with an Animator for its "RemoveLife" trigger, and the unlimited graphic.
    private static void Lives(string name, GameObject parent)
    {
        GameObject counter = GameScenes.New(name, parent);
        UIPlayerAttemptsCounter lives = counter.AddComponent<UIPlayerAttemptsCounter>();
        lives.lifeIcons = new GameObject[3];
        for (int i = 0; i < lives.lifeIcons.Length; i++)
        {
            lives.lifeIcons[i] = GameScenes.New("LifeIcon" + i, counter);
            lives.lifeIcons[i].AddComponent<Image>();
            lives.lifeIcons[i].AddComponent<Animator>();
        }
        lives.unlimitedGraphic = GameScenes.New("UnlimitedLives", counter);
        lives.unlimitedGraphic.AddComponent<Image>();
        lives.unlimitedGraphic.SetActive(false);
    }
}
