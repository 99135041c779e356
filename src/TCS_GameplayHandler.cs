/*
 * Spawns the saved car at spawnPoint, wires it into the camera and mode-specific systems, and
 * counts plays in PlayerPrefs. Other scripts learn about the player through the static
 * OnPlayerSpawned and OnPlayerDied events, both of which TCS_MenuHandlerGameplay subscribes to.
 * GameOver starts a two-second coroutine that ContinueToGame can cancel by name before the panel
 * and ad appear.
 */
using UnityEngine;
using System.Collections;

public class TCS_GameplayHandler : MonoBehaviour {

	private static TCS_GameplayHandler _Instance;
	public static TCS_GameplayHandler Instance{

		get{

			if (_Instance == null) {
				_Instance = FindObjectOfType<TCS_GameplayHandler> ();
			}
			return _Instance;

		}


	}

	internal TCS_PlayerHandler playerHandler;

	public enum GameType{freeRoamMode,highwayMode,arenaMode}
	public GameType _gameType;
	public enum DayType{day,night}
	public DayType _dayType;
	public Transform spawnPoint;
	public GameObject[] playerCars;

	internal TCS_VehicleCamera vehicleCamera;
	internal bool gameStarted;


	public delegate void onPlayerSpawned(TCS_PlayerHandler player);
	public static event onPlayerSpawned OnPlayerSpawned;

	public delegate void onPlayerDied();
	public static event onPlayerDied OnPlayerDied;


	GameObject newPlayerVehicle;

	private float cooldownTimeForVideoAd = 60f;  //视频冷却时间60秒
	private bool adOnce = true;  //每一次弹框只播放一次视频

	void Awake(){

		// Applies the project-wide time scale before anything spawns; the options menu restores
		// this same value when it unpauses.
		Time.timeScale = TCS_Properties.Instance.timeScale;

		vehicleCamera = FindObjectOfType<TCS_VehicleCamera> ();

		Light[] otherLights = FindObjectsOfType<Light> ();

		// A missing LensFlares key counts as 1, so flares stay on unless the settings toggle has
		// stored 0.
		if (PlayerPrefs.GetInt ("LensFlares", 1) == 0) {

			foreach (Light _light in otherLights) {
				_light.flare = null;
			}

			Camera[] cameras = FindObjectsOfType<Camera> ();

			foreach (Camera _camera in cameras) {

				if (_camera.GetComponent<FlareLayer> ())
					_camera.GetComponent<FlareLayer> ().enabled = false;

			}

		}

	}

	void Start () {

		// Uses the saved car index as it is; with no saved value it is 0, the first entry of
		// playerCars.
		SpawnPlayer (PlayerPrefs.GetInt("car"));

	}


	void SpawnPlayer(int carIndex){

		newPlayerVehicle = Instantiate (playerCars [carIndex], spawnPoint.position, spawnPoint.rotation);
		// SendMessage with DontRequireReceiver lets cars that lack these handlers spawn without
		// errors.
		newPlayerVehicle.SendMessage ("EnableController", SendMessageOptions.DontRequireReceiver);

		if (_dayType == DayType.night) {
			newPlayerVehicle.SendMessage ("EnableLights", SendMessageOptions.DontRequireReceiver);
		}

		// Listeners get the player through the event argument, because playerHandler is only
		// assigned on the next line.
		OnPlayerSpawned.Invoke (newPlayerVehicle.GetComponent<TCS_PlayerHandler> ());
		playerHandler = newPlayerVehicle.GetComponent<TCS_PlayerHandler> ();

		switch(_gameType){

		// Highway mode points the road, traffic and coin poolers at the new car, pushes it forward
		// with an impulse of 100, limits high-speed steering to 15 and fixes the chase camera
		// distance and height.
		case GameType.highwayMode:

			TCS_RoadPooling.Instance.reference = newPlayerVehicle.transform;
			TCS_TrafficPooling.Instance.playerVehicle = newPlayerVehicle.transform;
			TCS_CoinsPooling.Instance.playerVehicle = newPlayerVehicle.transform;

			newPlayerVehicle.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward * 100f, ForceMode.Impulse);
			newPlayerVehicle.GetComponent<RCC_CarControllerV3> ().highspeedsteerAngle = 15f;


			vehicleCamera.SetPlayerCar (newPlayerVehicle.gameObject);

			vehicleCamera.distance = 6.5f;
			vehicleCamera.height = 7.5f;
			vehicleCamera.reverseCam = false;

			int oldTotalHighwayPlays = PlayerPrefs.GetInt ("TotalHighwayPlays");
			oldTotalHighwayPlays = oldTotalHighwayPlays + 1;
			PlayerPrefs.SetInt ("TotalHighwayPlays", oldTotalHighwayPlays);

			gameStarted = true;

			break;

		case GameType.freeRoamMode:

			vehicleCamera.SetPlayerCar (newPlayerVehicle.gameObject);

			int oldFreeRoamPlays = PlayerPrefs.GetInt ("FreeRoamPlays");
			oldFreeRoamPlays = oldFreeRoamPlays + 1;
			PlayerPrefs.SetInt ("FreeRoamPlays", oldFreeRoamPlays);
			gameStarted = true;

			break;

		// Arena mode hands the car to the scene's TCS_ArenaHandler and does not set up
		// vehicleCamera here.
		case GameType.arenaMode:

			FindObjectOfType<TCS_ArenaHandler> ().playerVehicle = newPlayerVehicle.gameObject;

			int oldArenaPlays = PlayerPrefs.GetInt ("TotalArenaPlays");
			oldArenaPlays = oldArenaPlays + 1;
			PlayerPrefs.SetInt ("TotalArenaPlays", oldArenaPlays);

			gameStarted = true;

			break;

		}

