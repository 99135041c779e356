/*
 * Covers the game's own main menu: first and later launches, the mode and environment panels,
 * career level choice, volume, the store and quit. The base class relaunches before each test, so
 * a test without its own Relaunch sees a first launch. Tests needing earlier progress relaunch
 * with values written before the scenes load, then check panels, scene changes and saved keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void FirstLaunchSetsDefaultsAndUnlocksTheFirstLevel()
    {
        // A first launch writes these defaults and leaves only Level1 interactable.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUnLocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShowMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("music_on"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound_on"));
        Assert.True(Obj("Level1").GetComponent<Button>().interactable);
        Assert.False(Obj("Level2").GetComponent<Button>().interactable);
        Assert.False(Shown("ModeUi"));
    }

    [Fact]
    public void LaterLaunchKeepsSavedProgressAndOpensTheModePanelOnce()
    {
        // GameInit 1 keeps the saved values instead of resetting them, so music stays off and
        // levels up to 3 open. ShowMode 1 opens the mode panel once and is cleared to 0, so
        // returning from car selection does not reopen it.
        Relaunch(() =>
        {
            PlayerPrefs.SetInt("GameInit", 1);
            PlayerPrefs.SetInt("LevelUnLocked", 3);
            PlayerPrefs.SetInt("ShowMode", 1);
            PlayerPrefs.SetInt("music_on", 0);
        });
        Assert.Equal(0, PlayerPrefs.GetInt("music_on"));
        Assert.True(Obj("Level3").GetComponent<Button>().interactable);
        Assert.False(Obj("Level4").GetComponent<Button>().interactable);
        Assert.True(Shown("ModeUi"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShowMode"));

        Run("click Racingbutton", "click CityButton", "click BackButton", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(Shown("ModeUi"));
    }

    [Fact]
    public void QuickRaceGoesToCarSelectionWithTheChosenEnvironment()
    {
        Run("click playButton");
        Assert.True(Shown("ModeUi"));
        Run("click ModeBack");
        Assert.False(Shown("ModeUi"));
        Run("click playButton", "click Racingbutton");
        // Quick race saves GameMode 0; career saves 1.
        Assert.Equal(0, PlayerPrefs.GetInt("GameMode"));
        Assert.True(Shown("EnviormentUi"));
        Run("click EnviormentBack");
        Assert.False(Shown("EnviormentUi"));
        // An environment button loads Car_Selection and keeps the scene to play in the static
        // leveltoload; the demolition button picks Arena.
        Run("click Racingbutton", "click JungleButton");
        Assert.Equal("Car_Selection", SceneManager.GetActiveScene().name);
        Assert.Equal("Jungle", MainMenu.leveltoload);

        Run("click BackButton", "click playButton", "click DemolitionButton");
        Assert.Equal("Car_Selection", SceneManager.GetActiveScene().name);
        Assert.Equal("Arena", MainMenu.leveltoload);
    }

    [Fact]
    public void CareerShowsTheLevelGoalThenPlays()
    {
        Run("click playButton", "click OnClickCareer");
        Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
        Assert.False(Shown("ModeUi"));
        // In career the environment choice stays in MainMenu and opens the level panels; a level
        // shows its goal before play.
        Run("click CityButton");
        Assert.True(Shown("levelPanels"));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Run("click Level1");
        Assert.Equal("ACHIEVE 6 CLOSE CALLS", Text("level_DetailLabel"));
        Assert.True(Shown("level_DetailLabel"));
        Run("click OnClickCareerBack");
        Assert.False(Shown("levelPanels"));
        Assert.True(Shown("ModeUi"));
        Run("click OnClickCareer", "click JungleButton", "click Level1", "click play_Button");
        Assert.Equal("Car_Selection", SceneManager.GetActiveScene().name);
        Assert.Equal("Jungle", MainMenu.leveltoload);
    }

    [Fact]
    public void VolumeIsSavedAppliedAndRestoredOnTheNextMenu()
    {
        Run("click SettingsButton");
        Assert.True(Shown("SettingsUi"));
        // Setting the slider's value saves GameSoundVolume and applies it to the listener; after a
        // trip to car selection and back the slider shows 0.4 again.
        Run("call Volume.set_value 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("GameSoundVolume"), 3);
        Assert.Equal(0.4f, AudioListener.volume, 3);
        Run("click SettingsBack");
        Assert.False(Shown("SettingsUi"));

        Run("click playButton", "click Racingbutton", "click CityButton", "click BackButton", "wait 0.1");
        Assert.Equal(0.4f, Obj("Volume").GetComponent<Slider>().value, 3);
    }

    [Fact]
    public void StoreWakesOnceAndGrantsNothingUnpaid()
    {
        // The loading panel closes after about two seconds and does not come back when the store
        // is opened again.
        Run("click StoreButton");
        Assert.True(Shown("InappUI"));
        Assert.True(Shown("inappLoadingPanel"));
        Assert.True(Shown("Inapp"));
        Run("wait 2.1");
        Assert.False(Shown("inappLoadingPanel"));
        Run("click BackfromStore", "click StoreButton");
        Assert.False(Shown("inappLoadingPanel"));

        // No purchase completes here, so no money is granted, no AdsRemoved key is written and
        // each refusal is logged.
        Run("click Buy_Bundle2000", "click Buy_Bundle10000", "click Buy_RemoveAds", "click Buy_AllCars");
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.False(PlayerPrefs.HasKey("AdsRemoved"));
        Assert.True(Logged("Purchase of RemoveAds refused"));
        Assert.True(Logged("Purchase of AllCars refused"));
    }

    [Fact]
    public void QuitAsksFirst()
    {
        // Quitting takes confirmation: No closes the prompt without a quit request, Yes makes one.
        Run("click QuitButton");
        Assert.True(Shown("Quitui"));
        Run("click Quitno");
        Assert.False(Shown("Quitui"));
        Assert.False(Host.QuitRequested);
        Run("click QuitButton", "click quitYes");
        Assert.True(Host.QuitRequested);
    }
}
