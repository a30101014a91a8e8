using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives time scale, pause, slow motion, lives, nectar checkpoints and level end for both gameplay
/// and menu scenes.
/// </summary>
public class GameManager : MonoBehaviour 
{
    public float targetTimeScale = 0f;
    public int nectarCollected = 0;
    public int nectarCollectedInternal = 0;

    private PlayerManager playerManager;
    private UIResultScreen uiResultScreen;
    private UIGameOverScreen uiGameOverScreen;

    private Text disaplyNectarCollected;
    private GameObject UIPauseButton;
    public GameObject UIWatchAd;

    private bool gamePaused = false;
    public bool  inMenu = false;
    private bool gameOver = false;

    private float timeToSlowMo = 0.0f;
    private float targetTimeScaleSlowMo = 0.0f;

    /// <summary>
    /// Three lives per scene load; a finished reward video resets this to 3.
    /// </summary>
    private int playerAttemptLeft = 3;

    private bool playerHasGotGameOverInLevel = false;

    private UIPlayerAttemptsCounter[] uiPlayerAttemptsCounter;

    private bool levelIsComplete = false;
    private bool gameHasStarted = false;
    private bool isPaused = false;
    public bool slowMoActive = false;

    private GoogleAnalyticsV4 googleAnalytics;
    private LevelManager levelManager = null;

    public GameObject gameOverFadeOut = null;

    public Canvas canvasGameStart = null;

    public float randomChanceOfAdFromGameOver = 0.7f;

