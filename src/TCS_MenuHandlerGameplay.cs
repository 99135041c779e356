/*
 * Drives the gameplay HUD and the pause options: it caches the player from TCS_GameplayHandler's
 * spawn event, refreshes energy, NoS, coins, enemy count and overspeed 25 times a second, and
 * shows the game-over canvas when the died event fires. It also handles the sound toggle, car
 * reset, restart and return to the main menu, requesting ads through AdsManagerInfo on pause,
 * death and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TCS_MenuHandlerGameplay : MonoBehaviour {

	private static TCS_MenuHandlerGameplay _Instance;
	public static TCS_MenuHandlerGameplay Instance{

		get{
			if (_Instance == null) {
				_Instance = FindObjectOfType<TCS_MenuHandlerGameplay> ();
			}
			return _Instance;
		}


	}

	internal TCS_PlayerHandler playerHandler;
	private RCC_CarControllerV3 playerCar;

	public Slider totalEnergyBar;
	public Text totalPointsLabel;
	public Slider nosBar;
	public Text enemiesLeftLabel;

	public Animator overSpeedBarAnimator;
	public Text overSpeedBarText;

	public GameObject gameplayCanvas;
	public GameObject gameoverCanvas;

	public GameObject optionsMenu;
	public Image soundSprite;
	public Sprite soundsONSprite;
	public Sprite soundsOFFSprite;

	public bool optionsMenuOn;
	public bool soundsOn;

	public Text closeCallCounter;
	public Text speed;

	public GameObject tiltInfo;

	void Start(){

		// PlayerVolume stores 0 for sound on and 1 for muted, and a missing key counts as on.
		if (!PlayerPrefs.HasKey ("PlayerVolume")) {

			AudioListener.volume = 1f;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;

		}else if (PlayerPrefs.GetInt ("PlayerVolume") == 0) {

			AudioListener.volume = 1f;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;

		}else{
			
			AudioListener.volume = 0f;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;

		}

		// Clears any audio pause that is still set, such as the one TCS_GameplayHandler applies at
		// game over.
		AudioListener.pause = false;

		// Refreshes the HUD every 0.04 s instead of every frame; being a scaled-time invoke, it
		// does not fire while Time.timeScale is 0.
		InvokeRepeating ("LateDisplay", 0f, 0.04f);

	}

	/// <summary>
	/// The handlers go on static events, so OnDisable must remove them or the events would keep
	/// calling this instance after it is gone.
	/// </summary>
	void OnEnable(){

		TCS_GameplayHandler.OnPlayerSpawned += GameplayHandler_OnPlayerSpawned;
		TCS_GameplayHandler.OnPlayerDied += GameplayHandler_OnPlayerDied;

		StopAllCoroutines ();

	}

	void GameplayHandler_OnPlayerSpawned (TCS_PlayerHandler player){
		playerHandler = player;

		if (player.GetComponent<RCC_CarControllerV3> ())
			playerCar = player.GetComponent<RCC_CarControllerV3> ();

		// A player with a ChopperController shows tiltInfo and hides the object named platform02,
		// if either exists.
		if (player.GetComponent<ChopperController> ()) {

			if (tiltInfo)
				tiltInfo.SetActive (true);

			if (GameObject.Find ("platform02"))
			    GameObject.Find ("platform02").SetActive (false);

		}

	}

	/// <summary>
	/// Runs when OnPlayerDied fires, two seconds after TCS_GameplayHandler.GameOver; it requests a
	/// video ad, then hides the HUD and shows the game-over canvas.
	/// </summary>
	void GameplayHandler_OnPlayerDied ()
    {
        Debug.Log("游戏结束--------------");

        //播放视频
        AdsManagerInfo.Instance.PlayAdsVideo(() =>
        {

            return;

        });

        gameplayCanvas.SetActive (false);
		gameoverCanvas.SetActive (true);

	}

	void LateDisplay(){

		if (playerHandler) {

			// Energy and NoS are scaled by 0.01 onto the sliders, so a value of 75 fills three
			// quarters of the bar.
			totalEnergyBar.value = (playerHandler.totalEnergy * 0.01f);

			if (playerCar) {
				nosBar.value = (playerCar.NoS * 0.01f);
			} else {
				nosBar.value = 0f; 
			}

			totalPointsLabel.text = playerHandler.totalCoins + "";

			if (TCS_ArenaHandler.Instance)
				enemiesLeftLabel.text = TCS_ArenaHandler.Instance.diedAICars + "/" + TCS_ArenaHandler.Instance.aiCars.Length;

			// The overspeed bar animates in and shows overSpeedCoins while the player's speed is
			// at or above the minimum set in TCS_Properties.
			if (playerHandler.speed >= TCS_Properties.Instance.minimumSpeedForOverSpeed) {
				overSpeedBarAnimator.SetBool ("BarEnabled", true);
				overSpeedBarText.text = playerHandler.overSpeedCoins+"";
			} else { 
				overSpeedBarAnimator.SetBool ("BarEnabled", false);
			}

		}

	}



	public void EnableMenu(GameObject activeMenu){

		if (activeMenu == null) {
			optionsMenu.SetActive (false);
		} else {
			optionsMenu.SetActive (false);
			activeMenu.SetActive (true);
		}

	}

	public void OptionsMenu(){

        Debug.Log("对抗模式暂停--------------");
        //插屏广告
        AdsManagerInfo.Instance.AddInsertScreenAds(() =>
        {

            return;

        });

        // The first call opens the options and freezes time and audio; the next call restores the
        // TCS_Properties time scale and the audio.
        if (!optionsMenuOn) {
			EnableMenu (optionsMenu);
			Time.timeScale = 0f;
			optionsMenuOn = true;
			AudioListener.pause = true;
        } else {
			EnableMenu (null);
			Time.timeScale = TCS_Properties.Instance.timeScale;
			optionsMenu.SetActive (false);
			optionsMenuOn = false;
			AudioListener.pause = false;
		}

	}

	public void EnableSound(){

		// Flips the stored flag with the same inverted meaning used in Start, so 0 becomes 1 and
		// the sound is muted.
		if (PlayerPrefs.GetInt ("PlayerVolume") == 0) {
			PlayerPrefs.SetInt ("PlayerVolume", 1);
			AudioListener.volume = 0f;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		} else {
			PlayerPrefs.SetInt ("PlayerVolume", 0);
			AudioListener.volume = 1f;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}

	}

	/// <summary>
	/// Moves the player back to the spawn point and zeroes both velocities so that it does not keep
	/// its momentum.
	/// </summary>
	public void ResetCar(){

		FindObjectOfType<TCS_PlayerHandler>().transform.position = TCS_GameplayHandler.Instance.spawnPoint.transform.position;
		FindObjectOfType<TCS_PlayerHandler> ().transform.rotation = TCS_GameplayHandler.Instance.spawnPoint.transform.rotation;
		FindObjectOfType<TCS_PlayerHandler> ().GetComponent<Rigidbody> ().velocity = Vector3.zero;
		FindObjectOfType<TCS_PlayerHandler> ().GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;

	}

	public void RestartScene(){

		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

	}

	public void MainMenu(){

        Debug.Log("对抗模式返回主界面--------------");
        //插屏广告
        AdsManagerInfo.Instance.AddInsertScreenAds (() =>
        {

            return;

        });

        // The scene loads right after the interstitial request, without waiting for its callback.
        SceneManager.LoadScene("MainMenu");

	}

	void OnDisable(){

		TCS_GameplayHandler.OnPlayerSpawned -= GameplayHandler_OnPlayerSpawned;
		TCS_GameplayHandler.OnPlayerDied -= GameplayHandler_OnPlayerDied;

	}

}
