/*
 * Bridges the game to an Android activity that shows ads and handles purchases, and reads remote
 * switches from a server. Awake stores the singleton and, when isOpen is set, gets the current
 * activity, registers an ExActivityListener and sends the one-time init command. Start then
 * launches RequestServer, which copies the server reply into static flags on Const. The show, hide
 * and buy methods each store a callback and send a JSON dictionary with a numeric cmd through
 * sendToNative. Replies come back through ExActivityListener into ReceiveJavaMessage, which runs
 * the stored success or fail callback once and then clears it.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AdsManagerInfo:MonoBehaviour
{
    private static AdsManagerInfo managerInfo;
    /// <summary>
    /// Each Awake overwrites this with the newest instance; ExActivityListener routes native
    /// replies through it.
    /// </summary>
    public static AdsManagerInfo Instance { get; set; }
    
    private AndroidJavaClass jc;
    /// <summary>
    /// jo is assigned only when isOpen was true in Awake, and the send methods check the same flag
    /// before using it.
    /// </summary>
    private AndroidJavaObject jo;

    /// <summary>
    /// Guards checkInit so the init command is sent at most once per instance.
    /// </summary>
    private bool hasInit = false;
    
    private bool isOpen;

    /// <summary>
    /// Single pending callbacks: each show, hide or buy call replaces the earlier one, and the
    /// receive methods clear them after one run.
    /// </summary>
    private event Action onRewardedSuccessful;
    private event Action onRewardedFail;

    void Awake()
    {
        Instance = this;
        UnityEngine.Debug.unityLogger.logEnabled = true;
        DontDestroyOnLoad(gameObject);
        if (isOpen)
        {
            // The Java side can reach Unity only through the listener registered below, whose
            // sendToUnity forwards into ReceiveJavaMessage.
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("setListener", new ExActivityListener());
            // This runs before Start launches RequestServer, so the exit field sent here carries
            // whatever Const.forceToExit holds at that moment.
            checkInit();
        }
	
    }
    /// <summary>
    /// Posts the game, platform and version ids as form fields, waits for the reply, and on success
    /// sets Const flags.
    /// </summary>
    public IEnumerator RequestServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", Const.GAME_ID);
        form.AddField("platid", Const.PLAT_ID);
        form.AddField("versionnumber", Const.VERSION_CODE);

        WWW www = new WWW(Const.SERVER_URL, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string jsonText = www.text;

            Debug.Log("==================="+jsonText);
            // The reply is decoded twice: Json.NET must yield a string, which the cast requires,
            // and LitJson then parses that inner text as the JSON object.
            JsonData jd = JsonMapper.ToObject((string)JsonConvert.DeserializeObject(jsonText));
            if (jd.ContainsKey("status"))
            {
                // The status value must be a string, because it is cast before conversion; for
                // example, "1" sets adShow and reads data, and any other number changes no flag.
                if (Convert.ToInt32((string)jd["status"]) == 1)
                {
                    Const.adShow = true;

                    if (jd.ContainsKey("data"))
                    {
                        // Re-parses data through ToJson to get a standalone JsonData object.
                        JsonData data =  JsonMapper.ToObject(jd["data"].ToJson());

                        // Each of the three keys is optional. A missing key leaves its Const flag
                        // unchanged, and a present key sets the flag true only when its status
                        // string converts to 1.
                        if (data.ContainsKey("1002"))
                        {
                            Const.permanent_banner = Convert.ToInt32((string)data["1002"]["status"])==1;
                        }

                        if (data.ContainsKey("1011"))
                        {
                            if (Convert.ToInt32((string)data["1011"]["status"]) == 1)
                            {
                                Const.forceToExit =  true;
                            }
                            else
                            {
                                Const.forceToExit =  false;
                            }
                        }

                        if (data.ContainsKey("1014"))
                        {
                            if (Convert.ToInt32((string)data["1014"]["status"]) == 1)
                            {
                                Const.autoVideo =  true;
                            }
                            else
                            {
                                Const.autoVideo =  false;
                            }
                        }
                    }
                }
            }

        }
        else
        {
            // On a network error the reply is only logged, and every Const flag keeps its current
            // value.
            Debug.Log(www.error);
        }
        
    }

    private void checkInit()
    {
        Debug.Log("=================================="+nameof(checkInit)+" "+hasInit);
        if (!hasInit)
        {
            hasInit = true;
            Dictionary<string,string> dic = new Dictionary<string, string>();
            // Sends cmd "2" with exit "1" or "0", depending on Const.forceToExit.
            dic.Add("cmd", Const.NATIVE_CMD_INIT_AD.ToString());
            dic.Add("exit",Const.forceToExit?"1":"0");
            sendToNative(dic);
        }
    }
     private void OnEnable(){
	}
    void Start()
    {
        LangMgr.Instance().init();
        // The request runs as a coroutine, so Start returns before the Const flags are filled.
        StartCoroutine(RequestServer());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayAdsVideo(Action onSuccessful)
    {
        if (!isOpen)
        {
            return;
        }
        // The callback is stored, not run; it fires later when a close message with flag "1"
        // arrives from native.
        onRewardedSuccessful = onSuccessful;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_SHOW_VIDEO.ToString());

        sendToNative(dic);
    }

    public void BUY(Action onSuccessful,string id)
    {
        if (!isOpen)
        {
            return;
        }
        // A purchase reports success through the same slot, so it replaces any pending video
        // callback.
        onRewardedSuccessful = onSuccessful;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_SHOW_BUY.ToString());
        dic.Add("id", id);

        sendToNative(dic);
    }
    

    public void PlayAdsVideoFail(Action onFail)
    {
        if (!isOpen)
        {
            return;
        }

        // Only the fail slot is set. ReceiveJavaMessage runs it only for an interstitial close
        // whose flag is not "1".
        onRewardedFail = onFail;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_SHOW_VIDEO_FAIL.ToString());

        sendToNative(dic);
    }

    public void AddInsertScreenAds(Action onSuccessful)
    {
        if (!isOpen)
        {
            return;
        }
        onRewardedSuccessful = onSuccessful;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_SHOW_INTERSTITIAL.ToString());

        sendToNative(dic);
    }
    
    public void ShowBanner(Action onSuccessful)
    {
        if (!isOpen)
        {
            return;
        }
        // Showing or hiding a banner also overwrites onRewardedSuccessful, which drops any
        // callback still pending from a video or purchase.
        onRewardedSuccessful = onSuccessful;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_SHOW_BANNER.ToString());

        sendToNative(dic);
    }
    public void HideBanner(Action onSuccessful)
    {
        if (!isOpen)
        {
            return;
        }
        onRewardedSuccessful = onSuccessful;
        Dictionary<string,string> dic = new Dictionary<string, string>();
        dic.Add("cmd", Const.CMD_HIDE_BANNER.ToString());

        sendToNative(dic);
    }
    
    

    /// <summary>
    /// Serialises the dictionary to a flat JSON object, such as {"cmd":"6"} for PlayAdsVideo, and
    /// passes it to the activity's receiveUnityMessage.
    /// </summary>
    private void sendToNative(Dictionary<string,string> dic)
    {
        jo.Call("receiveUnityMessage",JsonConvert.SerializeObject(dic));
    }
    
    void ReceiveVideoReward()
    {
        
        if (onRewardedSuccessful != null)
        {
            onRewardedSuccessful();
        }

        // Clearing after the call means one native message triggers the callback at most once; a
        // repeat message finds null and does nothing.
        onRewardedSuccessful = null;
    }
    void ReceiveVideoFail()
    {
        
        if (onRewardedFail != null)
        {
            onRewardedFail();
        }

        onRewardedFail = null;
    }

    /// <summary>
    /// Expects a flat JSON object of strings. For example, {"cmd":"9","flag":"0"} runs the fail
    /// callback, {"cmd":"8","flag":"1"} runs the success one, and other cmd values are ignored.
    /// </summary>
    public void ReceiveJavaMessage(string mes)
    {
        Dictionary<string, string> res = JsonConvert.DeserializeObject<Dictionary<string, string>>(mes);
        if (res == null)
        {
            Debug.Log("======================"+nameof(ReceiveJavaMessage)+" erro " + mes);
            return;
        }

        string value;
        if (res.TryGetValue("cmd", out value))
        {
            // int.Parse throws on a non-numeric cmd, so the message must carry a plain integer
            // string.
            int cmd = int.Parse(value);
            switch (cmd)
            {
                case Const.CMD_CLOSE_VIDEO:
                    string flag;
                    // A missing flag leaves the value null, which counts as not "1", so a video
                    // close without flag "1" runs no callback.
                    res.TryGetValue("flag", out flag);
                    if (flag == "1")
                    {
                        ReceiveVideoReward();
                    }
                    break;
                // Unlike a video close, an interstitial close with any flag other than "1" runs
                // the fail callback.
                case Const.CMD_CLOSE_INTERSTITIAL:
                     res.TryGetValue("flag", out flag);
                     if (flag == "1")
                     {
                         ReceiveVideoReward();
                     }
                     else
                     {
                         ReceiveVideoFail();
                     }

                    break;
            }
           
        }
        res.Clear();
    }
    
}

/// <summary>
/// Holds the command codes exchanged with the native side and static settings. The fields are
/// static, so their values last for the whole process.
/// </summary>
public class Const:MonoBehaviour
{
    public const int NATIVE_CMD_INIT = 1;
	public const int NATIVE_CMD_INIT_AD = 2;
	public const int NATIVE_CMD_HIDE_COVER = 3;
	public const int NATIVE_CMD_VIBRATE = 4;
	public const int NATIVE_CMD_SHOW_MORE = 5;

	public const int CMD_SHOW_VIDEO = 6;
	public const int CMD_SHOW_VIDEO_FAIL = -6;
	
	public const int CMD_SHOW_INTERSTITIAL = 7;
	
	/// <summary>
	/// These two are the codes ReceiveJavaMessage handles when they arrive from native.
	/// </summary>
	public const int CMD_CLOSE_VIDEO = 8;
	public const int CMD_CLOSE_INTERSTITIAL = 9;

	public const int CMD_SHOW_BANNER = 10;
	public const int CMD_HIDE_BANNER = 11;
	public const int CMD_SHOW_BUY = 12;

	public const string FLAG = "flag";
	public const string FLAG_TRUE = "1";
	public const string FLAG_FALSE = "0";

	public const int GAME_ID = 1020;
	public const int PLAT_ID = 1117;
	public const int VERSION_CODE = 1100;
	public const string SERVER_URL = "https://game.example/s/SwitchingState.aspx";

	/// <summary>
	/// Of these fields, RequestServer writes adShow, permanent_banner, forceToExit and autoVideo.
	/// </summary>
	public static bool adShow = false;
	public static bool permanent_banner = false;
	public static bool inference_status = false;
	public static bool little_native_ad = false;
	public static bool box_status = false;
	public static bool table_screen = false;
	public static int table_screen_rate = 50;
	public static int interstitialRate = 0;
	public static int notchHeight = 0;
	public static bool forceToExit = false;
	public static bool excludeForce = true;
	public static bool autoVideo = false;
}
