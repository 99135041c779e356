/*
 * Java proxy that the Android activity calls with a message string; sendToUnity logs the string
 * and hands it to AdsManagerInfo.
 */
using UnityEngine;

public class ExActivityListener : AndroidJavaProxy
{
    public ExActivityListener() : base("com.quaterel.jsjbssc.ExActivityListener")
    {
    }

    /// <summary>
    /// 消息转发
    /// </summary>
    public void sendToUnity(string ss)
    {
        Debug.Log("=============="+ss);
        // Instance must already be set, which AdsManagerInfo.Awake does before it registers this
        // listener.
        AdsManagerInfo.Instance.ReceiveJavaMessage(ss);
    }
}
