/*
 * Shared game settings asset, loaded from the Resources asset TCS_Properties on the first Instance
 * access. It holds soundtrack and effect clips, the traffic layer name, speed and time tuning,
 * free-coin amounts and ad options, all read through the static Instance.
 */
using UnityEngine;

[System.Serializable]
public class TCS_Properties : ScriptableObject
{
    public static TCS_Properties instance;
    public static TCS_Properties Instance
    {
        get
        {
            if (instance == null)
                instance = Resources.Load("TCS_Properties") as TCS_Properties;

            return instance;
        }
    }

    public bool _1MMoneyForTesting;

    [Header("Soundtracks")]
    public AudioClip[] mainMenuClips;
    public AudioClip[] gameplayClipsFreeRoam;
    public AudioClip[] gameplayClipsHighway;

    [Header("Sound FX")]
    public AudioClip buttonClickAudioClip;
    public AudioClip nearMissAudioClip;
    public AudioClip labelSlideAudioClip;
    public AudioClip earnedCoin;
    public AudioClip energyBuzz;
    public AudioClip lowBattery;

    [Header("Other")]
    public string trafficCarsLayer;
    /// <summary>
    /// Speed in km/h at or above which overspeed coins accrue. Near misses need a speed strictly
    /// above it.
    /// </summary>
    public float minimumSpeedForOverSpeed = 60f;
    /// <summary>
    /// Applied to Time.timeScale when the main menu starts.
    /// </summary>
    public float timeScale = 1.2f;
    public int freeCoinsAmount = 1000;
    [Header("Unity Ads (Be sure your Unity Ads is enabled in your services. Window --> Services.)")]
    public bool useUnityAdsForContinueTheGame;
    public bool useUnityAdsForFreeCoins;
    public float coolDownTimeForSecondAd = 60f;
}
