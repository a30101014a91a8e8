/*
 * Handles water triggers. An object tagged "WaterEnemyObject" removes the player with
 * "DeathWater", and one tagged "WaterVisualObject" places a pooled splash at the player's
 * position.
 */
using UnityEngine;

public class PlayerHitWaterObject : MonoBehaviour {

    PlayerManager playerManager;
    ObjectPooler splashPool;
	// Use this for initialization
	void Start () {
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();

        // splashPool stays null in scenes without an object named "ObjectSplashPooler".
        if(GameObject.Find("ObjectSplashPooler") != null)
            splashPool = GameObject.Find("ObjectSplashPooler").GetComponent<ObjectPooler>();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "WaterEnemyObject" && other.gameObject.tag != "WaterVisualObject")
            return;

        if(other.gameObject.tag == "WaterEnemyObject")
        {
            playerManager.RemovePlayer(gameObject, "DeathWater", "Water");
        }
        else
        {
            GameObject splash = splashPool.GetPooledObject();
            // Moves the splash to where the player entered the water.
            splash.transform.position = gameObject.transform.position;
        }
    }
}
