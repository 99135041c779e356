/*
 * Drives the Arena mode from the menu and checks its intro, how the AI cars are held back and
 * released, the enemies counter, the win payout, where the AI cars spawn, the curved road, and the
 * player's health.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

public class ArenaTests : GameTest
{
    internal static void ToArena()
    {
        // The 3.5 s wait ends while the intro is still running: the AI cars cannot drive yet and
        // the gameplay canvas is still hidden.
        Run("click playButton", "click DemolitionButton", "click SelectCar", "wait 3.5");
    }

    static RCC_CarControllerV3[] AICars()
    {
        // An AI car is any object carrying TCS_AICarDeath. The list is rebuilt on each call, so it
        // reflects the cars present at that moment.
        return Host.Objects.Where(o => o.GetComponent<TCS_AICarDeath>() != null).Select(o => o.GetComponent<RCC_CarControllerV3>()).ToArray();
    }

    [Fact]
    public void RammingEveryAICarIntoTheDeadZoneWinsAndPaysOnce()
    {
        PlayerPrefs.SetInt("money", 1000);
        ToArena();
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Assert.Equal(3, AICars().Length);
        Assert.All(AICars(), ai => Assert.False(ai.canControl));
        Assert.False(Shown("GameplayCanvas"));

        // Skipping the intro and holding Vertical at 1 must put the player ahead of the camera,
        // meaning a positive z in camera space.
        Run("click SkipIntro", "axis Vertical 1");
        Assert.True(Obj("Camera").transform.InverseTransformPoint(Find<TCS_PlayerHandler>().transform.position).z > 0f);
        Assert.All(AICars(), ai => Assert.True(ai.canControl));
        Assert.False(Shown("SkipIntro"));
        Assert.False(Shown("IntroCamera"));
        Assert.True(Shown("GameplayCanvas"));
        Assert.Equal("0/3", Text("EnemiesLeft"));

        // Waits up to 20 s for the counter to read 3/3.
        Assert.True(WaitUntil(() => Text("EnemiesLeft") == "3/3", 20f));
        Run("wait 0.5");
        // totalmoney must match the 1000 set at the start. It is checked again after 4 more
        // seconds to show that the win payout is not added a second time.
        Assert.Equal(1000, PlayerPrefs.GetInt("totalmoney"));
        Assert.Contains("SetBool Win True", Obj("IntroCamera").GetComponent<Animator>().calls);
        Assert.True(Obj("Platform").GetComponent<Animator>().enabled);
        Run("wait 4");
        Assert.Equal(1000, PlayerPrefs.GetInt("totalmoney"));
    }

    [Fact]
    public void AICarsTakeDistinctSpawnPointsTheCountdownHandsOverAndTheRoadNeverBends()
    {
        // Four seeds, each on a fresh launch: the three AI cars must sit on three different
        // positions, each of them one of the arena's spawn points.
        for (int seed = 1; seed <= 4; seed++)
        {
            Relaunch();
            Random.InitState(seed);
            ToArena();
            Vector3[] spawns = Find<TCS_ArenaHandler>().aiSpawnPositions.Select(t => t.position).ToArray();
            Vector3[] cars = AICars().Select(ai => ai.transform.position).ToArray();
            Assert.Equal(3, cars.Distinct().Count());
            Assert.All(cars, car => Assert.Contains(car, spawns));
        }

        // The clock starts at the SelectCar click. 3.5 + 3 = 6.5 s, and the AI is still locked.
        // 6.5 + 1.5 = 8 s, and it drives, so control passes in between.
        Run("wait 3");
        Assert.All(AICars(), ai => Assert.False(ai.canControl));
        Run("wait 1.5");
        Assert.All(AICars(), ai => Assert.True(ai.canControl));
        Assert.True(Shown("GameplayCanvas"));
        Assert.False(Shown("SkipIntro"));
        Run("wait 12");
        // After 12 more seconds the Y bend must still be exactly 0.
        Assert.Equal(0f, Find<CurvedWorld_Controller>()._V_CW_Bend_Y);
    }

    [Fact]
    public void PlayerHealthFlashesFallsAndDiesOnce()
    {
        ToArena();
        PlayerHealth health = Find<PlayerHealth>();
        // 30 damage leaves 70, so health starts at 100. The slider shows 70 and the damage image
        // takes the flash colour's alpha, which fades below 0.01 within a second.
        Run("call PlayerHealth.TakeDamage 30");
        Assert.Equal(70, health.currentHealth);
        Assert.Equal(70f, Obj("HealthSlider").GetComponent<Slider>().value);
        Assert.Equal(health.flashColour.a, Obj("DamageImage").GetComponent<Image>().color.a, 3);
        Assert.True(health.GetComponent<AudioSource>().isPlaying);
        Run("wait 1");
        Assert.True(Obj("DamageImage").GetComponent<Image>().color.a < 0.01f);

        // 70 − 80 − 10 = −20: health keeps falling below zero, but the Die trigger is set only
        // once.
        Run("call PlayerHealth.TakeDamage 80", "call PlayerHealth.TakeDamage 10");
        Assert.Equal(-20, health.currentHealth);
        Assert.Single(health.GetComponent<Animator>().calls, "SetTrigger Die");
        Assert.False(health.GetComponent<PlayerMovement>().enabled);
        Assert.Equal("Death", health.GetComponent<AudioSource>().clip.name);

        Run("call PlayerHealth.RestartLevel");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
