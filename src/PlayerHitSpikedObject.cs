/*
 * Removes this player through PlayerManager, with the reason "DeathGeneric", when it collides with
 * or enters a trigger tagged "SpikedWallObject".
 */
using UnityEngine;

public class PlayerHitSpikedObject : MonoBehaviour
{
	PlayerManager playerManager;

	// Use this for initialization
	void Start ()
    {
		// A scene object named "PlayerManager" must exist when this starts.
		playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();	
	}

    void PlayerHit(GameObject other)
    {
        if (other.tag != "SpikedWallObject")
            return;

        // The spiked object must carry AnalyticsReportEnemy; its name is passed as the cause.
        playerManager.RemovePlayer(gameObject, "DeathGeneric", other.GetComponent<AnalyticsReportEnemy>().analyticsReportName);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        PlayerHit(other.gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerHit(other.gameObject);
    }
}
