/*
 * Freezes the player and parents it to the object that killed it, so the player moves with that
 * object, and then removes the player via PlayerManager. This happens on collision with an object
 * tagged "SpikedWallStickObject" or when GetStuckToEnemy is called.
 */
using UnityEngine;

public class PlayerHitSpikedStickObject : MonoBehaviour {

    PlayerManager playerManager;
    public FixedJoint2D fixedJointToStickTo;

	// Use this for initialization
	void Start () {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();	
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag != "SpikedWallStickObject")
            return;

        // Kinematic means the body ignores forces and follows its new parent's transform.
        GetComponent<Rigidbody2D>().isKinematic = true;
        transform.parent = other.transform;
      
        playerManager.RemovePlayer(gameObject, "DeathGeneric", other.gameObject.GetComponent<AnalyticsReportEnemy>().analyticsReportName);
    }

    /// <summary>
    /// Runs the same steps as the collision path for any object passed in, which must carry
    /// AnalyticsReportEnemy.
    /// </summary>
    public void GetStuckToEnemy(GameObject ObjectToStickTo)
    {
        GetComponent<Rigidbody2D>().isKinematic = true;
        transform.parent = ObjectToStickTo.transform;

        playerManager.RemovePlayer(gameObject, "DeathGeneric", ObjectToStickTo.GetComponent<AnalyticsReportEnemy>().analyticsReportName);
    }
}
