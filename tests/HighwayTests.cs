/*
 * Covers the quick race highway mode. Each test drives in with the throttle held, then moves the
 * player, traffic or pickups by hand. It checks spawning and the HUD, road, traffic and coin
 * pooling, scoring, the ways a run ends, continue, pause, options, the camera and road bending.
 * Traffic collects every traffic controller among the host objects, inactive pooled ones included.
 * Place activates one of them and sets its position and velocity, so a near miss or a crash can be
 * staged at a known distance ahead of the player.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

public class HighwayTests : GameTest
{
    static TCS_TrafficCarController[] Traffic()
    {
        // Host.Objects also holds inactive objects, which is why callers filter on activeSelf when
        // they need only cars in play.
        return Host.Objects.Select(o => o.GetComponent<TCS_TrafficCarController>()).Where(t => t != null).ToArray();
    }

    static void Place(Component c, float x, float z, Vector3 velocity)
    {
        // Activating first lets a pooled car that is switched off take part; y 0.7 is the same
        // height the tests use for pickups.
        c.gameObject.SetActive(true);
        c.transform.position = new Vector3(x, 0.7f, z);
        c.GetComponent<Rigidbody>().velocity = velocity;
    }

    [Fact]
    public void TheSavedCarSpawnsWithControlAndTheHudAndCameraFollowIt()
    {
        // The Jungle run spawns the saved default car, the Beetle, in the lane at x 2 with its low
        // beams on.
        TCS_PlayerHandler player = Drive("JungleButton");
        RCC_CarControllerV3 car = player.GetComponent<RCC_CarControllerV3>();
        Assert.Equal("Beetle(Clone)", player.name);
        Assert.Equal(2f, player.transform.position.x, 3);
        Assert.True(car.canControl);
        Assert.True(car.lowBeamHeadLightsOn);
        // Both play counters start at 1 on a first drive.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPlays"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalHighwayPlays"));
        Run("wait 3");
        Assert.True(player.transform.position.z > 30f);
        // The vehicle camera trails the car by 5 m along z, to one decimal.
        Assert.Equal(player.transform.position.z - 5f, Obj("VehicleCamera").transform.position.z, 1);
        // The HUD formats speed with "00", so a speed of 7 shows as "07".
        Assert.Equal(car.speed.ToString("00"), Text("Speed"));
        Assert.True(Obj("EnergyBar").GetComponent<Slider>().value < 1f);
        Assert.NotEqual("0.0", Text("Kilometers"));
        Assert.Equal(player.totalCoins.ToString(), Text("Points"));
    }

    [Fact]
    public void RoadTrafficAndCoinsAreMovedAheadOfThePlayer()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 10");
        float z = player.transform.position.z;
        Assert.True(z > 400f);
        // Every road piece is at most 100 m behind the player, so pieces left behind have been
        // moved forward.
        Assert.All(Find<TCS_RoadPooling>().roads, road => Assert.True(z - road.position.z <= 100f));
        TCS_TrafficCarController[] active = Traffic().Where(t => t.gameObject.activeSelf).ToArray();
        Assert.NotEmpty(active);
        Assert.All(active, t =>
        {
            // Every active car lies between 15 m behind and 150 m ahead, in one of the lanes at
            // -4, 0 or 4. Each moves forward at 1 m/s or more, but at least 1 m/s slower than the
            // player.
            Assert.InRange(t.transform.position.z, z - 15f, z + 150f);
            Assert.Contains(t.transform.position.x, new[] { -4f, 0f, 4f });
            Assert.InRange(t.GetComponent<Rigidbody>().velocity.z, 1f, player.GetComponent<Rigidbody>().velocity.z - 1f);
        });
        Assert.All(Find<TCS_CoinsPooling>().pooledObjects, coin => Assert.True(coin.transform.position.z > z - 20f));

        // A coin placed 30 m ahead in the player's lane is collected, so it switches off within
        // three seconds.
        GameObject ahead = Find<TCS_CoinsPooling>().pooledObjects[0];
        ahead.transform.position = new Vector3(player.transform.position.x, 0.7f, player.transform.position.z + 30f);
        Assert.True(WaitUntil(() => !ahead.activeSelf, 3f));
    }

    [Fact]
    public void PickupsNearMissesAndOverSpeedCoinsScore()
    {
        TCS_PlayerHandler player = Drive();
        // Halving the energy shows the battery pickup refills it: after pickup it is above 75.
        player.totalEnergy = 50f;
        Assert.True(WaitUntil(() => !Shown("Battery"), 5f));
        Assert.True(player.totalEnergy > 75f);
        Assert.True(WaitUntil(() => !Shown("500 Coins"), 5f));
        Assert.Equal(675, PlayerPrefs.GetInt("totalmoney"));
        Assert.True(WaitUntil(() => Text("CloseCalls") != "", 10f));
        Assert.StartsWith("+", Text("ViewportPoints"));

        // At speed overSpeedCoins grows. Braking with the reverse axis drops it to zero, and the
        // wait keeps its last non-zero value in banked. The viewport shows "+banked", and at least
        // that much has been added to totalCoins.
        int before = player.totalCoins, banked = 0;
        Assert.True(player.overSpeedCoins > 0);
        Run("axis Vertical -1");
        Assert.True(WaitUntil(() => { if (player.overSpeedCoins == 0) return true; banked = player.overSpeedCoins; return false; }, 5f));
        Assert.Equal("+" + banked, Text("ViewportPoints"));
        Assert.True(player.totalCoins >= before + banked);
    }

    [Fact]
    public void NearMissesInARowScoreARisingCombo()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 7");
        Vector3 velocity = player.GetComponent<Rigidbody>().velocity;
        TCS_TrafficCarController[] traffic = Traffic();
        // All traffic is sent 140 m ahead at the player's own velocity, clearing the road so only
        // the two cars placed next count.
        foreach (TCS_TrafficCarController t in traffic) Place(t, t.transform.position.x, player.transform.position.z + 140f, velocity);
        Run("wait 2.5");
        int coins = player.totalCoins, misses = int.Parse(Text("CloseCalls"));
        float z = player.transform.position.z;
        // Two stopped cars sit in the lanes beside the player's x 2, 10 m and 25 m ahead. Passing
        // them in a row pays 100 and then 133, one more close call each.
        Place(traffic[0], 0f, z + 10f, Vector3.zero);
        Place(traffic[1], 4f, z + 25f, Vector3.zero);
        Run("wait 0.8");
        Assert.Equal(misses + 2, int.Parse(Text("CloseCalls")));
        Assert.Equal(coins + 100 + 133, player.totalCoins);
    }

    [Fact]
    public void CrashingIntoTrafficEndsTheRunAndCreditsTheMoneyOnce()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 3");
        // A stopped car in the player's own lane, 10 m ahead, is hit within half a second and
        // takes control away at once.
        Place(Traffic()[0], 2f, player.transform.position.z + 10f, Vector3.zero);
        Run("wait 0.5");
        Assert.False(player.GetComponent<RCC_CarControllerV3>().canControl);
        int coins = player.totalCoins;
        // The money is saved at the moment of the crash, before the game over panel shows the same
        // score.
        Assert.Equal(coins, PlayerPrefs.GetInt("money"));
        Assert.True(WaitUntil(() => Shown("GameOverCanvas"), 3f));
        Assert.False(Shown("GameplayCanvas"));
        Assert.Equal("Game Over", Text("GameOverTitle"));
        Assert.Equal(coins.ToString(), Text("GameOverScore"));

        // Time is set back to running so a second car can ram the player from behind at 30 m/s;
        // the unchanged money shows a second hit credits nothing.
        Time.timeScale = 1f;
        Place(Traffic()[1], 2f, player.transform.position.z - 10f, new Vector3(0f, 0f, 30f));
        Run("wait 1");
        Assert.Equal(coins, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void AnEmptyBatteryEndsTheRunAndContinueRestoresEnergyAndControl()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 4");
        // Energy drains gradually, so one unit is not gone after 0.2 s; half a second later the
        // run has ended with control and engine off and the money saved.
        player.totalEnergy = 1f;
        Run("wait 0.2");
        Assert.True(player.totalEnergy > 0f);
        Run("wait 0.5");
        RCC_CarControllerV3 car = player.GetComponent<RCC_CarControllerV3>();
        Assert.False(car.canControl);
        Assert.False(car.engineRunning);
        Assert.Equal(player.totalCoins, PlayerPrefs.GetInt("money"));

        // Continue refills energy above 90 and restores control and engine; the car covers more
        // than 5 m in the next half second.
        Run("call TCS_GameplayHandler.ContinueToGame", "wait 3");
        Assert.False(Shown("GameOverCanvas"));
        Assert.True(player.totalEnergy > 90f);
        Assert.True(car.canControl);
        Assert.True(car.engineRunning);
        float z = player.transform.position.z;
        Run("wait 0.5");
        Assert.True(player.transform.position.z > z + 5f);

        // A second empty battery ends the run titled "Out Of Battery", and this time the
        // watch-video-to-continue panel is not shown.
        player.totalEnergy = 1f;
        Assert.True(WaitUntil(() => Shown("GameOverCanvas"), 4f));
        Assert.Equal("Out Of Battery", Text("GameOverTitle"));
        Run("wait 0.05");
        Assert.False(Shown("WatchVideoToContinue"));
    }

    [Fact]
    public void TheDeadZoneLosesTheRun()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 1");
        // x 9 lies outside the lanes at -4, 0 and 4, in the dead zone.
        player.transform.position = new Vector3(9f, 0.7f, player.transform.position.z);
        Run("wait 0.1");
        Assert.False(player.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.True(WaitUntil(() => Shown("GameOverCanvas"), 3f));
        Assert.Equal("Game Over", Text("GameOverTitle"));
    }

    [Fact]
    public void TheMagicBoxWinsFiveThousand()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 1");
        // The box placed 15 m ahead in the player's lane pays 5000 into the saved money and ends
        // the run titled "You Win".
        Obj("MagicBox").transform.position = new Vector3(2f, 0.7f, player.transform.position.z + 15f);
        Run("wait 1");
        Assert.Equal(5000, PlayerPrefs.GetInt("money"));
        Assert.True(player.totalCoins >= 5000);
        Assert.True(WaitUntil(() => Shown("GameOverCanvas"), 3f));
        Assert.Equal("You Win", Text("GameOverTitle"));
    }

    [Fact]
    public void GeneralPausesResumesSwitchesCameraAndRestarts()
    {
        Transform car = Drive().transform, view = Obj("Camera").transform;
        // Pause stops time and audio; Resume sets both back.
        Run("wait 1", "click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        Assert.True(AudioListener.pause);
        Run("click ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);

        TCS_VehicleCamera camera = Find<TCS_VehicleCamera>();
        // The first switch leaves highwayCam for a view at height -0.3 and distance -2.9, facing
        // forward. The second switch returns the highway camera with the car more than 5 m in
        // front of it.
        Run("click CameraChange");
        Assert.False(camera.highwayCam);
        Assert.Equal(-0.3f, camera.height);
        Assert.Equal(-2.9f, camera.distance);
        Assert.True(view.forward.z > 0.9f);
        Run("click CameraChange");
        Assert.True(camera.highwayCam);
        Assert.True(view.InverseTransformPoint(car.position).z > 5f);

        // Restart counts another play. The pause menu's main menu button goes through the Loading
        // scene, which reaches MainMenu within three and a half seconds.
        Run("click PauseButton", "click Restartbutton", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("TotalPlays"));
        Run("click PauseButton", "click MainMenuButton");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("wait 3.5");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheOptionsMenuPausesTogglesSoundResetsTheCarAndLeaves()
    {
        TCS_PlayerHandler player = Drive();
        Run("wait 1", "click OptionsMenu");
        Assert.True(Shown("OptionsPanel"));
        Assert.Equal(0f, Time.timeScale);
        // PlayerVolume 1 goes with the muted state here: volume 0 and the SoundOff sprite.
        Run("click EnableSound");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerVolume"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("SoundOff", Obj("EnableSound").GetComponent<Image>().sprite.name);
        // Reset puts the car back at (2, 1, 0) and stops it.
        Run("click ResetCar");
        Assert.Equal(new Vector3(2f, 1f, 0f), player.transform.position);
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
        Run("click OptionsResume");
        Assert.False(Shown("OptionsPanel"));
        // Resuming from the options sets the time scale to 1.2, not 1.
        Assert.Equal(1.2f, Time.timeScale, 3);

        Run("click OptionsMenu", "click OptionsRestart", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("TotalPlays"));
        // The mute survives a restart from the options menu.
        Assert.Equal(0f, AudioListener.volume);
        Run("click OptionsMenu", "click OptionsMainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheRoadBendsAfter12SecondsAndAchievementsFollowTotalMoney()
    {
        Drive();
        // totalmoney is raised before the eight-second wait, so by then achievements 1, 2 and 5
        // are set but 7 is not.
        PlayerPrefs.SetInt("totalmoney", 30000);
        CurvedWorld_Controller curve = Find<CurvedWorld_Controller>();
        Run("wait 8");
        Assert.Equal(0f, curve._V_CW_Bend_Y);
        Assert.True(General.achievement1 && General.achievement2 && General.achievement5);
        Assert.False(General.achievement7);
        // At eleven seconds in the road has started to bend, by at most 1.5 either way, and a new
        // randY is picked within 20 more seconds.
        Run("wait 3");
        Assert.NotEqual(0f, curve._V_CW_Bend_Y);
        Assert.InRange(curve._V_CW_Bend_Y, -1.5f, 1.5f);
        float first = Find<General>().randY;
        Assert.True(WaitUntil(() => Find<General>().randY != first, 20f));
    }
}
