/*
 * Drives the main menu: it seeds saved progress on first launch, enables level buttons up to the
 * unlocked count, and opens or closes panels from UI button handlers. Choices reach later scenes
 * through PlayerPrefs keys such as GameMode, CurrentLevel, money and GameSoundVolume, and through
 * the static leveltoload. Racing and Demolition set GameMode 0, and their environment buttons load
 * Car_Selection straight away. Career sets GameMode 1 and routes City or Jungle through the level
 * panel, where OnClickLevel stores a level before OnClickPlayCareer loads the scene. The settings
 * and store buttons request an interstitial ad before opening their panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainMenu : MonoBehaviour {

	public GameObject Mainui, ModeUi, EnviormentUi, SettingsUi, InappUI, inappLoadingPanel, inappScript, Quitui;
	/// <summary>
	/// Static, so the chosen environment name survives the load of Car_Selection.
	/// </summary>
	public static string leveltoload;
	public GameObject levelPanels;
	/// <summary>
	/// Button i stands for level i+1; the unlock code only ever sets interactable to true, so
	/// locked buttons keep the state set in the Inspector.
	/// </summary>
	public Button[] levelButtons;
	public  Slider volume;
	public Text level_DetailLabel;
	public GameObject play_Button;

	void Awake() //游戏初始化
	{
		// Awake runs before Start, so on first launch GameData has written LevelUnLocked = 1
		// before LevelUnLockManager reads it.
		GameData ();
	}
	void Start () {
		// Time scale is global and persists across scene loads, so a pause elsewhere, such as
		// PauseManager setting it to 0, would otherwise leave the menu frozen.
		Time.timeScale = 1;
		volume.value = PlayerPrefs.GetFloat("GameSoundVolume", 1);
	    AudioListener.pause = false;
		 Application.targetFrameRate = 20;
		LevelUnLockManager ();
		ShowModeOnComplete ();
	}

	void ShowModeOnComplete() //加载管理界面
	{
		// ShowMode is a one-shot flag, cleared right after use, so the mode panel opens on its own
		// only on the first menu load after something sets it to 1.
		if (PlayerPrefs.GetInt ( "ShowMode") == 1) {
			ModeUi.SetActive (true);
			PlayerPrefs.SetInt ("ShowMode", 0);
		}
	}

	void LevelUnLockManager()
	{
		Debug.Log(PlayerPrefs.GetInt ("LevelUnLocked"));
		// Each case enables the first N buttons, e.g. 3 unlocks buttons 0 to 2; a value of 0 or
		// above 5 hits the default and changes nothing.
		switch (PlayerPrefs.GetInt ("LevelUnLocked")) {
		
		case 1:
			levelButtons [0].interactable = true;
			break;

		case 2:
			levelButtons [0].interactable = true;
			levelButtons [1].interactable = true;
			break;

		case 3:
			levelButtons [0].interactable = true;
			levelButtons [1].interactable = true;
			levelButtons [2].interactable = true;
			break;

		case 4:
			levelButtons [0].interactable = true;
			levelButtons [1].interactable = true;
			levelButtons [2].interactable = true;
			levelButtons [3].interactable = true;
			break;

		case 5:
			levelButtons [0].interactable = true;
			levelButtons [1].interactable = true;
			levelButtons [2].interactable = true;
			levelButtons [3].interactable = true;
			levelButtons [4].interactable = true;
			break;

		default:
			break;
		}
	}

	void GameData() //初始化游戏存储数据
	{
		// GameInit guards this block so progress is seeded only once, and later launches keep the
		// saved unlock count.
		if (PlayerPrefs.GetInt ("GameInit") != 1) {
			PlayerPrefs.SetInt ("LevelUnLocked", 1);
			PlayerPrefs.SetInt ("ShowMode", 0);
			Debug.Log ("Game Init");
			PlayerPrefs.SetInt ("GameInit", 1);

		}
	}

	public void SetVolume()
	{
		// The slider value is written and saved at once, then read back to set
		// AudioListener.volume, which scales all audio.
		PlayerPrefs.SetFloat("GameSoundVolume", volume.value);
		PlayerPrefs.Save ();
		AudioListener.volume = PlayerPrefs.GetFloat("GameSoundVolume");
	}

	public void playButton()
	{
		ModeUi.SetActive (true);
	}

	public void Racingbutton()
	{
		PlayerPrefs.SetInt ("GameMode",0);
		EnviormentUi.SetActive (true);
	}

	public void DemolitionButton()
	{ 
		PlayerPrefs.SetInt ("GameMode", 0);
		leveltoload = "Arena";
		SceneManager.LoadScene ("Car_Selection");
	}

	public void SettingsButton()
	{
		Debug.Log("打开设置--------------" );
		// The callback is empty, so opening the settings panel does not wait on the ad.
		AdsManagerInfo.Instance.AddInsertScreenAds(()=>{
			
		});
		SettingsUi.SetActive (true);
	}

	public void QuitButton()
	{
		Quitui.SetActive (true);
	}
	
	public void CityButton()
	{
		// In career mode the level panel is shown instead of loading, and leveltoload is still set
		// so OnClickPlayCareer can load Car_Selection with it later.
		if (PlayerPrefs.GetInt ("GameMode") == 1) {
			EnviormentUi.SetActive(false);
			levelPanels.SetActive (true);
			leveltoload = "City";
	
		} else {
			leveltoload = "City";
			SceneManager.LoadScene ("Car_Selection");
		}
	}
	public void JungleButton()
	{
		if (PlayerPrefs.GetInt ("GameMode") == 1) {
			EnviormentUi.SetActive(false);
			levelPanels.SetActive (true);
			leveltoload = "Jungle";
			
		} else {
			leveltoload = "Jungle";
			SceneManager.LoadScene ("Car_Selection");
		}
	}

	public void ModeBack()
	{
		ModeUi.SetActive (false);
	}

	public void EnviormentBack()
	{
		EnviormentUi.SetActive (false);
	}

	public void SettingsBack() {
		SettingsUi.SetActive(false);	

	}

	public void StoreButton()
	{Debug.Log("打开商店--------------" );
		AdsManagerInfo.Instance.AddInsertScreenAds(()=>{
			
		});
		InappUI.SetActive(true);
		// GameObject.Find sees only active objects named Inapp; when none exists, inappScript is
		// activated behind a loading panel that stays up for 2 seconds.
		if (GameObject.Find ("Inapp") == null) {
			inappLoadingPanel.SetActive(true);
			inappScript.SetActive (true);
			// Invoke calls by method name, so renaming CloseInappLoading breaks this without a
			// compile error.
			Invoke ("CloseInappLoading", 2);
		}
	}

	void CloseInappLoading()
	{
		inappLoadingPanel.SetActive (false);
	}

	public void BackfromStore()
	{
		InappUI.SetActive (false);
	}

	public void quitYes()
	{
		Application.Quit();
	}
	public void Quitno()
	{
		Quitui.SetActive (false);
	}
	public void More()
	{
	}
	public void RateUs()
	{
	}
	public void Privacy()
	{
	}

	public void Buy_RemoveAds()
	{
		Purchaser.instace.BuyRemoveAds();
	}
	public void Buy_Bundle2000()
	{
		Debug.Log ("2000金币");
		AdsManagerInfo.Instance.BUY (() => {
			// The coins are added only if BUY runs this callback, e.g. a money value of 500
			// becomes 2500.
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 2000);
		},"1");
	}
	public void Buy_Bundle5000()
	{
		Debug.Log ("5000金币");
		AdsManagerInfo.Instance.BUY (() => {
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 5000);
			},"2");
	}
	public void Buy_Bundle10000()
	{
		Debug.Log ("10000金币");
		AdsManagerInfo.Instance.BUY (() => {
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 10000);
		},"3");
	}
	public void Buy_AllCars()
	{
		Purchaser.instace.BuyAllCars();
	}

	

	public void OnClickPromoCrazyTraffic()
	{
	}

	public void OnClickPromoTurbo()
	{
	}

	public void OnClickCareer()
	{
		PlayerPrefs.SetInt ("GameMode", 1);
		ModeUi.SetActive (false);
		EnviormentUi.SetActive (true);
	}

	public void OnClickCareerBack()
	{
		levelPanels.SetActive(false);
		ModeUi.SetActive (true);

	}


	//选择游戏关卡
	public void OnClickLevel(int Level)
	{
		// Stored first because LevelDetail reads the level back from PlayerPrefs, not from the
		// parameter.
		PlayerPrefs.SetInt ("CurrentLevel", Level);
		level_DetailLabel.gameObject.SetActive(true);
		play_Button.SetActive (true);
		LevelDetail ();
	}

	void LevelDetail()
	{
		// Levels 1 to 5 each have a goal text; any other level leaves the label showing its
		// previous text.
		switch (PlayerPrefs.GetInt ("CurrentLevel")) {
		case 1:
			
			level_DetailLabel.text ="ACHIEVE 6 CLOSE CALLS";
			break;
		case 2:
			level_DetailLabel.text = "MAINTAIN 80 SPEED FOR 15 SECONDS";
			break;
		case 3:
			level_DetailLabel.text = "ACHIEVE 1000 CASH";
			break;
		case 4:
			level_DetailLabel.text = "RUN FOR 2 KILOMETERS";
			break;
		case 5:
			level_DetailLabel.text = "ACHIEVE 10 CLOSE CALLS AND 3000 CASH IN 5 KILOMETERS DRIVE";
			break;
		default:
			break;
		}
	}
 



	public void OnClickPlayCareer()
	{
		// The chosen level reaches the next scene only through CurrentLevel and leveltoload.
		SceneManager.LoadScene ("Car_Selection");
	}





}
