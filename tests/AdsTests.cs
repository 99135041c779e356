/*
 * Covers the ad switches that a launch fetches from a server, the handling of native messages, the
 * single ads manager, and whether ad offers show. LaunchAgainst points GAME_SERVER at a loopback
 * port and relaunches, either against a local SwitchServer or against a port that nothing listens
 * on. The outcome is judged by the Const switches and the log afterwards.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Binding to port 0 lets the system choose an unused loopback port. The port is read back and
    /// the listener is stopped at once, so SwitchServer can then bind it, or a request to it with
    /// nothing listening is refused.
    /// </summary>
    static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    // A new launch whose switch request goes to 127.0.0.1:port, from switches that all differ from
    // what the switch server sends.
    static void LaunchAgainst(int port)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        Const.adShow = Const.permanent_banner = Const.autoVideo = false;
        Const.forceToExit = true;
        // The finally clears GAME_SERVER even when Relaunch throws, so later launches do not aim
        // at this port.
        try { Relaunch(); }
        finally { Environment.SetEnvironmentVariable("GAME_SERVER", null); }
    }

    [Fact]
    public void TheSwitchServersReplySetsTheAdSwitches()
    {
        int port = FreePort();
        HttpListener server = SwitchServer.Start(port);
        // The server is stopped in the finally so the port is released even when the launch fails.
        // The asserts run after the stop because the reply was already applied during the launch.
        try { LaunchAgainst(port); }
        finally { server.Stop(); }
        Assert.True(Const.adShow);
        Assert.True(Const.permanent_banner);
        Assert.False(Const.forceToExit);
        Assert.True(Const.autoVideo);
    }

    [Fact]
    public void AFailedRequestKeepsTheSwitches()
    {
        // No server listens on this port, so the request is refused and each switch keeps the
        // value LaunchAgainst gave it: adShow false, permanent_banner false, forceToExit true.
        LaunchAgainst(FreePort());
        Assert.False(Const.adShow);
        Assert.False(Const.permanent_banner);
        Assert.True(Const.forceToExit);
        Assert.True(Logged("Connection refused"));
    }

    [Fact]
    public void NativeRepliesReachTheManagerWhileAdAndBuyCommandsStayClosed()
    {
        bool rewarded = false;
        // Both calls register a callback that sets rewarded. After the cmd 8 and cmd 9 replies,
        // rewarded must still be false, so neither callback ran.
        AdsManagerInfo.Instance.PlayAdsVideo(() => rewarded = true);
        AdsManagerInfo.Instance.BUY(() => rewarded = true, "1");
        var listener = new ExActivityListener();
        listener.sendToUnity("{\"cmd\":\"8\",\"flag\":\"1\"}");
        listener.sendToUnity("{\"cmd\":\"9\",\"flag\":\"1\"}");
        Assert.True(Logged("{\"cmd\":\"9\",\"flag\":\"1\"}"));
        Assert.False(rewarded);
        Assert.False(Logged("AndroidJavaObject"));
    }

    [Fact]
    public void BadNativeRepliesAreLoggedOrRefused()
    {
        var listener = new ExActivityListener();
        // Three cases are expected. A "null" payload is logged with its own message. A reply with
        // no cmd, or with the unknown cmd 99, passes without throwing. A non-numeric cmd throws
        // FormatException.
        listener.sendToUnity("null");
        Assert.True(Logged("ReceiveJavaMessage erro null"));
        listener.sendToUnity("{\"flag\":\"1\"}");
        listener.sendToUnity("{\"cmd\":\"99\"}");
        Assert.Throws<FormatException>(() => listener.sendToUnity("{\"cmd\":\"video\"}"));
    }

    [Fact]
    public void OneAdsManagerLastsAndTheRewardedVideoPaysMoney()
    {
        Ads_Manager first = Ads_Manager.Instance;
        Run("click playButton", "click Racingbutton", "click CityButton", "click BackButton", "wait 0.1");
        // A second manager is added after moving through the menus. After a short wait the first
        // instance must remain and exactly one object may carry Ads_Manager.
        new GameObject("SecondAdsManager").AddComponent<Ads_Manager>();
        Run("wait 0.1");
        Assert.Same(first, Ads_Manager.Instance);
        Assert.Single(Host.Objects, o => o.GetComponent<Ads_Manager>() != null);

        Ads_Manager.Instance.ShowUnityRewardedVideoAd();
        // One rewarded video is expected to leave exactly 10000 money in PlayerPrefs.
        Assert.Equal(10000, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void AdOffersHideWhenTheirAdsAreOffOrTheGameIsOffline()
    {
        Drive();
        Assert.False(Shown("FreeCoins"));

        // The property is shared across tests, so the finally puts it back to false. The game is
        // relaunched with the setting on, and the offer still stays hidden while the connection
        // check reports no connection.
        TCS_Properties.Instance.useUnityAdsForFreeCoins = true;
        try
        {
            Relaunch();
            Drive();
            Assert.False(Shown("FreeCoins"));
            Assert.False(Obj("CheckInternetConnection").GetComponent<TCS_CheckInternetConnection>().hasConnection);
        }
        finally { TCS_Properties.Instance.useUnityAdsForFreeCoins = false; }
    }
}
