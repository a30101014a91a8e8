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
                // The bound is re-rolled each pass and Random.Range with ints excludes the max, so
                // with 3 positions at most 1 player spawns and with 2 or fewer the loop never
                // runs.
                for (int i = 0; i < Random.Range(1, spawnPosObjects.Length - 1); i++)
                {
                    playerManager.SpawnAnotherPlayer(spawnPosObjects[i].transform.position, Vector3.zero, this.gameObject);
                }
                // Set only once spawn points exist, so the search repeats every frame until they
                // appear.
                spawnPlayers = true;
            }
        }
    }
}
