using System.Collections.Generic;
using UnityEngine;

public class TCS_TrafficPooling : MonoBehaviour {

    #region Singleton

    public static TCS_TrafficPooling instance;

    public static TCS_TrafficPooling Instance
    {

        get
        {

            if(instance == null)
                instance = FindObjectOfType<TCS_TrafficPooling>();

            return instance;

        }

    }

    #endregion

    #region Listener

    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled pool gets no spawn events.
        TCS_GameplayHandler.OnPlayerSpawned += GameplayHandler_OnPlayerSpawned;
    }

    private void GameplayHandler_OnPlayerSpawned(TCS_PlayerHandler player)
    {

        playerVehicle = player.transform;

        CreateTraffic();

    }

    #endregion

    /// <summary>
    /// Control Parameters
    /// </summary>
    internal Transform playerVehicle;
    public Transform[] lines;

    [System.Serializable]
    public class TrafficCars
    {
        public GameObject trafficCar;
        /// <summary>
        /// Number of copies made of this prefab. Zero or less makes none.
        /// </summary>
        public int frequence = 1;
    }

    public TrafficCars[] trafficCars;

    private void Update()
    {
        AnimateTraffic();
    }

    /// <summary>
    /// Creates the traffic.
    /// </summary>
    void CreateTraffic()
    {

        for (int i = 0; i < trafficCars.Length; i++)
        {

            // Loop X numbers of frequence
            for (int j = 0; j < trafficCars[i].frequence; j++)
            {

                // Create Instance
                GameObject trafficCarObject = Instantiate(trafficCars[i].trafficCar, trafficCars[i].trafficCar.transform.position, trafficCars[i].trafficCar.transform.rotation);
                // Copies start inactive. They are first placed and activated by ReAlignTraffic
                // once the player passes them.
                _trafficCars.Add(trafficCarObject.GetComponent<TCS_TrafficCarController>());

                if (TCS_GameplayHandler.Instance && TCS_GameplayHandler.Instance._dayType == TCS_GameplayHandler.DayType.night)
                    trafficCarObject.SendMessage("EnableLights", SendMessageOptions.DontRequireReceiver);

                // Disable by default
                trafficCarObject.SetActive(false);

            }

        }

    }

    /// <summary>
    /// Animates the traffic.
    /// </summary>
    void AnimateTraffic()
    {

        // Return if player not found
        if (!playerVehicle)
            return;

        // Loop traffic cars
        for (int i = 0; i < _trafficCars.Count; i++)
        {

            // Realign traffic if they are far away, or behind than player
            if (playerVehicle.transform.position.z > _trafficCars[i].transform.position.z + 15 || playerVehicle.transform.position.z < _trafficCars[i].transform.position.z - 150)
                ReAlignTraffic(_trafficCars[i]);

        }

    }

    /// <summary>
    /// Realigns the traffic.
    /// </summary>
    /// <param name="realignableObject">Realignable object.</param>
    void ReAlignTraffic(TCS_TrafficCarController realignableObject)
    {

        // Enable
        if (!realignableObject.gameObject.activeSelf)
            realignableObject.gameObject.SetActive(true);

        // Set position and rotation
        int newIndex = Random.Range(0, lines.Length);
        // lines must hold at least one entry.
        realignableObject.currentLine = newIndex;
        // The integer Random.Range excludes its maximum, so the new z is 50 to 149 ahead. That
        // stays under the 150 limit, so the car is not recycled again at once.
        realignableObject.transform.position = new Vector3(lines[newIndex].position.x, realignableObject.transform.position.y, playerVehicle.transform.position.z + Random.Range(50, 150));
        realignableObject.transform.rotation = Quaternion.identity;
        // Without DontRequireReceiver, Unity logs an error if no component handles OnReAligned.
        realignableObject.SendMessage("OnReAligned");

        //Check if there is clipping in new position, disable
        if (CheckIfClipping(realignableObject.triggerCollider))
        {
            // A car left disabled here stays at its new spot until the player gets 15 units past
            // it.
            realignableObject.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Checks the trigger collider.
    /// </summary>
    /// <returns><c>true</c>, if trigger collider was checked, <c>false</c> otherwise.</returns>
    /// <param name="trafficCarBound">Traffic car bound.</param>
    bool CheckIfClipping(BoxCollider trafficCarBound)
    {

        // Loop all cars
        for (int i = 0; i < _trafficCars.Count; i++)
        {

            // Ignore same object
            if (trafficCarBound.transform.IsChildOf(_trafficCars[i].transform))
                continue;

            // Ignore disabled cars
            if (!_trafficCars[i].gameObject.activeSelf)
                continue;

            // Check traffic car is AABB wise clipping
            if (TCS_BoundsExtension.ContainBounds(trafficCarBound.transform, trafficCarBound.bounds, _trafficCars[i].triggerCollider.bounds))
                return true;

        }

        return false;

    }

    #region Listener

    private void OnDisable()
    {
        TCS_GameplayHandler.OnPlayerSpawned -= GameplayHandler_OnPlayerSpawned;
    }

    #endregion

    private List<TCS_TrafficCarController> _trafficCars = new List<TCS_TrafficCarController>();

}
