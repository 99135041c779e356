/*
 * Persistent singleton for ad calls: the first instance survives scene loads, and any later copy
 * destroys its own GameObject. Most methods have empty bodies. The ones with behaviour are the
 * initialization check, the reachability test, Show_Unity (gated by the AdsRemoved preference) and
 * the rewarded handler, which adds to the money preference.
 */
using System;
using UnityEngine;

public class Ads_Manager : MonoBehaviour
{
    public static Ads_Manager Instance;

    [SerializeField]
    bool enableTestMode;

    private bool isInternet;

    private bool isAdInitialized;
    private string appID = "c8";
    private string interstitialID = "c0";
    private string unityAdID = "14";

    void Awake()
    {
        // This is set before the duplicate check, so even a copy that is about to be destroyed
        // applies it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The first call starts InitializeAds and returns false. InitializeAds sets the flag, so later
    /// calls return true.
    /// </summary>
    bool CheckInitialization()
    {
        if (isAdInitialized)
        {
            isAdInitialized = true;
            return isAdInitialized;
        }
        else
        {
            isAdInitialized = false;
            InitializeAds();
            return false;
        }
    }

    /// <summary>
    /// Returns true for carrier or local-area reachability and false when NotReachable, caching the
    /// result in isInternet.
    /// </summary>
    public bool IsInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            isInternet = true;
            return isInternet;
        }
        else
        {
            isInternet = false;
            return isInternet;
        }
    }

    // Use this for initialization
    void Start()
    {
        isAdInitialized = false;
    }

    void InitializeAds()
    {
        // The flag is set before the calls, so initialization stays marked done even if an
        // exception is swallowed by the catch below.
        isAdInitialized = true;
        try
        {
            InitUnityAds();
            RequestInterstitial();

        }
        catch (Exception)
        {
        }
    }

    void SetFalse() { }


    void RequestBanner()
    {

    }
    void RequestLargeBanner()
    {

    }
    public void ShowSmallAdmobBanner()
    {

    }

    public void HideSmallAdmobBanner()
    {

    }

    public void ShowLargeAdmobBanner()
    {

    }

    public void HideLargeAdmobBanner()
    {

    }
    public void DestroySmallBanner()
    {

    }

    public void DestroyLargeBanner()
    {

    }

    void RequestInterstitial()
    {

    }

    public void ShowInterstitial()
    {
        
    }

    public void HandleAdLoaded(object sender, EventArgs args) { }

    public void HandleAdLeftApplication(object sender, EventArgs args) { }

    public void HandleInterstitialLoaded(object sender, EventArgs args) { }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {

    }


    public void HandleInterstitialLeftApplication(object sender, EventArgs args) { }
    

    public void InitUnityAds()
    {

    }
    public bool isUnityRewardedAvailable()
    {
        // Reports a rewarded ad as available regardless of state.
        return true;
    }

    public void ShowUnityVideoAd()
    {

    }

    public void ShowUnityRewardedVideoAd()
    {
        // Grants 10000 "money", the game's wallet, straight away. A missing key reads as 0, so the
        // first grant gives 10000.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 10000);
    }

    public void Show_Unity()
    {
        // An unset AdsRemoved reads as 0 and lets the ad show; any other stored value skips it.
        if(PlayerPrefs.GetInt("AdsRemoved") == 0)
        {
            ShowUnityVideoAd();
        }
    }
    public void Show_Unity_Admob()
    {
    

    }
    void OnApplicationQuit()
    {
        
    }
    
}
