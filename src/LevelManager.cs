/*
 * Start stores the static instance and starts a coroutine that finds the player after 0.2 s and
 * records its start position. It then shows the goal text only in GameMode 1. Update turns the
 * player's forward z travel into meters. Once the gameplay handler reports started, Update runs
 * the checker for the saved level. A checker that succeeds disables the car by SendMessage, ends
 * the run as a win and starts GameWinDelay, which shows the panel, pays the coins and unlocks the
 * next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the distance driven. In GameMode 1 it also checks the goal of the saved CurrentLevel every
/// frame while the run goes on.
/// </summary>
public class LevelManager : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Set in Start, so it is null until this component's Start has run.
    /// </summary>
    public static LevelManager instance;

    /// <summary>
    /// Read by the level 1 and level 5 checks; nothing in this class changes it.
    /// </summary>
    public int levelCloseCallCounter;

    /// <summary>
    /// Seconds still to hold for level 2; it is reset to 15 whenever the speed drops.
    /// </summary>
    private float counter = 15;
    public Text speedCounterLabel;
    public Text kiloMeterLabel;

    public GameObject gameWinPanel;

    public Text level_DetailLabel;
    public Text level_WinLabel;

    Vector3 startPosition;
    GameObject player;
    float meters;

    /// <summary>
    /// True from Start until the first payout in GameWinDelay, so coins are added to money once per
    /// scene load.
    /// </summary>
    bool once = false;


    #endregion

    void Start()
    {
        instance = this;

        StartCoroutine(GetPlayer());

        if (PlayerPrefs.GetInt("GameMode") == 1)
        {
            LevelDetail();
        }
        else
        {
            level_DetailLabel.gameObject.SetActive(false);
        }

        once = true;
    }

    void Update()
    {
        if (player != null)
        {
            // Only the z axis counts, so sideways drift is ignored. Example: 1234 m forward shows
            // "1.2".
            meters = player.transform.position.z - startPosition.z;
            kiloMeterLabel.text = (meters / 1000f).ToString("0.0");
        }

        if (PlayerPrefs.GetInt("GameMode") == 1 && player != null && TCS_GameplayHandler.Instance.gameStarted)
        {
            LevelController();
        }
    }

    IEnumerator GetPlayer()
    {
        yield return new WaitForSeconds(.2f);
        // FindObjectOfType must find a TCS_PlayerHandler within 0.2 s; otherwise .gameObject
        // throws.
        if (!player)
        {
            player = FindObjectOfType<TCS_PlayerHandler>().gameObject;
        }

        startPosition = player.transform.position;
    }

    void LevelController()
    {
        // A CurrentLevel outside 1 to 5 runs no check.
        switch (PlayerPrefs.GetInt("CurrentLevel"))
        {
            case 1:
                Level1Checker();
                break;
            case 2:
                Level2Checker();
                break;
                case 3:
                    Level3Checker();
                    break;
                case 4:
                    Level4Checker();
                    break;
            case 5:
                Level5Checker();
                break;
    }
}

void Level1Checker()
    {
        if (levelCloseCallCounter >= 6)
        {
            player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);

            StartCoroutine(GameWinDelay());
        }
    }

    void Level2Checker()
    {
        // Above speed 80 the counter falls each frame, and the label shows it rounded, for example
        // 12.6 as "13". Once it drops below 0, after about 15 s, the run is won. At 80 or below,
        // the else branch hides the label and restores 15.
        if (player.GetComponent<RCC_CarControllerV3>().speed > 80)
        {
            if (counter >= 0)
            {
                counter -= Time.deltaTime;
                speedCounterLabel.gameObject.SetActive(true);
                speedCounterLabel.text = counter.ToString("00");
            }
            else
            {
                player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
                player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
                TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);

                StartCoroutine(GameWinDelay());
            }
        }

        else if (player.GetComponent<RCC_CarControllerV3>().speed < 85)
        {
            speedCounterLabel.text = null;
            speedCounterLabel.gameObject.SetActive(false);
            counter = 15;
        }
    }

    void Level3Checker()
    {
        // Strictly more than 1000 coins is needed; exactly 1000 does not win.
        if (player.GetComponent<TCS_PlayerHandler>().totalCoins > 1000)
        {
            player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);

            StartCoroutine(GameWinDelay());
        }
    }

    void Level4Checker()
    {
        if (meters >= 2000)
        {
            player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);

            StartCoroutine(GameWinDelay());
        }
    }

    void Level5Checker()
    {
        // Before 5000 m, the run is won with both 10 close calls and more than 3000 coins. Past
        // 5000 m it ends as GameOver with no win panel. Exactly 5000 meets neither branch.
        if (meters < 5000)
        {
            if (levelCloseCallCounter >= 10 && player.GetComponent<TCS_PlayerHandler>().totalCoins > 3000)
            {
                player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
                player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
                TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);

                StartCoroutine(GameWinDelay());
            }
        }
        else if (meters > 5000)
        {
            player.gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            player.gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
                TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
        }
    }

    /// <summary>
    /// Win checks stop once GameOver has ended the run, so this starts once a run. The once flag
    /// keeps the coin payout to one.
    /// </summary>
    IEnumerator GameWinDelay()
    {
        Debug.Log("游戏胜利--------------");
        AdsManagerInfo.Instance.PlayAdsVideo(() => { });
        yield return new WaitForSeconds(2);
        gameWinPanel.SetActive(true);
        // Shows the coins from this run, whether or not they were already paid.
        level_WinLabel.text = player.GetComponent<TCS_PlayerHandler>().totalCoins.ToString();
        if(once == true)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + player.GetComponent<TCS_PlayerHandler>().totalCoins);
            once = false;
        }

        // Example: unlocked 3 while finishing level 3 gives 4. Replaying level 2 with 4 unlocked
        // changes nothing, and the value never passes 5.
        if (PlayerPrefs.GetInt("LevelUnLocked") <= PlayerPrefs.GetInt("CurrentLevel") && PlayerPrefs.GetInt("LevelUnLocked") < 5)
        {
            PlayerPrefs.SetInt("LevelUnLocked", PlayerPrefs.GetInt("LevelUnLocked") + 1);
        }
    }

    void LevelDetail()
    {
        switch (PlayerPrefs.GetInt("CurrentLevel"))
        {
            case 1:
                level_DetailLabel.text = "ACHIEVE 6 CLOSE CALLS";
                break;
            case 2:
                level_DetailLabel.text = "MAINTAIN 80 SPEED\n FOR 15 SECONDS";
                break;
            case 3:
                level_DetailLabel.text = "ACHIEVE 1000 CASH";
                break;
            case 4:
                level_DetailLabel.text = "RUN FOR 2 KILOMETERS";
                break;
            case 5:
                level_DetailLabel.text = "ACHIEVE 10 CLOSE CALLS\n AND 3000 CASH\n IN 5 KILOMETERS DRIVE";
                break;
        }
    }

    /// <summary>
    /// Levels 1 to 4 advance CurrentLevel and reload this scene in GameMode 1. After level 5 it
    /// loads MainMenu instead, and because LoadScene completes on a later frame, ShowMode is still
    /// saved.
    /// </summary>
    public void OnClickNext()
    {
        if (PlayerPrefs.GetInt("CurrentLevel") < 5)
        {
            
            PlayerPrefs.SetInt("GameMode", 1);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
            PlayerPrefs.SetInt("ShowMode", 1);
        }

    }
    
}
