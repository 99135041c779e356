/*
 * Runs an arena match: at start it places each AI car prefab at a shuffled spawn point with its
 * controller turned off, aims the waypoint container at the player, then counts down before
 * handing control to the AI cars and the player. Each frame it compares the count of destroyed AI
 * cars with the number of AI prefabs, and when they match it plays a win sequence once. SkipIntro
 * performs the same handoff as the end of the countdown without waiting.
 */
using UnityEngine;
using CaldezaCreationStudio;
using System.Collections;
using System.Collections.Generic;

public class TCS_ArenaHandler : MonoBehaviour
{
    #region singleton
    private static TCS_ArenaHandler _Instance;
    /// <summary>
    /// Finds the scene instance on first access and caches it; the result is null if the scene has
    /// none.
    /// </summary>
    public static TCS_ArenaHandler Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<TCS_ArenaHandler>();
            }

            return _Instance;
        }
    }
    #endregion

    internal GameObject playerVehicle;
    public GameObject[] aiCars;
    public Transform[] aiSpawnPositions;
    public int countDownTimer = 5;
    public Camera introCamera;
    public TCS_VehicleCamera vehicleCamera;
    public GameObject gameplayCanvas;
    public GameObject platform;
    public GameObject skipUIButton;

    /// <summary>
    /// Instances created by SpawnAI, kept so the countdown or the skip button can turn their
    /// controllers on.
    /// </summary>
    List<GameObject> allAiCars = new List<GameObject>();
    internal int diedAICars;
    public bool gameOver;
    /// <summary>
    /// Makes sure GameWin adds the reward to the saved total only once.
    /// </summary>
    bool once;

    void Awake()
    {
        vehicleCamera = FindObjectOfType<TCS_VehicleCamera>();
    }

    void Start()
    {
        once = false;

        SpawnAI();
        StartCoroutine("CountDown");
    }

    public void SpawnAI()
    {
        // Shuffling first gives each AI car a random spawn point; aiSpawnPositions needs at least
        // as many entries as aiCars.
        ReShuffle(aiSpawnPositions);

        for (int i = 0; i < aiCars.Length; i++)
        {
            GameObject aI = Instantiate(aiCars[i], aiSpawnPositions[i].transform.position, aiSpawnPositions[i].transform.rotation);
            aI.GetComponent<RCC_CarControllerV3>().canControl = false;
            allAiCars.Add(aI.gameObject);
        }

        FindObjectOfType<RCC_AIWaypointsContainer>().target = playerVehicle.transform;
    }

    /// <summary>
    /// Shuffles in place by swapping each slot with a random slot at or after it; the integer
    /// Random.Range excludes its upper bound, so with three entries slot 0 swaps with index 0, 1 or
    /// 2.
    /// </summary>
    void ReShuffle(Transform[] trans)
    {
        int random;

        for (int i = 0; i < trans.Length; i++)
        {
            Transform t = trans[i];
            random = Random.Range(i, trans.Length);
            trans[i] = trans[random];
            trans[random] = t;
        }
    }

    void Update()
    {
        // gameOver is set in the same step, so the win coroutine starts only once.
        if (!gameOver && diedAICars == aiCars.Length)
        {
            StartCoroutine("GameWin");
            gameOver = true;
        }
    }

    IEnumerator CountDown()
    {
        yield return new WaitForEndOfFrame();

        // The gameplay canvas is hidden only after the first frame has finished, and it stays
        // hidden for countDownTimer seconds.
        gameplayCanvas.SetActive(false);

        yield return new WaitForSeconds(countDownTimer);

        introCamera.gameObject.SetActive(false);
        vehicleCamera.gameObject.SetActive(true);

        foreach (GameObject go in allAiCars)
        {
            go.GetComponent<RCC_CarControllerV3>().canControl = true;
        }

        // The player's controller is reached by message, so any component on the player with an
        // EnableController method responds.
        playerVehicle.SendMessage("EnableController");

        vehicleCamera.gameObject.SetActive(true);
        vehicleCamera.SetPlayerCar(playerVehicle);
        introCamera.gameObject.SetActive(false);
        gameplayCanvas.SetActive(true);
        skipUIButton.gameObject.SetActive(false);
    }

    IEnumerator GameWin()
    {
        // Freezes the player's physics while the platform and the intro camera play the win
        // animation, then restores it after 3.5 seconds.
        playerVehicle.GetComponent<Rigidbody>().isKinematic = true;
        platform.GetComponent<Animator>().enabled = true;

        vehicleCamera.gameObject.SetActive(false);
        introCamera.gameObject.SetActive(true);
        introCamera.GetComponent<Animator>().SetBool("Win", true);

        if (!once)
        {
            // Adds the saved "money" value to the saved "totalmoney" value.
            PlayerPrefs.SetInt("totalmoney", PlayerPrefs.GetInt("totalmoney") + PlayerPrefs.GetInt("money"));
            once = true;
        }

        yield return new WaitForSeconds(3.5f);

        playerVehicle.GetComponent<Rigidbody>().isKinematic = false;
        introCamera.gameObject.SetActive(false);
        vehicleCamera.gameObject.SetActive(true);
        // Turning off this component stops Update, so the win check no longer runs.
        this.enabled = false;
    }

    /// <summary>
    /// Matches the end of CountDown but runs immediately.
    /// </summary>
    public void SkipIntro()
    {
        introCamera.gameObject.SetActive(false);
        vehicleCamera.gameObject.SetActive(true);

        foreach (GameObject go in allAiCars)
        {
            go.GetComponent<RCC_CarControllerV3>().canControl = true;
        }

        playerVehicle.SendMessage("EnableController");

        vehicleCamera.enabled = true;
        vehicleCamera.SetPlayerCar(playerVehicle);
        introCamera.gameObject.SetActive(false);
        gameplayCanvas.SetActive(true);
        skipUIButton.gameObject.SetActive(false);
    }
}
