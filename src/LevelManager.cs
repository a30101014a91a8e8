/*
 * Builds the level-select menu and moves the game between scenes: the menu, the field guide, the
 * tutorial and the numbered levels. Start creates one button per level, files each under a chapter
 * grid, and then either adds a menu backdrop scene or scrolls to the current chapter; it also
 * opens an analytics session. Level numbers are the build index of the scene in slot 1 minus
 * levelStartOffset. That holds because playable levels are loaded additively on top of the core
 * scene. Loading is split in two: LoadLevel stores the target in levelToLoad and starts the
 * loading animation, and LoadLevelAfterTransition later loads the scene and clears the target.
 * Unlock state is kept in SecurePlayerPrefs under keys of the form "Level" + number + "Unlocked".
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public LanguageScriptController languageScriptController;

    public Text tempDisplay;
    private void Start()
    {
        adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
        loadingScreenObject = GameObject.Find("HoneycombANI");
        // Loops over build indices from levelStartOffset to maxLevelsInGame inclusive. With the
        // defaults 3 and 40 that makes 38 buttons, which SetButton numbers 0 to 37.
        for (int i = levelStartOffset; i < maxLevelsInGame + 1; i++)
        {
            GameObject TempObject = Instantiate(levelSelectButton);
            // A build index in the range [chapterMenu[j].chapterMaxLevels,
            // chapterMenu[j+1].chapterMaxLevels) goes into the grid and sprites of chapter j+1.
            // With bounds 3, 13 and 23, index 15 lands in chapter 2's grid.
            for (int j = 0; j < chapterMenu.Length-1; j++)
            {
                if (i >= chapterMenu[j].chapterMaxLevels && i < chapterMenu[j + 1].chapterMaxLevels )
                {
                    TempObject.transform.SetParent(chapterMenu[j + 1].menuGridOfButton.transform,false) ;

                    TempObject.GetComponent<UiLevelSelectButton>().SetDefaultColorTint(Color.white);
                    TempObject.GetComponent<Image>().sprite = chapterMenu[j + 1].imageButton;
                    SpriteState spriteState = new SpriteState();
                    spriteState.pressedSprite = chapterMenu[j + 1].imageButtonPressed;
                    spriteState.disabledSprite = chapterMenu[j+1].imageButtonLocked;
                    TempObject.GetComponent<Button>().spriteState = spriteState;


                }


            }

            // Indices at or past the last bound get the last chapter's grid but keep the prefab's
            // sprites, because the loop above only styles a button when a following bound exists.
            if (i >= chapterMenu[chapterMenu.Length - 1].chapterMaxLevels)
            {
                TempObject.transform.SetParent(chapterMenu[chapterMenu.Length-1].menuGridOfButton.transform,false);
            }

            TempObject.GetComponent<UiLevelSelectButton>().SetButton(this, i - levelStartOffset);
            levelButtons.Add(TempObject.GetComponent<UiLevelSelectButton>());
        }

        // Shows the name of the additively loaded level scene, except when the base scene is the
        // menu or the field guide.
        if (SceneManager.GetSceneAt(0).name != "MENUScene")
        {
            if (SceneManager.GetSceneAt(0).name != "FieldGuideScene")
            {
                tempLevelDisplay.text = SceneManager.GetSceneAt(1).name;
            }
            
        }

        if (SceneManager.GetSceneAt(0).name == "MENUScene")
        {
            // Random.Range with int arguments excludes the upper bound, so this adds a random
            // scene from menuLevelsStart up to the last scene in the build as the menu backdrop.
            SceneManager.LoadScene(Random.Range(menuLevelsStart, SceneManager.sceneCountInBuildSettings), LoadSceneMode.Additive);
        }

        if (isInMainMenu())
        {
            // The tutorial starts by itself only when it has not been loaded yet and a language
            // has already been chosen.
            if(SecurePlayerPrefs.GetInt("LoadTutorial")==0 && SecurePlayerPrefs.GetInt("SetLanguage")==1)
            {
                // Waits briefly, then plays the intro and loads the tutorial.
                StartCoroutine(GoToTutorialDelay());
            }
           
        }
        if (!isInMainMenu() && ! isInFieldGuide())
        {
            
            // Scrolls the chapter list so the current level's chapter is in view. The y position
            // is the chapter index times the grid cell height, so index 2 with 300-unit cells
            // gives 600.
            scrollObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(scrollObject.GetComponent<RectTransform>().anchoredPosition.x, GetCurrentChapterIndex(GetLevelNumber())*scrollObject.GetComponent<GridLayoutGroup>().cellSize.y);
        }

        RefreshAllButton();
        if (IsInTutorial())
        {
            // On the first tutorial run, the menu and level-select buttons on the pause and
            // game-over screens are hidden.
            if(SecurePlayerPrefs.GetInt("LoadTutorial") == 0)
            {
                GameObject.Find("Button_Menu_Pause").SetActive(false);
                GameObject.Find("Button_LevelSelect_Pause").SetActive(false);
                GameObject.Find("Button_Menu_Gameover").SetActive(false);
                GameObject.Find("Button_LevelSelect_Gameover").SetActive(false);
            }


        }

        // Logs the screen by place. Levels are named through GetLevelNumberName, so the tutorial
        // is reported under its localized name rather than as "Level 0".
        googleAnalytics = GameObject.FindGameObjectWithTag("GoogleAnalyticsCurrent").GetComponent<GoogleAnalyticsV4>();
        googleAnalytics.StartSession();
        if (isInMainMenu())
            googleAnalytics.LogScreen("Main Menu");
        else if (isInFieldGuide())
            googleAnalytics.LogScreen("Field Guide");
        else
            googleAnalytics.LogScreen("Level " + GetLevelNumberName());
        googleAnalytics.DispatchHits();
    }
    /// <summary>
    /// Scene slot 0 holds the base scene: the menu, the field guide, or the core scene beneath a
    /// level.
    /// </summary>
    public bool isInMainMenu()
    {
        if (SceneManager.GetSceneAt(0).name == "MENUScene")
            return true;
        return false;
    }
    public bool isInFieldGuide()
    {
        if (SceneManager.GetSceneAt(0).name == "FieldGuideScene")
            return true;
        return false;
    }
    /// <summary>
    /// A level scene at build index 5 with levelStartOffset 3 gives level 2. The tutorial, loaded
    /// at index levelStartOffset, gives 0, and the field guide gives -1.
    /// </summary>
    public int GetLevelNumber()
    {
        if (!isInFieldGuide())
            return SceneManager.GetSceneAt(1).buildIndex - levelStartOffset;
        return -1;
    }
    /// <summary>
    /// The number string is built before the tutorial check, but it is only returned for
    /// non-tutorial levels.
    /// </summary>
    public string GetLevelNumberName()
    {
        string levelNumber = (SceneManager.GetSceneAt(1).buildIndex - levelStartOffset).ToString(); ;
        if (IsInTutorial())
            return languageScriptController.GetText("tutorial");
        return levelNumber;
    }
    /// <summary>
    /// Finishing the last level plays the outro after a short delay before returning to the menu.
    /// Every other case goes straight to the menu.
    /// </summary>
    public void GoToMainMenu()
    {
        if (!isInFieldGuide() && GameObject.Find("GameManager").GetComponent<GameManager>().IsLevelComplete() && IsThisTheLastLevel())
        {
            StartCoroutine(GoToMainMenuDelay());
            return;
        }
        LoadLevel(levelNumForMenu);

    }

    public IEnumerator GoToMainMenuDelay()
    {
        // Waits in real time, so the half second still passes when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(.5f);
        PlayCutScene(false, true);
        LoadLevel(levelNumForMenu);
    }

    /// <summary>
    /// Builds a file name such as "outroEN.mp4", or "intro.mp4" when no language is wanted. English
    /// maps to EN, and every other language maps to FR.
    /// </summary>
    public void PlayCutScene(bool isIntro, bool isBilingual)
    {
        string cutsceneName = string.Empty;
        string language = string.Empty;
        if (isIntro)
            cutsceneName = "intro";
        else
            cutsceneName = "outro";
        if (isBilingual)
        {
            if (GameSettings.Instance.ActiveLanguage == LanguageType.English)
                language = "EN";
            else
                language = "FR";
        }
        print("movie time: " + cutsceneName + language + ".mp4");


        // The EventSystem object is switched off before playback, which stops UI input from
        // reaching the scene.
        GameObject.Find("EventSystem").SetActive(false);
        Handheld.PlayFullScreenMovie(cutsceneName + language + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    public void GoToFieldGuide()
    {
        LoadLevel(levelNumForFieldGuide);
    }

    public void GoToTutorial()
    {
        StartCoroutine(GoToTutorialDelay());
    }
    IEnumerator GoToTutorialDelay()
    {
        yield return new WaitForSecondsRealtime(.3f);
        PlayCutScene(true, false);
        // Loads build index levelStartOffset, which GetLevelNumber maps to level 0, the tutorial.
        LoadLevel(levelStartOffset);

    }

    public bool IsInTutorial()
    {
        if (GetLevelNumber() == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restores normal time (fixedDeltaTime = 1 × 0.02 = 0.02 s) so that a pause or slow motion
    /// does not carry into the next scene.
    /// </summary>
    public void LoadLevelAfterTransition()
    {
        Resources.UnloadUnusedAssets();

        Time.timeScale = 1;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        if (GameObject.Find("ChooseLanguageScreen") != null)
        {
            GameObject.Find("ChooseLanguageScreen").SetActive(false);
        }

        // Asks the same ad question for the same target as LoadLevel did; LoadLevel hid the
        // loading fact when the answer was yes.
        if (adsManager.ShouldPlayAdBetweenLevels(levelToLoad))
        {
            ShowAd();
        }

        // A level is loaded as the core scene first, with the level added on top. This gives the
        // slot 0 / slot 1 layout that the level lookups rely on. The menu and the field guide
        // replace everything.
        if (levelToLoad != levelNumForMenu && levelToLoad != levelNumForFieldGuide)
        {
            SceneManager.LoadScene(levelNumForCore);
            SceneManager.LoadScene(levelToLoad, LoadSceneMode.Additive);
        }
        else
            SceneManager.LoadScene(levelToLoad);
        levelToLoad = 0;

    }

    /// <summary>
    /// Only starts the transition: it plays the loading animation, records the target and fades the
    /// music. The scene itself is loaded by LoadLevelAfterTransition.
    /// </summary>
    public void LoadLevel(int LevelToLoad)
    {
        loadingScreenObject.GetComponent<Animator>().Play("Loading_Intro");
        levelToLoad = LevelToLoad;

        if(adsManager.ShouldPlayAdBetweenLevels(levelToLoad))
        {
            loadingScreenObject.GetComponent<UIRandomBeeFacts>().DontDisplayFact();
        }

        SetFadeOnAudioWhenLoading[] FadeObjects = FindObjectsOfType(typeof(SetFadeOnAudioWhenLoading)) as SetFadeOnAudioWhenLoading[];

        for (int i = 0; i < FadeObjects.Length; i++)
        {
            FadeObjects[i].FadeAllMusic(false);
        }

        PlayMusicPerLevel MusicManagerToFade = FindObjectOfType(typeof(PlayMusicPerLevel)) as PlayMusicPerLevel;
        if (MusicManagerToFade)
        {
            MusicManagerToFade.SetMusicFadeOut();

        }


    }

    public void ReloadCurrentLevel()
    {
        // Reloading and advancing both go by the level scene's build index. Advancing adds one, so
        // index 7 becomes 8.
        LoadLevel(SceneManager.GetSceneAt(1).buildIndex);
    }

    public void LoadNextLevel()
    {
        LoadLevel(SceneManager.GetSceneAt(1).buildIndex + 1);
    }

    public bool IsThisTheLastLevel()
    {
        // With the defaults 40 and 3, the last level is level 37, at build index 40.
        if (maxLevelsInGame - levelStartOffset == GetLevelNumber())
            return true;
        return false;
    }

    /// <summary>
    /// Takes a level number and compares its build index with the chapter bounds. Returns -1 for
    /// levels at or past the last bound.
    /// </summary>
    public int GetCurrentChapterIndex(int levelToCheck)
    {
        // Level 0 is the tutorial and is placed in chapter 0 directly.
        if (levelToCheck+1 == 1)
        {
            return 0;
        }
        for (int i = 0; i < chapterMenu.Length-1; i++)
        {
            
            // Returns i, the lower of the two bounds, for build index levelToCheck +
            // levelStartOffset. With bounds 3, 13 and 23 and offset 3, level 12 (index 15) gives
            // 1.
            if (levelToCheck+levelStartOffset >= chapterMenu[i].chapterMaxLevels && levelToCheck+levelStartOffset < chapterMenu[i + 1].chapterMaxLevels)
            {
                return i;
            }
        }
        return -1;
    }
    #region newLevelScrollingMenu

    //Chapter Menues
    [System.Serializable]
    public class ChapterMenu
    {
        /// <summary>
        /// A build-index bound compared in Start and GetCurrentChapterIndex. RefreshAllButton
        /// subtracts levelStartOffset from it to find the level whose unlock key opens the chapter.
        /// </summary>
        public int chapterMaxLevels;
        public GameObject menuGridOfButton;
        public string chapterName;
        public Color buttonColor;

        public Sprite imageButton;
        public Sprite imageButtonPressed;
        public Sprite imageButtonLocked;
        public string cutsceneName;
        public GameObject chapterButton;
    }

    /// <summary>
    /// The level number from which ShouldUnlockAds records that ads may show.
    /// </summary>
    public int showAdsThreshold = 5;
    public int firstLevel;
    public GameObject levelSelectButton;
    public GameObject buttonGrid;

    public GameObject chapterSelectObject;
    public GameObject scrollObject;
    public GameObject playTutorialAgain;
    public Text tempLevelDisplay;

    public int levelNumForMenu;
    public int levelNumForCore;
    public int levelNumForFieldGuide;
    /// <summary>
    /// GetLevelNumber subtracts this from build indices, so the scene at this index is level 0.
    /// </summary>
    public int levelStartOffset = 3;
    public int maxLevelsInGame = 40;
    public int menuLevelsStart;

    public ChapterMenu[] chapterMenu;

    /// <summary>
    /// The target build index, set by LoadLevel and then used and reset to 0 by
    /// LoadLevelAfterTransition.
    /// </summary>
    private int levelToLoad;

    /// <summary>
    /// Filled in Start with one entry per created button, and walked by RefreshAllButton.
    /// </summary>
    public List<UiLevelSelectButton> levelButtons = new List<UiLevelSelectButton>();

    //Level Select Menues
    public GameObject[] levelSelectMenus;
    public GameObject levelSelectBackButton;

    public GoogleAnalyticsV4 googleAnalytics;
    public AdsManager adsManager;
    public GameObject loadingScreenObject;

    private void ShowAd()
    {
        adsManager.ShowBetweenLevelsAd();
    }


    public void ShouldUnlockAds()
    {
        // Sets the flag once the level number reaches showAdsThreshold. Nothing here clears it.
        if (GetLevelNumber() >= showAdsThreshold)
        {
            SecurePlayerPrefs.SetInt("AdsThresholdReached", 1);
        }
    }


    public bool IsLevelUnlocked(int LevelNum)
    {
        // Only a stored value of exactly 1 counts as unlocked.
        if (SecurePlayerPrefs.GetInt("Level" + LevelNum.ToString() + "Unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public int GetCurrentLevelUnlocked()
    {
        // Scans keys Level1 to Level49 for the first locked one and returns the number before it.
        // If levels 1 to 4 are unlocked and 5 is locked, the result is 4. Returns 0 when Level1 is
        // locked or when none of the 49 is locked.
        for (int i = 1; i < 50; i++)
        {
            if (SecurePlayerPrefs.GetInt("Level" + i.ToString() + "Unlocked") == 0)
            {
                return i - 1;

            }
        }
        return 0;
    }

    public void UnlockNextLevel()
    {
        // Unlocks the level after the current one, so playing level 5 writes "Level6Unlocked".
        SecurePlayerPrefs.SetInt("Level" + (GetLevelNumber() + 1).ToString() + "Unlocked", 1);
    }

    public void RefreshAllButton()
    {
        for (int i = 0; i < levelButtons.Count; i++)
        {
            levelButtons[i].GetComponent<UiLevelSelectButton>().RefreshButtonLock();
        }
        for (int i = 0; i < chapterMenu.Length; i++)
        {
            // A chapter button stays locked until the level at its bound is unlocked. A bound of
            // 13 with offset 3 checks "Level10Unlocked".
            if (chapterMenu[i].chapterButton != null)
                chapterMenu[i].chapterButton.GetComponent<UIDisableChapterButton>().SetChapterLock(!IsLevelUnlocked(chapterMenu[i].chapterMaxLevels - levelStartOffset));
        }
    }
    public void UIBringMenuOnScreen(bool ShowOnScreen)
    {
        GetComponent<Canvas>().enabled = ShowOnScreen;

        chapterSelectObject.SetActive(ShowOnScreen);
        GetComponent<AudioSource>().Play();
    }


    /// <summary>
    /// Slides in the chosen chapter's level grid and hides the chapter scroll list and the tutorial
    /// button. UIRemoveAllLevelSelectMenus reverses each of these steps.
    /// </summary>
    public void UIBringDownLevelSelectFromChapter(int chapterToBringDown)
    {
        levelSelectMenus[chapterToBringDown].GetComponent<Animator>().SetBool("GoOnScreen", true);
        levelSelectBackButton.SetActive(true);
        playTutorialAgain.SetActive(false);
        scrollObject.SetActive(false);
        GetComponent<AudioSource>().Play();
    }

    public void UIRemoveAllLevelSelectMenus()
    {

        for (int i = 0; i < levelSelectMenus.Length; i++)
        {
            levelSelectMenus[i].GetComponent<Animator>().SetBool("GoOnScreen", false);
        }
        levelSelectBackButton.SetActive(false);
        playTutorialAgain.SetActive(true);
        scrollObject.SetActive(true);
        GetComponent<AudioSource>().Play();

    }

    public void SetUnlockAllLevelsCheat(bool AreLevelsUnlocked)
    {
        // Writes levels 1 through maxLevelsInGame − levelStartOffset (37 with the defaults), saves
        // at once, and then redraws the button locks.
        for (int i = 1; i <= maxLevelsInGame - levelStartOffset; i++)
            SecurePlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", AreLevelsUnlocked ? 1 : 0);
        SecurePlayerPrefs.Save();
        RefreshAllButton();
    }

    private void OnApplicationQuit()
    {
        // Sends any queued analytics hits before the application closes.
        googleAnalytics.DispatchHits();
    }
    #endregion
}
