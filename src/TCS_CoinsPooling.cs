/*
 * Recycles one copy of each coin prefab along the road ahead of the player. Enabling the component
 * subscribes it to the gameplay handler's player-spawned event, and disabling it removes that
 * subscription. When the player spawns, it stores the player's transform and creates the coins.
 * Each frame it moves any coin that has fallen behind or drifted too far to a new point ahead and
 * turns it back on, so no new coins are created after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class TCS_CoinsPooling : MonoBehaviour
{
    static TCS_CoinsPooling _Instance;
    public static TCS_CoinsPooling Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<TCS_CoinsPooling>();
            }

            return _Instance;
        }
    }

    public Transform playerVehicle;
    public int poolableCount = 5;
    public List<GameObject> pooledObjects = new List<GameObject>();
    public GameObject[] coins;
    public Transform[] trafficCarsSpawnLines;
    public float distance = 5000f;

    void OnEnable()
    {
        // Initializing runs only from this event, so there are no coins until a player has
        // spawned.
        TCS_GameplayHandler.OnPlayerSpawned += GameplayHandler_OnPlayerSpawned;
    }

    void GameplayHandler_OnPlayerSpawned(TCS_PlayerHandler player)
    {
        playerVehicle = player.transform;

        Initializing();
    }

    public void Initializing()
    {
        for (int i = 0; i < coins.Length; i++)
        {
            // Each coin is first put at this object's origin, so it keeps this object's world
            // height when its x and z are set.
            GameObject coin = Instantiate(coins[i]);
            coin.transform.parent = this.transform;
            coin.transform.localPosition = Vector3.zero;
            // x comes from a random spawn line and z is 100 to 4999 units ahead of the player,
            // because the integer Random.Range excludes 5000.
            coin.transform.position = new Vector3(trafficCarsSpawnLines[Random.Range(0, trafficCarsSpawnLines.Length)].position.x, coin.transform.position.y, playerVehicle.position.z + Random.Range(100, 5000));

            pooledObjects.Add(coin);
        }
    }

    void Update()
    {
        AnimateObjects();
    }

    void AnimateObjects()
    {
        // Does nothing until a player has spawned.
        if (!playerVehicle)
            return;

        // Uses pooled entries by index up to the number of prefabs, so pooledObjects must hold at
        // least that many.
        for (int i = 0; i < coins.Length; i++)
        {
            if (Vector3.Distance(playerVehicle.position, pooledObjects[i].transform.position) > distance)
            {
                pooledObjects[i].transform.position = new Vector3(trafficCarsSpawnLines[Random.Range(0, trafficCarsSpawnLines.Length)].position.x, pooledObjects[i].transform.position.y, playerVehicle.position.z + Random.Range(100, 5000));
                pooledObjects[i].SetActive(true);
            }
            else if ((playerVehicle.position.z - pooledObjects[i].transform.position.z) > 20f)
            {
                pooledObjects[i].transform.position = new Vector3(trafficCarsSpawnLines[Random.Range(0, trafficCarsSpawnLines.Length)].position.x, pooledObjects[i].transform.position.y, playerVehicle.position.z + Random.Range(100, 5000));
                pooledObjects[i].SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        TCS_GameplayHandler.OnPlayerSpawned -= GameplayHandler_OnPlayerSpawned;
    }
}
