/*
 * Walks the car selection screen: browsing one car at a time, buying against the price table, and
 * selecting a car, which saves it and leads to the City scene through the Loading screen. Cars are
 * counted from 1 (Beetle), and PlayerPrefs keys "car" + number mark them owned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : GameTest
{
    /// <summary>
    /// Indexed by car number. Index 0 goes unused by the loops, Beetle (car 1) is free, Taxi (car
    /// 2) costs 3000 and the last car, 12, costs 60000.
    /// </summary>
    static readonly int[] Prices = { 0, 0, 3000, 6000, 12000, 15000, 20000, 25000, 30000, 35000, 40000, 45000, 60000 };

    static void ToCarSelection()
    {
        Run("click playButton", "click Racingbutton", "click CityButton", "wait 0.1");
    }

    static string ShownCars()
    {
        // Joins the names of every transform under Cars except Cars itself. An expected single
        // name therefore proves that only one car object is present.
        return string.Join(",", Obj("Cars").GetComponentsInChildren<Transform>().Where(t => t.name != "Cars").Select(t => t.name));
    }

    [Fact]
    public void BrowsingShowsOneCarWithItsStatsAndPrice()
    {
        ToCarSelection();
        Assert.Equal("Beetle", ShownCars());
        Assert.Equal(LangMgr.Instance().getWord("BEETLE"), Text("Title"));
        Assert.False(Shown("PreviousButtonFunction"));
        Assert.False(Shown("PriceLabel"));
        Assert.True(Shown("SelectCar"));

        Run("click NextButtonFunction", "wait 0.1");
        Assert.Equal("Taxi", ShownCars());
        Assert.Equal("3000", Text("Price"));
        Assert.Equal(0.25f, Obj("Power").GetComponent<Image>().fillAmount, 3);
        Assert.True(Shown("BuyCarButton"));
        Assert.False(Shown("SelectCar"));
        Assert.Equal("0", Text("Money"));

        // Ten more clicks from Taxi (car 2) reach car 12, the last one, where the Next button
        // hides.
        for (int i = 0; i < 10; i++) Run("click NextButtonFunction");
        Run("wait 0.1");
        Assert.Equal("Redshark", ShownCars());
        Assert.False(Shown("NextButtonFunction"));
        Assert.Equal(LangMgr.Instance().getWord("REDSHARK"), Text("Title"));
    }

    [Fact]
    public void BuyingTakesThePriceOrShowsNoMoney()
    {
        PlayerPrefs.SetInt("money", 5000);
        ToCarSelection();
        // 5000 − 3000 leaves 2000 money, car2 becomes owned, and the owned car offers SelectCar.
        Run("click NextButtonFunction", "wait 0.1", "click BuyCarButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        Assert.True(Shown("SelectCar"));

        // Car 3 costs 6000, more than the 2000 left, so noMoney shows, car3 stays unowned and the
        // message is gone after 2.1 s.
        Run("click NextButtonFunction", "wait 0.1", "click BuyCarButton");
        Assert.True(Shown("noMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("car3"));
        Run("wait 2.1");
        Assert.False(Shown("noMoney"));
    }

    [Fact]
    public void EachCarCostsItsPriceAndOneCoinLessIsNotEnough()
    {
        ToCarSelection();
        for (int car = 2; car <= 12; car++)
        {
            Run("click NextButtonFunction", "wait 0.1");
            Assert.Equal(Prices[car].ToString(), Text("Price"));
            // For each car, one coin short is refused, while the exact price buys the car and
            // leaves 0.
            PlayerPrefs.SetInt("money", Prices[car] - 1);
            Run("click BuyCarButton");
            Assert.True(Shown("noMoney"), "car " + car);
            Assert.Equal(0, PlayerPrefs.GetInt("car" + car));
            PlayerPrefs.SetInt("money", Prices[car]);
            Run("click BuyCarButton");
            Assert.Equal(1, PlayerPrefs.GetInt("car" + car));
            Assert.Equal(0, PlayerPrefs.GetInt("money"));
        }
    }

    [Fact]
    public void SelectingSavesTheCarAndLoadsTheLevelAfterTheLoadingScreen()
    {
        ToCarSelection();
        Run("click BackButton");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // Marking car2 owned directly lets Taxi be selected without buying it.
        PlayerPrefs.SetInt("car2", 1);
        ToCarSelection();
        Run("click NextButtonFunction", "wait 0.1", "click SelectCar");
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        // The Loading scene is still active at 2.5 s and has given way to City by 3.5 s, with the
        // selected car spawned as Taxi(Clone).
        Run("wait 2.5");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("wait 1");
        Assert.Equal("City", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Taxi(Clone)"));
    }
}