		int oldtotalPlays = PlayerPrefs.GetInt ("TotalPlays");
		oldtotalPlays = oldtotalPlays + 1;
		PlayerPrefs.SetInt ("TotalPlays", oldtotalPlays);

	}

	void Update(){

        cooldownTimeForVideoAd += Time.deltaTime;  //视频冷却时间计时

        if (TCS_MenuHandlerGameplay.Instance.speed != null) {

			// ToString("00") rounds to a whole number padded to two digits, so 7.3 shows as "07"
			// and 123.6 as "124".
			TCS_MenuHandlerGameplay.Instance.speed.text = newPlayerVehicle.GetComponent<RCC_CarControllerV3> ().speed.ToString("00");

		}

	}

	public enum GameOverState{OutOfBattery,GameOver,Win}

	private GameOverState gameOverState;

	/// <summary>
	/// The coroutine is started by name so that ContinueToGame can stop it with
	/// StopCoroutine("DelayedGameOver") during the two-second wait.
	/// </summary>
	public void GameOver(GameOverState state){
		gameStarted = false;
		StartCoroutine ("DelayedGameOver",state);
	}

	IEnumerator DelayedGameOver(GameOverState state){

		yield return new WaitForSeconds (2f);
		OnPlayerDied.Invoke ();


        switch (state){

            case GameOverState.OutOfBattery:

                TCS_GameOverPanel.Instance.Show("Out Of Battery", playerHandler.totalCoins);
                playerHandler.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);

                // adOnce is cleared on the first game over and nothing here sets it back, so later
                // game overs in the same scene show the panel with no ad.
                if (adOnce)
                {
                    adOnce = false;

                    Invoke("Show_UnityElseAdmob", 0.1f);
                }

                break;


            case GameOverState.GameOver:

                TCS_GameOverPanel.Instance.Show("Game Over", playerHandler.totalCoins);

                if (adOnce)
                {
                    adOnce = false;

                    Invoke("Show_UnityElseAdmob", 0.1f);
                }

                break;


            case GameOverState.Win:

                TCS_GameOverPanel.Instance.Show("You Win", playerHandler.totalCoins);

                if (adOnce)
                {
                    adOnce = false;

                    Invoke("Show_UnityElseAdmob", 0.1f);
                }
                break;

        }

		// Audio stays paused until something clears AudioListener.pause; TCS_MenuHandlerGameplay
		// does that in its Start.
		AudioListener.pause = true;

		
	}

	/// <summary>
	/// Refills energy to 100 and re-enables the controller and engine; stopping the coroutine only
	/// has an effect while it is still in its two-second wait.
	/// </summary>
	public void ContinueToGame(){

		StopCoroutine ("DelayedGameOver");
		FindObjectOfType<TCS_PlayerHandler> ().totalEnergy = 100f;
		FindObjectOfType<TCS_PlayerHandler> ().SendMessage ("EnableController", SendMessageOptions.DontRequireReceiver);
		playerHandler.gameObject.SendMessage ("EnableEngine", SendMessageOptions.DontRequireReceiver);

        cooldownTimeForVideoAd = 0f;  //视频冷却时间计数变为0
        gameStarted = true;

    }

    private void Show_UnityElseAdmob()
    {

        // Setting the time scale to 0 stops physics and scaled-time timers while the ad is shown.
        Time.timeScale = 0;
        Ads_Manager.Instance.Show_Unity_Admob();   //展示视频广告
    }

}
