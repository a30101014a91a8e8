/*
 * Keeps a reusable set of copies of one prefab so objects can be handed out and taken back without
 * creating new ones each time. Awake fills the pool with inactive copies, and GetPooledObject
 * hands out the first inactive one, adding a new copy when growth is allowed. Being inactive is
 * what marks an entry as free, so returning an object means deactivating it, as
 * PlayerManager.ReturnPlayerToPool does.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
public class ObjectPooler : MonoBehaviour
{

    public static ObjectPooler current;
    public GameObject pooledObject;
    public List<GameObject> pooledObjects;

    public bool isPlayerPooler = false;
    private PlayerManager playerManager;
    public int pooledAmount = 200;
    public bool canGrowObjectAmount = true;

    void Awake()
    {
        // Set in Awake, so when several poolers exist, the last one to wake is the one stored.
        current = this;
        pooledObjects = new List<GameObject>();
        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject tempObject = Instantiate(pooledObject);
            tempObject.transform.SetParent(transform);
            tempObject.transform.position = new Vector3(0, 50, 0);
            if (isPlayerPooler)
            {
                // Each player copy gets a layer offset 20 apart from the last: 0, 20, 40 and so
                // on.
                tempObject.transform.GetChild(0).GetComponent<PlayerAnimationFade>().SetOffsetOfLayer(i * 20);
            }
            tempObject.SetActive(false);
            tempObject.name = pooledObject.name;
            pooledObjects.Add(tempObject);
        }

    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(true);
                // Handed-out objects start at the origin, and callers move them afterwards.
                pooledObjects[i].transform.position = Vector3.zero;
                return pooledObjects[i];
            }
        }

        if (canGrowObjectAmount)
        {
            GameObject tempObject = Instantiate(pooledObject);
            tempObject.transform.SetParent(transform);
            tempObject.transform.position = new Vector3(0, 50, 0);
            if (isPlayerPooler)
            {
                // The offset is computed before the new copy is added, so with 200 copies in the
                // pool the new one gets 201 × 20 = 4020.
                tempObject.transform.GetChild(0).GetComponent<PlayerAnimationFade>().SetOffsetOfLayer((pooledObjects.Count + 1) * 20);
            }
            tempObject.name = pooledObject.name;
            pooledObjects.Add(tempObject);
            tempObject.SetActive(true);
            tempObject.transform.position = Vector3.zero;
            return tempObject;
        }
        // Returns null when every copy is active and the pool may not grow.
        return null;

    }
    private void EnemyReset()
    {
        // Gives each active pooled object back through PlayerManager.ReturnPlayerToPool.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i].activeInHierarchy)
            {
                playerManager.ReturnPlayerToPool(pooledObjects[i]);
            }
        }
    }
}