    // Use this for initialization
    void Start() 
    {
        //reset game if not in menu
        if (!inMenu) 
        {
            // Gameplay starts frozen until StartGame raises targetTimeScale on the player's tap.
            Time.timeScale = 0;
            disaplyNectarCollected = GameObject.Find("NectarCounter").GetComponent<Text>();
            UIPauseButton = GameObject.Find ("PauseButton");
            playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
            uiResultScreen = GameObject.Find("CanvasResultScreen").GetComponent<UIResultScreen>();
            uiGameOverScreen = GameObject.Find("CanvasGameOver").GetComponent<UIGameOverScreen>();
            uiPlayerAttemptsCounter = FindObjectsOfType<UIPlayerAttemptsCounter>();

            UpdateLivesCounters();
            
            Application.targetFrameRate = 60;
        }
        //else it is in menu, reset time scale
        else 
        {
            playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
            targetTimeScale = 1.0f;
            Application.targetFrameRate = 60;
            
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        googleAnalytics = GameObject.FindGameObjectWithTag("GoogleAnalyticsCurrent").GetComponent<GoogleAnalyticsV4>();
        levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();

        // A stored 0 means first launch; defaults are written once and saved at once.
        if (SecurePlayerPrefs.GetInt("FirstTimeRunningApp") == 0)
        {
            InitApp();
            SecurePlayerPrefs.SetInt("FirstTimeRunningApp", 1);
            SecurePlayerPrefs.Save();
        }
    }
    
    // Update is called once per frame
    void Update() 
    {
        //sets time induring game play for the pause and slow mo
        Time.timeScale = Mathf.Lerp(Time.timeScale, Mathf.Clamp(targetTimeScale - targetTimeScaleSlowMo, 0f, 100f), 0.025f);
        // Keeps physics steps matched to the time scale; at scale 1 the step is 0.02 s.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;

        //just pause game if you want
        if (Input.GetKeyDown(KeyCode.Q))
            PauseGame(!gamePaused);

        //check time to slow mo
        if (timeToSlowMo > 0f)
        {
            if (!gamePaused && !isPaused) 
            {
                // Unscaled time is used so slow motion runs out in real seconds, and the countdown
                // holds while paused.
                timeToSlowMo -= Time.unscaledDeltaTime;
            }
        }
        else
        {
            targetTimeScaleSlowMo = 0.0f;

            // Runs once when slow motion ends: enemies go back to full delta time and the vignette
            // turns off.
            if (slowMoActive)
            {
                SetDeltaTimeOfEnemies(1.0f);
                GameObject.Find("Vignette").GetComponent<UISlowMotionEffect>().SetEffect(false);
                slowMoActive = false;
            }
        }
    }

    //resets all enemy game objects
    public void ResetAllGameObjectsForRespawn()
    {
        // Sends the message to every object in the scene; each broadcast also reaches children, so
        // nested receivers can get it more than once.
        GameObject[] gameObjects = (GameObject[]) FindObjectsOfType(typeof(GameObject));
        
        foreach (GameObject go in gameObjects)
        {
            if (go != null)
                go.gameObject.BroadcastMessage("EnemyReset", SendMessageOptions.DontRequireReceiver);
        }
    }

    //sets delta time for enemies
    public void SetDeltaTimeOfEnemies(float EnemyTime)
    {
        //get all game objects in level
        GameObject[] gameObjects = (GameObject[]) FindObjectsOfType(typeof(GameObject));
        
        foreach (GameObject go in gameObjects)
        {
            if (go != null)
                go.gameObject.BroadcastMessage("EnemySetDeltaTime", EnemyTime, SendMessageOptions.DontRequireReceiver);
        }
    }

    //call this when player is done with game or when player gets game over
    public void SetGameOver(bool isGameOver)
    {
        //set game over based on whether player died or level complete
        gameOver = isGameOver;

        targetTimeScale = 0.0f;

        //if game over - display game over screen
        if (isGameOver)
        {
            // With lives disabled no life is spent and game over never latches; otherwise the last
            // failure sets the level game over flag instead of spending a life, as does the game over
            // screen below.
            if (DoesPlayerHaveAttemptLeft() || SecurePlayerPrefs.GetInt("LivesDisabled") == 1)
            {
                if (SecurePlayerPrefs.GetInt("LivesDisabled") == 0)
                    DecreasePlayerAttemptLeft();
            }
            else
                playerHasGotGameOverInLevel = true;

            googleAnalytics.LogEvent("Game_Over", levelManager.GetLevelNumberName(), Camera.main.transform.position.ToString(), playerManager.playerDeathCount);
            googleAnalytics.DispatchHits();
        }

        //hide the game over screen if game is not over
        if (!isGameOver)
        {
            UpdateLivesCounters();
            gameOverFadeOut.SetActive(false);
            uiGameOverScreen.SetUIGameOver(false);
        }
        else
        {
            //display fade out of new life
            if (DoesPlayerHaveAttemptLeft() || SecurePlayerPrefs.GetInt("LivesDisabled") == 1)
            {
                gameOverFadeOut.SetActive(true);
                UpdateLivesCountersRemoveWithAnimation();
            }
            else
            {
                playerHasGotGameOverInLevel = true;
                uiGameOverScreen.SetUIGameOver(true);
                UpdateLivesCountersRemoveWithAnimation();
            }
        }
    }

    public bool HasPlayerGameOverInLevel()
    {
        return playerHasGotGameOverInLevel;
    }

    //level is finished
    public void SetLevelFinished()
    {
		//check whether level completed has been called once already
		if (levelIsComplete)
			return;
		
		//make player uphitable in case he gets hit while result screen is opening
        playerManager.playerCantDieCheat = true;

        //collect nectar
        CollectNectarCheckPoint();

        //enable result screen
        uiResultScreen.EndOfLevel();

        //set level to complete
        targetTimeScale = 0;

        levelIsComplete = true;

        //when entering the menu again, check if tutorial needs to be loaded
        SecurePlayerPrefs.SetInt("LoadTutorial", 1);
        SecurePlayerPrefs.Save();

        googleAnalytics.DispatchHits();
    }

    //take a parameter and collect that many nectar
    public void CollectNectar(int AmountToAdd)
    {
        //collet amount to add
        nectarCollectedInternal += AmountToAdd;

        //display the amount on screen
        disaplyNectarCollected.text = nectarCollectedInternal.ToString();
    }

    //reset collect nectar to the checkpoint
    public void CollectNectarCheckPoint()
    {
        //make a save state of how many nectar collected
        nectarCollected = nectarCollectedInternal;
    }

    //enemy reset
    public void EnemyReset()
    {
        //reset collected nectar to the save state
        nectarCollectedInternal = nectarCollected;
        // Nectar collected since the last checkpoint is lost when enemies reset.
        disaplyNectarCollected.text = nectarCollected.ToString();

        //reset the slow motion time scale
        targetTimeScaleSlowMo = 0.0f;
    }

    //restart level
    public void RestartLevel()
    {
        //remove all players from the level
        playerManager.RemoveAllPlayers();
        
        //set game over to false
        SetGameOver(false);
        
        //reset all the game objects
        ResetAllGameObjectsForRespawn();
        
        //spawn the player
        playerManager.SpawnPlayerFromGameOver();

        //unpause game controller
        PauseGame(false);
        
        //pause game till the player clicks to play
        targetTimeScale = 0;

        Time.timeScale = 0;
        
        //after getting game over - activate the game start screen by default
        canvasGameStart.enabled = true;

        //make the tap screen to play text appear
        canvasGameStart.GetComponent<UILevelStartDisplay>().SetTapScreenType(false);

        googleAnalytics.DispatchHits();
    }
    
    //game start
    public void StartGame()
    {
        targetTimeScale = 1.0f;
        gameHasStarted = true;
    }

    //check if player has started
    public bool HasGameStarted()
    {
        return gameHasStarted;
    }
    
    //get whether the game is over
    public bool IsGameOver()
    {
        return gameOver;
    }
    
    public bool IsLevelComplete()
    {
        return levelIsComplete;
    }
    
    public void PauseGame(bool GamePaused)
    {
        gamePaused = GamePaused;
        
        GameObject[] gameObjects = (GameObject[]) FindObjectsOfType(typeof(GameObject));
        
        foreach (GameObject go in gameObjects)
        {
            if (go != null)
                go.gameObject.BroadcastMessage("SetPaused", gamePaused, SendMessageOptions.DontRequireReceiver);
        }

        // Pausing sets the scale to 0 at once instead of easing, and a fixed step of 0 halts
        // physics.
        if (gamePaused)
        {
            targetTimeScale = 0.0f;
            Time.timeScale = 0;
            Time.fixedDeltaTime = 0;
        }
        else
        {
            targetTimeScale = 1.0f;
            // On resume any slow motion offset still in effect is applied straight away.
            Time.timeScale = Mathf.Clamp(targetTimeScale - targetTimeScaleSlowMo, 0f, 100f);
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
        }
            
        googleAnalytics.DispatchHits();
    }
    
    //for level select screen, when level is selected and clicked, turn off all broekn sticks still intact
    public void TurnOffAllBreakableSticks()
    {
        BreakableStickReset[] searchResult = FindObjectsOfType(typeof (BreakableStickReset)) as BreakableStickReset[];
        for (int i = 0; i < searchResult.Length; i ++)
            searchResult [i].ShutDownStick ();
    }
    
    //sets how long of slow mo time is needed
    public void SetSlowMoTime(float TimeToSlowMo)
    {
        timeToSlowMo = TimeToSlowMo;
        // Enemies run at 0.2 delta while the slow motion countdown lasts; Update restores 1.0 when
        // it ends.
        SetDeltaTimeOfEnemies(0.2f);
        slowMoActive = true;
        GameObject.Find("Vignette").GetComponent<UISlowMotionEffect>().SetEffect(true);
    }
    
    public bool IsInSlowMotion()
    {
        if (timeToSlowMo > 0f)
            return true;
        else
            return false;
    }
    
    public int GetPlayerAttemptLeft()
    {
        return playerAttemptLeft;
    }
    
    public void DecreasePlayerAttemptLeft()
    {
        playerAttemptLeft -= 1;
    }
    
    public bool DoesPlayerHaveAttemptLeft()
    {
        if (playerAttemptLeft > 0)
            return true;
        else 
            return false;
    }

    private void UpdateLivesCounters()
    {
        for (int i = 0; i < uiPlayerAttemptsCounter.Length; i ++)
        {
            uiPlayerAttemptsCounter[i].SetLives(GetPlayerAttemptLeft());
        }
    }

    private void UpdateLivesCountersRemoveWithAnimation()
    {
        // With unlimited lives the counters keep their graphic and no life animation plays.
        if (SecurePlayerPrefs.GetInt("LivesDisabled") == 1)
            return;

        for (int i = 0; i < uiPlayerAttemptsCounter.Length; i ++)
        {
            uiPlayerAttemptsCounter[i].RemoveLifeWithAnimation();
        }
    }

    public void UpdateLivesCountersToUnlimited()
    {
        //make sure that the game is not in the menu, since this will be turned on at level select screen only.
        if (inMenu)
            return;

        for (int i = 0; i < uiPlayerAttemptsCounter.Length; i ++)
        {            
            uiPlayerAttemptsCounter[i].SetUnlimitedGraphic();
        }
    }

    public void ReplawnFromGameOver()
    {
        googleAnalytics.LogEvent("Game_Over_Reward_Contiune", levelManager.GetLevelNumberName(), Camera.main.transform.position.ToString(), playerManager.playerDeathCount);
        googleAnalytics.DispatchHits();

        // The reward resets lives to 3 and restarts the level, clearing the game over state.
        playerAttemptLeft = 3;
        UpdateLivesCounters();
        RestartLevel();
    }

    void InitApp()
    {
        //turn both effects on
        SecurePlayerPrefs.SetInt ("ToggleSoundEffectsAudio", 1);
        SecurePlayerPrefs.SetInt ("ToggleMusicAudio", 1);
    }
}
