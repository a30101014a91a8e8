/*
 * Tracks the bees currently in play and applies input and power-ups to all of them at once. Bees
 * come from the ObjectPooler: SpawnAnotherPlayer takes one and adds it to players, and
 * RemovePlayer takes it out and either returns it to the pool at once or hands it to its death
 * animation. FixedUpdate reads the held-button flag set by ButtonDown and ButtonUp and pushes each
 * bee up or down on every physics step. When the list empties, it calls GameManager.SetGameOver
 * once, and SpawnPlayerFromGameOver brings a bee back at the checkpoint stored by
 * SetCurrentCheckpointPos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Holds only bees still in play; RemovePlayer takes dead ones out.
    /// </summary>
    public List<GameObject> players;

    private bool buttonHeldDown;
    private GameManager gameManager;
    private LevelManager levelManager;
    private ObjectPooler objectPooler;
    /// <summary>
    /// Checkpoint position and velocity, used by SpawnPlayerFromGameOver.
    /// </summary>
    private Vector3 currentRespawnPos;
    private Vector3 currentRespawnForce;

    public int playerDeathCount;
    private bool isPaused;

    public bool playerCantDieCheat;
    /// <summary>
    /// Stops SetGameOver from firing on every physics step while no bees remain. It is reset as
    /// soon as a bee exists again.
    /// </summary>
    private bool gameIsOver;
    private SocialManager socialManager;
    private bool playerHasDiedInLevel;
    public GoogleAnalyticsV4 googleAnalytics;

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        objectPooler = GameObject.Find("ObjectPooler").GetComponent<ObjectPooler>();
        socialManager = GameObject.Find("SocialManager").GetComponent<SocialManager>();
        levelManager = GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>();
        googleAnalytics = GameObject.FindGameObjectWithTag("GoogleAnalyticsCurrent").GetComponent<GoogleAnalyticsV4>();

        // The level starts with one bee from the pool, placed at the origin by GetPooledObject.
        players.Add(objectPooler.GetPooledObject());
    }

    void FixedUpdate()
    {
        if (players.Count != 0)
        {
            gameIsOver = false;
            // While paused, neither push is applied, but the key check below still runs.
            if (!isPaused)
            {
                if (buttonHeldDown)
                {
                    for (int i = 0; i < players.Count; i++)
                    {
                        players[i].GetComponent<PlayerMovement>().FlyUpwards();
                    }
                }
                else
                {
                    for (int i = 0; i < players.Count; i++)
                    {
                        players[i].GetComponent<PlayerMovement>().PushDownwardWhenNoInput();
                    }
                }
            }
            //cheat key to instance another player
            if (Input.GetKeyDown(KeyCode.A))
            {
                SpawnAnotherPlayer(GetFurthestBee().transform.position, Vector3.zero, null);
            }
        }
        else if (!gameIsOver && Time.timeScale>.5f)
        {
            gameManager.SetGameOver(true);
            gameIsOver = true;
        }
    }

    public void SpawnAnotherPlayer(Vector3 posToSpawnNewPlayer, Vector3 forceToSpawnNewPlayer, GameObject playerThatSpawnedBee)
    {
       

        GameObject tempObject = objectPooler.GetPooledObject();
        tempObject.transform.position = posToSpawnNewPlayer;
        tempObject.transform.rotation = Quaternion.identity;
        tempObject.name = "Player";
        players.Add(tempObject);
        // A zero force leaves the pooled bee's velocity unchanged.
        if (forceToSpawnNewPlayer != Vector3.zero)
        {
            tempObject.GetComponent<Rigidbody2D>().velocity = forceToSpawnNewPlayer;
        }

    }

    public void SpawnPlayerFromGameOver()
    {
        SpawnAnotherPlayer(currentRespawnPos, currentRespawnForce, null);
        // After game over the list is empty, so the respawned bee is players[0] and the camera
        // jumps to it.
        Camera.main.GetComponent<CameraBeeMovement>().SnapToBee(players[0].transform.position.x);
    }

    public void RemoveAllPlayers()
    {
        

        // Walks backwards because RemovePlayer removes entries from players. The empty strings
        // skip the death count, the analytics event and the animation.
        for (int i = players.Count - 1; i >= 0; i--)
        {
            RemovePlayer(players[i], string.Empty, string.Empty);
        }
        // Empties the list even when playerCantDieCheat made each RemovePlayer call return early.
        players.Clear();
    }
    
    public void RemovePlayer(GameObject PlayerToRemove, string nameOfDeathAnimation, string analyticsReportActionString)
    {
        if (playerCantDieCheat)
        {
            return;
        }

        // HasPlayerDiedInLevel reads this flag later.
        playerHasDiedInLevel = true;

        PlayerToRemove.GetComponent<PlayerMovement>().PushDownwardWhenNoInput();
        PlayerToRemove.GetComponent<PlayerMovement>().SetPlayerDead(true);
        players.Remove(PlayerToRemove);
        PlayerToRemove.tag = "PlayerDead";
        // An empty action string means the removal is not a counted death, as in RemoveAllPlayers.
        if (analyticsReportActionString != string.Empty)
        {
            playerDeathCount += 1;
            // Logs the level name, the action joined to the bee's position, and the running death
            // count as the event value.
            googleAnalytics.LogEvent("Player_Death", levelManager.GetLevelNumberName(), analyticsReportActionString + "_" + PlayerToRemove.transform.position.ToString(),playerDeathCount);
        }
       
        // When an animation name is given, returning the bee to the pool is left to the death
        // animation.
        if (nameOfDeathAnimation == string.Empty)
        {
            ReturnPlayerToPool(PlayerToRemove);
        }
        else
        {
            PlayerToRemove.GetComponent<PlayerAnimationController>().KillPlayerAnimation(nameOfDeathAnimation);
        }
    }

    public void ReturnPlayerToPool(GameObject PlayerToReturn)
    {
        // Resets the tag and broadcasts PlayerReset to the bee and its children before
        // deactivating it. Deactivation is what lets GetPooledObject hand it out again.
        PlayerToReturn.tag = "Player";
        PlayerToReturn.BroadcastMessage("PlayerReset", SendMessageOptions.DontRequireReceiver);
        PlayerToReturn.SetActive(false);
        PlayerToReturn.transform.parent = objectPooler.gameObject.transform;
        // Uses the same parked position as fresh pool copies, and resets the scale that shrink or
        // grow power-ups may have changed.
        PlayerToReturn.transform.position = new Vector3(0, 50, 0);
        PlayerToReturn.transform.localScale = new Vector3(1, 1, 1);
    }

    public bool AreThereAnyBeesLeft()
    {
        if (players.Count == 0)
            return false;
        return true;
    }
    public int GetBeeCount()
    {
        return players.Count;
    }

    public GameObject GetFurthestBee()
    {
        // The first bee seeds the search, and later bees win only when strictly further along x,
        // so ties keep the earlier bee: x values 2, 5, 5 give index 1. Returns null when no bees
        // are left.
        float furthestX = 0;
        int indexOfFurthestX = -1;
        if (!AreThereAnyBeesLeft())
        {
            return null;
        }
        for (int i = 0; i < players.Count; i++)
        {
            if (i == 0 || furthestX < players[i].transform.position.x)
            {
                furthestX = players[i].transform.position.x;
                indexOfFurthestX = i;
            }
        }
        return players[indexOfFurthestX];
    }

    public GameObject GetClosestBee(Vector3 PositionFromBee)
    {
        // Uses the same scheme as GetFurthestBee, measured by distance from the given point, so
        // ties also keep the earlier bee.
        float shortestDist = 0;
        int indexOfShortestDist = -1;
        if (!AreThereAnyBeesLeft())
        {
            return null;
        }
        for (int i = 0; i < players.Count; i++)
        {
            if (i == 0 || Vector3.Distance(PositionFromBee, players[i].transform.position) < shortestDist)
            {
                shortestDist = Vector3.Distance(PositionFromBee, players[i].transform.position);
                indexOfShortestDist = i;
            }
        }
        return players[indexOfShortestDist];
    }
    /// <summary>
    /// Power-up setters reach only the bees in players at the time of the call.
    /// </summary>
    public void SetAllBeesMagnet(float timeToMagnetize)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerMagnetForce>().SetMagnetTime(timeToMagnetize);
        }
    }

    public void SetAllBeesBounce(float timeToBounce)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerBounce>().SetBounceTime(timeToBounce);
        }
    }

    public void SetAllBeesBoost(Vector2 PowerUpBoostForceDir, float PowerUpBoostTime)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerMovement>().SetBoostForceAndTime(PowerUpBoostForceDir, PowerUpBoostTime);
        }
    }

    public void SetAllBeesBrake()
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerMovement>().SetBrake();
        }
    }

    public void SetAllBeesCrazy(float PowerUpCrazyUpDown, float PowerUpCrazyForward, float PowerUpCrazyTime)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerMovement>().SetCrazyFlying(PowerUpCrazyUpDown, PowerUpCrazyForward, PowerUpCrazyTime);
        }
    }

    public void SetAllBeesShrink(float ShrinkTime, float ChangeSizeAmount)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerChangeSize>().SetShrinkTime(ShrinkTime, ChangeSizeAmount);
        }
    }

    public void SetAllBeesGrow(float GrowTime, float ChangeSizeAmount)
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].GetComponent<PlayerChangeSize>().SetGrowTime(GrowTime, ChangeSizeAmount);
        }
    }
    public void SetCurrentCheckpointPos(Vector3 CurrentRespawnPos, Vector3 CurrentRespawnForce)
    {
        // Stores where and at what velocity to respawn, then credits the checkpoint's nectar
        // through GameManager.
        currentRespawnPos = CurrentRespawnPos;
        currentRespawnForce = CurrentRespawnForce;
        gameManager.CollectNectarCheckPoint();
    }
    public void ButtonDown()
    {
        // Only records the held state; FixedUpdate applies it.
        buttonHeldDown = true;
    }

    public void ButtonUp()
    {
        buttonHeldDown = false;
    }

    public bool HasPlayerDiedInLevel()
    {
        return playerHasDiedInLevel;
    }

    public void SetPaused(bool IsPaused)
    {
        // While set, FixedUpdate skips both the upward and the downward push.
        isPaused = IsPaused;
    }
}
