using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TCS_MenuHandlerMainMenu : MonoBehaviour
{
    public enum GameType
    {
        freeRoamMode,
        highwayMode,
        arenaMode
    }

    private GameType _gameType;
    private static TCS_MenuHandlerMainMenu _Instance;
    public static TCS_MenuHandlerMainMenu Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType<TCS_MenuHandlerMainMenu>();

            return _Instance;
        }
    }

    [Header("UI Texts")]
    public Text coinsText;
    public Text priceText;

    [Header("UI Menus")]
    public GameObject backgroundMenu;
    public GameObject entranceMenu;
    public GameObject optionsMenu;
    public GameObject graphicsMenu;
    public GameObject gameTypeMenu;
    public GameObject selectVehicleMenu;
    public GameObject showroom;
    public GameObject freeRideStagesMenu;
    public GameObject parkingStagesMenu;
    public GameObject getCoinsMenu;
    public GameObject loadingMenu;

    [Header("UI Buttons")]
    public GameObject selectButton;
    public GameObject cantSelectThisVehicle;
    public GameObject buyThisVehicle;

    [Header("UI Bools")]
    public bool optionsMenuOn;
    public bool graphicsMenuOn;
    public bool showroomMenuOn;
    public bool soundsOn;

    [Header("UI Sprites")]
    public Image soundSprite;
    public Sprite soundsONSprite;
    public Sprite soundsOFFSprite;

    public GameObject showroomCamera;
    public Transform spawnTransform;
    internal int vehicleIndex = 0;
    private List<GameObject> spawnedPlayerVehicles = new List<GameObject>();

    public int playerCoins
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerCoins");
        }
    }

    void Start()
    {
#if UNITY_WSA || UNITY_PSP || UNITY_WINRT || UNITY_WII || UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX || UNITY_STANDALONE || UNITY_IPHONE || UNITY_IPHONE_6 || UNITY_ANDROID

        Time.timeScale = TCS_Properties.Instance.timeScale;
        Application.targetFrameRate = 50;
        showroomCamera.SetActive(false);

        vehicleIndex = PlayerPrefs.GetInt("SelectedVehicleIndex");

        if (TCS_Properties.Instance._1MMoneyForTesting)
            PlayerPrefs.SetInt("PlayerCoins", 100000);

        if (!PlayerPrefs.HasKey("PlayerCoins"))
            PlayerPrefs.SetInt("PlayerCoins", 0);

        if (!PlayerPrefs.HasKey("PlayerVolume"))
        {
            PlayerPrefs.SetInt("PlayerVolume", 0);
            soundsOn = true;
        }
        else
        {
            if (PlayerPrefs.GetInt("PlayerVolume") == 0)
            {
                AudioListener.volume = 1;
                soundSprite.sprite = soundsONSprite;
                soundsOn = true;
            }
            else
            {
                AudioListener.volume = 0;
                soundSprite.sprite = soundsOFFSprite;
                soundsOn = false;
            }
        }

        for (int i = 0; i < TCS_PlayerVehicles.Instance.vehicles.Length; ++i)
        {
            GameObject obj = Instantiate(TCS_PlayerVehicles.Instance.vehicles[i].vehicle.gameObject, spawnTransform.transform.position, spawnTransform.transform.rotation);
            obj.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            obj.SetActive(false);
            spawnedPlayerVehicles.Add(obj);
        }
#endif
    }
    void Update()
    {
        DisplayingUI();
    }

    ///Bütün menüler buraya girer constantlarda açılan her şey kapatılmış olur aktif edilen menu hariç.
    public void EnableMenu(GameObject activeMenu)
    {
        entranceMenu.SetActive(false);
        optionsMenu.SetActive(false);
        graphicsMenu.SetActive(false);
        gameTypeMenu.SetActive(false);
        selectVehicleMenu.SetActive(false);
        freeRideStagesMenu.SetActive(false);
        parkingStagesMenu.SetActive(false);
        getCoinsMenu.SetActive(false);
        loadingMenu.SetActive(false);

        activeMenu.SetActive(true);
    }

    public void OptionsMenu()
    {
        if (!optionsMenuOn)
        {
            optionsMenu.SetActive(true);
            optionsMenuOn = true;
            graphicsMenu.SetActive(false);
            graphicsMenuOn = false;
        }
        else
        {
            optionsMenu.SetActive(false);
            optionsMenuOn = false;
        }
    }

    public void GraphicsMenu()
    {
        if (!graphicsMenuOn)
        {
            graphicsMenu.SetActive(true);
            graphicsMenuOn = true;
            optionsMenu.SetActive(false);
            optionsMenuOn = false;
        }
        else
        {
            graphicsMenu.SetActive(false);
            graphicsMenuOn = false;
        }
    }

    public void EnableSound()
    {
        if (PlayerPrefs.GetInt("PlayerVolume") == 0)
        {
            PlayerPrefs.SetInt("PlayerVolume", 1);
            AudioListener.volume = 0;
            soundSprite.sprite = soundsOFFSprite;
            soundsOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("PlayerVolume", 0);
            AudioListener.volume = 1;
            soundSprite.sprite = soundsONSprite;
            soundsOn = true;
        }
    }

    public void EnableBackground()
    {
        backgroundMenu.SetActive(true);
    }

    public void DisableBackground()
    {
        backgroundMenu.SetActive(false);
    }

    public void ShowroomMenu()
    {
        if (!showroomMenuOn)
        {
            showroom.SetActive(true);
            showroomMenuOn = true;
            showroomCamera.SetActive(true);
            SpawnCar();
        }
        else
        {
            showroom.SetActive(false);
            showroomMenuOn = false;
            showroomCamera.SetActive(false);
        }
    }

    public void SelectCar()
    {
        PlayerPrefs.SetInt("SelectedVehicleIndex", vehicleIndex);
    }

    public void SelectScene(string selectedLevelIndex)
    {
        PlayerPrefs.SetString("SceneIndex", selectedLevelIndex);
    }

    public void SelectMode(int selectedModeIndex)
    {
        PlayerPrefs.SetInt("ModeIndex", selectedModeIndex);

        switch (selectedModeIndex)
        {
            case 0:
                _gameType = GameType.freeRoamMode;
                break;
            case 1:
                _gameType = GameType.highwayMode;
                break;
            case 2:
                _gameType = GameType.arenaMode;
                break;
            default:
                break;
        }
    }

    public void StartScene()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("SceneIndex"));
    }

    public void DisplayingUI()
    {
        if (coinsText.text != playerCoins.ToString())
            coinsText.text = playerCoins.ToString();
    }

    public void LowGraphics()
    {
        QualitySettings.SetQualityLevel(0);
    }

    public void MedGraphics()
    {
        QualitySettings.SetQualityLevel(1);
    }

    public void HighGraphics()
    {
        QualitySettings.SetQualityLevel(2);
    }

    public void EarnVirtualItem(bool successful)
    {
        if (successful)
            PlayerPrefs.SetInt("PlayerCoins", playerCoins + 1500);
    }

    #region ShowRoom

    public void SpawnCar()
    {
        for (int i = 0; i < spawnedPlayerVehicles.Count; ++i)
            spawnedPlayerVehicles[i].SetActive(false);

        spawnedPlayerVehicles[vehicleIndex].SetActive(true);
        buyThisVehicle.SetActive(false);
        selectButton.SetActive(true);
        cantSelectThisVehicle.SetActive(false);

        if (PlayerPrefs.HasKey("OwnedCarIndex" + vehicleIndex.ToString()) || TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].unlocked)
        {
            if (_gameType == GameType.arenaMode && !TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].selectableForArena)
            {
                cantSelectThisVehicle.SetActive(true);
                selectButton.SetActive(false);
            }
            if (_gameType == GameType.highwayMode && !TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].selectableForHighway)
            {
                cantSelectThisVehicle.SetActive(true);
                selectButton.SetActive(false);
            }

            buyThisVehicle.SetActive(false);
        }
        else
        {
            buyThisVehicle.SetActive(true);
            selectButton.SetActive(false);
            cantSelectThisVehicle.SetActive(false);
            priceText.text = TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].price.ToString();
        }
    }

    public void positiveCarIndex()
    {
        if (vehicleIndex < spawnedPlayerVehicles.Count - 1)
        {
            vehicleIndex++;
        }
        else
        {
            vehicleIndex = 0;
        }

        SpawnCar();
    }

    public void negativeCarIndex()
    {
        if (vehicleIndex > 0)
        {
            vehicleIndex--;
        }
        else
        {
            vehicleIndex = spawnedPlayerVehicles.Count - 1;
        }

        SpawnCar();
    }

    public void BuyVehicle()
    {
        if (this.playerCoins >= TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].price)
        {
            PlayerPrefs.SetInt("OwnedCarIndex" + vehicleIndex.ToString(), 1);
            // Subtracts Car Price From User Wallet
            PlayerPrefs.SetInt("PlayerCoins", this.playerCoins - (int)TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].price);
            SpawnCar();
        }
        else
        {
            // Let User Know To Keep Playing To Earn Coins
            TCS_Error.Instance.ShowError("You have to earn " + (TCS_PlayerVehicles.Instance.vehicles[vehicleIndex].price - this.playerCoins).ToString() + " tokens too. Or you can buy tokens from here!", TCS_Error.ErrorType.NotEnoughCoins);
        }
    }
    #endregion

    public void Exit()
    {
        Application.Quit();
    }
}
