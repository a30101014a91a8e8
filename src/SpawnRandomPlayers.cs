/*
 * Polls every frame until spawn markers tagged RandomPlayerMenuSpawnPos exist. It then spawns
 * players at a random number of those markers and stops polling.
 */
using UnityEngine;

public class SpawnRandomPlayers : MonoBehaviour
{
    public PlayerManager playerManager;

    private bool spawnPlayers = false;

    private void Update()
    {
        if (!spawnPlayers)
        {
            GameObject[] spawnPosObjects = GameObject.FindGameObjectsWithTag("RandomPlayerMenuSpawnPos");
            if (spawnPosObjects.Length != 0)
            {
                // Spawns 1 to all of the positions; Random.Range with ints excludes the max.
                int amountToSpawn = Random.Range(1, spawnPosObjects.Length + 1);
                // Uses the first amountToSpawn markers in the order FindGameObjectsWithTag returns
                // them, not a random pick.
                for (int i = 0; i < amountToSpawn; i++)
                {
                    playerManager.SpawnAnotherPlayer(spawnPosObjects[i].transform.position, Vector3.zero, this.gameObject);
                }
                // Set only after a spawn, so frames with no markers keep searching.
                spawnPlayers = true;
            }
        }
    }
}
