/*
 * Sorts this object's direct children into typed lists by comparing each name with five names set
 * in the inspector, and gives each match a tag for its type. A coroutine then runs about every
 * 0.04 seconds. It spins each active child within 50 units of the player around its up axis. The
 * player is looked up by tag until one is found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TCS_CollectableObjects : MonoBehaviour
{
    Transform player;

    public string batteryName = "Battery Name";
    public string twentyFiveDollarsName = "25 Coins Name";
    public string fiftyDollarsName = "50 Coins Name";
    public string hundredDollarsName = "100 Coins Name";
    public string fiveHundredDollarsName = "500 Coins Name";

    public List<Transform> collectableObjects = new List<Transform>();

    public List<Transform> batteries = new List<Transform>();
    public List<Transform> fiftyDollars = new List<Transform>();
    public List<Transform> twentyFiveDollars = new List<Transform>();
    public List<Transform> hundredDollars = new List<Transform>();
    public List<Transform> fiveHundredDollars = new List<Transform>();

    public float objectRotateSpeed = 100f;
    float distance;

    void Start()
    {
        InitializeObjects();
        StartCoroutine("AnimateObjects");
    }

    void InitializeObjects()
    {
        // Iterating a Transform visits only direct children, not deeper descendants.
        foreach (Transform go in transform)
        {
            collectableObjects.Add(go);
        }

        //Batteries
        foreach (Transform go in collectableObjects)
        {
            if (go.name == batteryName)
            {
                batteries.Add(go);
                // The tags must be defined in the project's tag list, or Unity throws when it
                // assigns them.
                go.tag = "Battery";
            }
        }

        //25 dollars
        foreach (Transform go in collectableObjects)
        {
            if (go.name == twentyFiveDollarsName)
            {
                twentyFiveDollars.Add(go);
                go.tag = "TwentyFiveCoins";
            }
        }

        //50 dollars
        foreach (Transform go in collectableObjects)
        {
            if (go.name == fiftyDollarsName)
            {
                fiftyDollars.Add(go);
                go.tag = "FiftyCoins";
            }
        }

        //100 dollars
        foreach (Transform go in collectableObjects)
        {
            if (go.name == hundredDollarsName)
            {
                hundredDollars.Add(go);
                go.tag = "HundredCoins";
            }
        }

        //500 dollars
        foreach (Transform go in collectableObjects)
        {
            if (go.name == fiveHundredDollarsName)
            {
                fiveHundredDollars.Add(go);
                go.tag = "FiveHundredCoins";
            }
        }
    }

    void Update()
    {

    }

    IEnumerator AnimateObjects()
    {
        while (true)
        {
            // The wait matches the 0.04 multiplier below, so at speed 100 each step turns 4
            // degrees, about 100 degrees a second.
            yield return new WaitForSeconds(0.04f);

            if (!player)
            {
                GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
                // No Player-tagged object yet: this tick is skipped and the lookup is tried again
                // on the next one.
                if (!playerObject)
                    continue;
                player = playerObject.transform;
            }

            for (int i = 0; i < collectableObjects.Count; i++)
            {
                if (collectableObjects[i].gameObject.activeSelf)
                {
                    distance = Vector3.Distance(collectableObjects[i].transform.position, player.position);

                    // Only objects closer than 50 units are spun, which keeps each tick cheap on
                    // large levels.
                    if (distance < 50f)
                        collectableObjects[i].transform.Rotate(Vector3.up * objectRotateSpeed * 0.04f);
                }
            }
        }
    }
}
