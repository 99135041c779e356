/*
 * Drives career mode from the main menu through mode, environment, level and car choice into a
 * level, then checks the goals of levels one to five, the coin payout and the unlocked level
 * counter. Career relaunches with saved progress and returns the spawned player. Wins sets the
 * player's or the LevelManager's state on the running level and reports whether the win panel
 * appeared three seconds later. Move adds distance by shifting the car forward, so a distance goal
 * can be met without driving it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CareerTests : GameTest
{
    static TCS_PlayerHandler Career(int level, int unlocked)
    {
        // Relaunch runs this lambda before the scenes load. GameInit makes the launch count as a
        // later session, and LevelUnLocked decides which level buttons take the click.
        Relaunch(() =>
        {
            PlayerPrefs.SetInt("GameInit", 1);
            PlayerPrefs.SetInt("LevelUnLocked", unlocked);
        });
        // The closing three and a half seconds let the level load and spawn the car before Find
        // looks for the player.
        Run("click playButton", "click OnClickCareer", "click CityButton", "click Level" + level, "click play_Button", "click SelectCar", "wait 3.5");
        return Find<TCS_PlayerHandler>();
    }

    // Plays a career level standing still, sets the run's state, and tells whether the win panel came.
    static bool Wins(int level, Action<TCS_PlayerHandler, LevelManager> state, int unlocked = 5)
    {
        TCS_PlayerHandler player = Career(level, unlocked);
        Run("wait 0.5");
        // The state is set only after the half-second settle, so it lands on a running level; the
        // following three-second wait gives the level time to judge its goal.
        state(player, Find<LevelManager>());
        Run("wait 3");
        return Shown("GameWinPanel");
    }

    static void Move(TCS_PlayerHandler player, float meters)
    {
        // Only z changes, so the run's distance jumps by exactly meters; the 1999 and 2000 pair
        // below shows level four reads this jump.
        player.transform.position += Vector3.forward * meters;
    }

    [Fact]
    public void SixCloseCallsWinLevelOnePayOnceAndUnlockTheNext()
    {
        // With one level unlocked, this also checks that a win raises the counter from 1 to 2.
        TCS_PlayerHandler player = Career(1, 1);
        Assert.Equal("City", SceneManager.GetActiveScene().name);
        Assert.Equal("ACHIEVE 6 CLOSE CALLS", Text("LevelDetail"));
        // Full throttle with no other input, so the six close calls must come from real traffic
        // within the 60-second limit.
        Run("axis Vertical 1");
        Assert.True(WaitUntil(() => Shown("GameWinPanel"), 60f));
        Assert.Equal("6", Text("CloseCalls"));
        // The coins shown, the coins saved as money and the player's total all agree; the repeat
        // check after three seconds shows the win does not pay again.
        Assert.Equal(player.totalCoins.ToString(), Text("LevelWin"));
        Assert.Equal(player.totalCoins, PlayerPrefs.GetInt("money"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnLocked"));
        Run("wait 3");
        Assert.Equal(player.totalCoins, PlayerPrefs.GetInt("money"));
        Assert.Single(Host.Log, line => line.Contains("游戏胜利"));

        // Next raises CurrentLevel to 2, counts a second play, and shows level two's goal.
        Run("click OnClickNext", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalPlays"));
        Assert.Equal("MAINTAIN 80 SPEED\n FOR 15 SECONDS", Text("LevelDetail"));
    }

    [Fact]
    public void LevelTwoIsWonByHoldingOver80ForFifteenSeconds()
    {
        Career(2, 5);
        // After 10 seconds the 15-second goal is not met yet, but the speed counter is running;
        // the six extra seconds cover the remainder.
        Run("axis Vertical 1", "wait 10");
        Assert.True(Shown("SpeedCounter"));
        Assert.False(Shown("GameWinPanel"));
        Assert.True(WaitUntil(() => Shown("GameWinPanel"), 6f));
    }

    [Fact]
    public void LevelsThreeToFiveCheckCoinsDistanceAndCloseCalls()
    {
        // Boundary examples: level three wins at 1001 coins but not 1000, and level four wins at
        // 2000 m but not 1999. Level five needs both 10 close calls and more than 3000 coins,
        // failing if either falls short. The 4990 m move shows a distance just under the 5001 m
        // loss still wins.
        Assert.False(Wins(3, (p, l) => p.totalCoins = 1000));
        Assert.True(Wins(3, (p, l) => p.totalCoins = 1001));
        Assert.False(Wins(4, (p, l) => Move(p, 1999f)));
        Assert.True(Wins(4, (p, l) => Move(p, 2000f)));
        Assert.False(Wins(5, (p, l) => { l.levelCloseCallCounter = 10; p.totalCoins = 3000; }));
        Assert.False(Wins(5, (p, l) => { l.levelCloseCallCounter = 9; p.totalCoins = 3001; }));
        Assert.True(Wins(5, (p, l) => { l.levelCloseCallCounter = 10; p.totalCoins = 3001; Move(p, 4990f); }));
    }

    [Fact]
    public void LevelFiveIsLostPastFiveKilometres()
    {
        Assert.False(Wins(5, (p, l) => Move(p, 5001f)));
        Assert.True(WaitUntil(() => Shown("GameOverCanvas"), 1f));
        Assert.Equal("Game Over", Text("GameOverTitle"));
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksAnotherAndNeverPastFive()
    {
        // Winning level three with three unlocked raises the counter to 4, but replaying it with
        // four unlocked leaves it at 4; winning level five keeps the counter at 5.
        Assert.True(Wins(3, (p, l) => p.totalCoins = 1001, 3));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelUnLocked"));
        Assert.True(Wins(3, (p, l) => p.totalCoins = 1001, 4));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelUnLocked"));
        Assert.True(Wins(5, (p, l) => { l.levelCloseCallCounter = 10; p.totalCoins = 3001; }, 5));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelUnLocked"));

        // After the last level, Next returns to MainMenu with the mode panel open instead of
        // loading a sixth level.
        Run("click OnClickNext", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Shown("ModeUi"));
    }
}
