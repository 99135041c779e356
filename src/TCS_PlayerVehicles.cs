/*
 * Asset listing the player vehicles, loaded from a Resources asset named TCS_PlayerVehicles on the
 * first Instance access. Each entry holds a prefab, a price, a default unlock flag and flags for
 * whether it can be picked in highway and arena modes.
 */
using UnityEngine;

public class TCS_PlayerVehicles : ScriptableObject
{
    public static TCS_PlayerVehicles instance;
    public static TCS_PlayerVehicles Instance
    {
        get
        {
            if (instance == null)
                instance = Resources.Load("TCS_PlayerVehicles") as TCS_PlayerVehicles;

            return instance;
        }
    }

    [System.Serializable]
    public class Vehicles
    {
        public GameObject vehicle;
        [Space]
        public float price;
        public bool unlocked;
        [Space]
        public bool selectableForHighway = true;
        public bool selectableForArena = true;
    }

    public Vehicles[] vehicles;
}
