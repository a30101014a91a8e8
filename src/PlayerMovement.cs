/*
 * Moves one player's Rigidbody2D on each physics step. It applies thrust while flyUpwards is set
 * and a downward push otherwise, adds a catch-up force toward the furthest bee, runs timed
 * power-ups, and removes the player once off screen. Other scripts change behaviour only through
 * the setters, which store values that FixedUpdate reads on the next step.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    bool hasBeenSceneYet = false;
    public Vector2 FlyUpwardsForce = new Vector2(0,200);
    public Vector2 FlyForwardForce = new Vector2(50, 0);
    public Vector2 FlyDownwardWhenNoInputForce = new Vector2(0, -50);
    public float MaxForwardVelocity = 15;
    public float MaxUpwardVelocity = 999;

    public bool isPaused = false;

    /// <summary>
    /// While set, flyUpwards flips on every physics step, so thrust and the downward push
    /// alternate.
    /// </summary>
    bool applySickMovement = false;
    bool flyUpwards = false;
    bool playerDead = false;
    float sickMovementStrength = 0;

    PlayerManager playerManager;

    public Rigidbody2D rigidbody2DObject;
    public PlayerAnimationController playerAnimationController;

    [Tooltip("Show fast the bee speeds up to get to the furthest bee, the high numbers are slower speeds")]
    public float beeBuddySpeedDampener = 2;

    /// <summary>
    /// Multiplies upward thrust; Start sets it to 1.
    /// </summary>
    float randomOffsetWhenFlying = 1;

    Vector2 powerUpBoostForceDir;
    float powerUpBoostTime = 0;

    /// <summary>
    /// The crazy multipliers scale thrust until powerUpCrazyTime drops below zero, and then they
    /// return to 1.
    /// </summary>
    float powerUpCrazyUpDown = 1;
    float powerUpCrazyForward = 1;
    public float powerUpCrazyTime = 0;
    /// <summary>
    /// Set in the main menu so the catch-up force toward the furthest bee is skipped there.
    /// </summary>
    bool disableDistanceSpeedBoost = false;

    float distanceSpeedBoost = 0;
    public float notMovingBoostAmount = 5;
    /// <summary>
    /// Below this forward speed, forward thrust is multiplied by notMovingBoostAmount. At
    /// velocity.x 3 with a threshold of 5, the force is 50 × 5 = 250 when the other multipliers are
    /// 1.
    /// </summary>
    public float notMovingBoostStandingTheshold = 5;

	// Use this for initialization
	void Start () {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();

        randomOffsetWhenFlying = 1;

        // Requires an object named "CanvasLevelSelect" with a LevelManager.
        if (GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>().isInMainMenu())
            disableDistanceSpeedBoost = true;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        // Eases rotation 1% per step toward upright; LerpAngle takes the short way around, so 350°
        // moves toward 360°.
        if(!isPaused)
            rigidbody2DObject.MoveRotation(Mathf.LerpAngle(gameObject.transform.eulerAngles.z, 0, .01f));

        if (applySickMovement)
        {
            flyUpwards = !flyUpwards;
        }

        if (flyUpwards)
        {
            distanceSpeedBoost = 1.0f;
            playerAnimationController.SetPlayerFlying(true);

            float notMovingAddOn = 0.0f;

            if (rigidbody2DObject.velocity.x < notMovingBoostStandingTheshold)
                notMovingAddOn = notMovingBoostAmount;
            else
                notMovingAddOn = 1.0f;

            // The caps only stop more thrust being added. Other forces can still push velocity
            // past them.
            if (rigidbody2DObject.velocity.y < MaxUpwardVelocity)
                rigidbody2DObject.AddForce(FlyUpwardsForce * powerUpCrazyUpDown * randomOffsetWhenFlying);

            if (rigidbody2DObject.velocity.x < MaxForwardVelocity)
                rigidbody2DObject.AddForce(FlyForwardForce * powerUpCrazyForward * distanceSpeedBoost * notMovingAddOn);
        }
        else
        {
            // The crazy multiplier scales only the vertical part of the downward push.
            rigidbody2DObject.AddForce(new Vector2(FlyDownwardWhenNoInputForce.x, FlyDownwardWhenNoInputForce.y * powerUpCrazyUpDown));
            playerAnimationController.SetPlayerFlying(false);
        }


        float forceToApply = 1;
        // The catch-up target sits 1.5 units behind the furthest bee.
        Vector3 buddySpaceOffSet = new Vector3(-1.5f, 0, 0);
        GameObject furtherestBee = playerManager.GetFurthestBee();
        // The furthest bee itself gets no catch-up force, and none is added when there is no bee.
        if(gameObject != furtherestBee && furtherestBee != null && !disableDistanceSpeedBoost)
        {
            // Replaces the inspector value with 2.75 each time this branch runs.
            beeBuddySpeedDampener = 2.75f;
            // Distance is unsigned and the force points along +x only. A bee 2 units from the
            // target gets 2 × 2.75 = 5.5, forward in every case.
            forceToApply = Vector3.Distance(gameObject.transform.position, furtherestBee.transform.position + buddySpaceOffSet) * beeBuddySpeedDampener;
            rigidbody2DObject.AddForce(new Vector2(1, 0) * forceToApply);
        }

        ApplyPowerUpEffects();
        KillPlayerIfOffScreen();
    }

    public void FlyUpwards()
    {
        flyUpwards = true;
    }

    public void PushDownwardWhenNoInput()
    {
        flyUpwards = false;
    }

    public void SetPlayerSick( bool IsSick, float StrengthOfSickness)
    {
        applySickMovement = IsSick;
        sickMovementStrength = StrengthOfSickness;
    }

    public void SetBoostForceAndTime(Vector2 PowerUpBoostForceDir, float PowerUpBoostTime)
    {
        powerUpBoostForceDir = PowerUpBoostForceDir;
        powerUpBoostTime = PowerUpBoostTime;
    }

    public void SetBrake()
    {
        rigidbody2DObject.drag = 10;
    }

    public void SetCrazyFlying(float PowerUpCrazyUpDown, float PowerUpCrazyForward, float PowerUpCrazyTime)
    {
        powerUpCrazyUpDown = PowerUpCrazyUpDown;
        powerUpCrazyForward = PowerUpCrazyForward;
        powerUpCrazyTime = PowerUpCrazyTime;
    }

    void ApplyPowerUpEffects()
    {
        // The boost applies on each step until the timer falls below zero, including the step at
        // exactly zero.
        if (powerUpBoostTime >= 0)
        {
            rigidbody2DObject.AddForce(powerUpBoostForceDir);
            powerUpBoostTime -= Time.deltaTime;
        }

        if (powerUpCrazyTime >= 0)
        {
            powerUpCrazyTime -= Time.deltaTime;
        }
        else
        {
            powerUpCrazyUpDown = 1;
            powerUpCrazyForward = 1;
        }

        // Drag decays 5% per step toward zero, so SetBrake's 10 becomes 9.5 on the next step.
        rigidbody2DObject.drag = Mathf.Lerp(rigidbody2DObject.drag, 0, 0.05f);
    }

    void KillPlayerIfOffScreen()
    {
        if(!playerDead)
        {
            Vector3 playerScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            
            // Checks are in screen pixels, with 50 past the left edge and 25 beyond the top or
            // bottom. There is no right-edge check.
            if (playerScreenPos.x < -50 || playerScreenPos.y < -25 || playerScreenPos.y > Screen.height + 25)
            {
                    // Repeats on each step while playerDead stays false.
                    playerManager.RemovePlayer(gameObject, "DeathOffScreen", "OffScreen");
            }
        }



    }
    /// <summary>
    /// Does not set the crazy multipliers back itself. They return to 1 about two steps later, once
    /// the zeroed powerUpCrazyTime runs below zero.
    /// </summary>
    void PlayerReset()
    {
        rigidbody2DObject.isKinematic = false;
        flyUpwards = false;
        SetPaused(false);
        powerUpBoostTime = 0;
        rigidbody2DObject.drag = 0;
        powerUpCrazyTime = 0;
        SetPlayerDead(false);
    }

    public void SetPaused(bool IsPaused)
    {
        isPaused = IsPaused;
    }

    public void SetPlayerDead(bool PlayerDead)
    {
        playerDead = PlayerDead;
    }
}
