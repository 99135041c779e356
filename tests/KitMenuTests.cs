/*
 * Exercises the kit menus: the options and graphics panels, the sound and background toggles,
 * virtual item rewards, the showroom with buying and selecting cars, per-mode car rules, mode
 * ownership, stage picking, and the quality, lens flare and controller settings. Settings are
 * checked both as saved PlayerPrefs and by their effect on the running scene. Sprite gives the
 * name an Image shows, or null when it shows none, which is how unselected graphics buttons are
 * told apart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class KitMenuTests : GameTest
{
    static string Sprite(string name)
    {
        Sprite sprite = Obj(name).GetComponent<Image>().sprite;
        // A null result lets Assert.Null recognise a button whose sprite has been cleared.
        return sprite == null ? null : sprite.name;
    }

    [Fact]
    public void MenusSoundBackgroundAndCoins()
    {
        Run("click KitOptionsMenu");
        Assert.True(Shown("OptionsMenu"));
        // Opening graphics closes options, and a second click on the same button closes graphics.
        Run("click KitGraphicsMenu");
        Assert.True(Shown("GraphicsMenu"));
        Assert.False(Shown("OptionsMenu"));
        Run("click KitGraphicsMenu");
        Assert.False(Shown("GraphicsMenu"));

        // The first click mutes and saves PlayerVolume 1; the second brings the volume back to 1.
        Run("click KitOptionsMenu", "click EnableSound");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerVolume"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("SoundOff", Sprite("EnableSound"));
        Run("click EnableSound");
        Assert.Equal(1f, AudioListener.volume);

        Run("click KitDisableBackground");
        Assert.False(Shown("Background"));
        Run("click KitEnableBackground");
        Assert.True(Shown("Background"));

        // One reward call with true and one with false leave the coin label at 1500.
        Run("call MenuHandlerMainMenu.EarnVirtualItem true", "call MenuHandlerMainMenu.EarnVirtualItem false");
        Assert.Equal("1500", Text("Coins"));
        Run("click GameTypes");
        Assert.True(Shown("GameTypeMenu"));
        Assert.False(Shown("EntranceMenu"));
    }

    [Fact]
    public void ShowroomBrowsesBuysAndSelects()
    {
        Run("click KitShowroomMenu");
        Assert.True(Shown("ShowroomCamera"));
        Assert.True(Shown("Beetle(Clone)"));
        Assert.True(Shown("SelectCar"));
        // One step back from the Beetle reaches the Police, priced 25000; SelectCar stays hidden
        // until it is owned.
        Run("click negativeCarIndex");
        Assert.True(Shown("Police(Clone)"));
        Assert.False(Shown("Beetle(Clone)"));
        Assert.Equal("25000", Text("Price"));
        Assert.False(Shown("SelectCar"));

        Run("click BuyVehicle");
        Assert.Equal("You have to earn 25000 tokens too. Or you can buy tokens from here!", Text("Info"));
        Assert.True(Shown("Info"));
        // A second click two seconds in keeps the message up 1.5 s later; it is gone 1.7 s after
        // that.
        Run("wait 2", "click BuyVehicle", "wait 1.5");
        Assert.True(Shown("Info"));
        Run("wait 1.7");
        Assert.False(Shown("Info"));
        // 30000 minus the 25000 price leaves 5000; OwnedCarIndex3 marks the Police as owned, and
        // selecting it saves index 3.
        PlayerPrefs.SetInt("PlayerCoins", 30000);
        Run("click BuyVehicle");
        Assert.Equal(5000, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("OwnedCarIndex3"));
        Assert.True(Shown("SelectCar"));
        Run("click SelectCar");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedVehicleIndex"));
        Run("click positiveCarIndex");
        Assert.True(Shown("Beetle(Clone)"));
    }

    [Fact]
    public void OwnedCarsAreSelectableOnlyForTheirModes()
    {
        PlayerPrefs.SetInt("OwnedCarIndex2", 1);
        PlayerPrefs.SetInt("OwnedCarIndex3", 1);
        // In mode 2, the first car back is owned but not allowed, and one more step reaches an
        // allowed one. In mode 1 another owned car is refused, and BuyVehicle stays hidden because
        // it is already owned.
        Run("call MenuHandlerMainMenu.SelectMode 2", "click KitShowroomMenu", "click negativeCarIndex");
        Assert.True(Shown("CantSelectThisVehicle"));
        Assert.False(Shown("SelectCar"));
        Run("click negativeCarIndex");
        Assert.False(Shown("CantSelectThisVehicle"));
        Run("call MenuHandlerMainMenu.SelectMode 1", "click positiveCarIndex", "click negativeCarIndex");
        Assert.True(Shown("CantSelectThisVehicle"));
        Assert.False(Shown("BuyVehicle"));
    }

    [Fact]
    public void ScenesArePickedAndStartedAndModesAreOwned()
    {
        // Mode 1 is owned from the start, so its collider is on and its price label hidden; buying
        // it again changes neither.
        Assert.Equal(1, PlayerPrefs.GetInt("OwnedModeIndex1"));
        Assert.True(Obj("Mode1").GetComponent<BoxCollider>().enabled);
        Assert.False(Obj("Mode1").transform.Find("Price Label").gameObject.activeSelf);
        Run("call LevelHandler.Purchase 1");
        Assert.True(Shown("Mode1"));
        Assert.False(Obj("Mode1").transform.Find("Price Label").gameObject.activeSelf);

        // The picked stage is saved by scene name in SceneIndex, and StartScene loads that scene.
        Run("click GameTypes", "click Stages", "click SelectJungle");
        Assert.Equal("Jungle", PlayerPrefs.GetString("SceneIndex"));
        Run("click StartScene");
        Assert.Equal("Jungle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GraphicsLevelsLensFlaresAndControllerTypeAreSavedAndShown()
    {
        // The short waits let the buttons refresh their sprites. Low sets quality level 0 and
        // clears the other buttons' sprites.
        Run("click KitGraphicsMenu", "click LowGraphics", "wait 0.05");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal("LowOn", Sprite("LowGraphics"));
        Assert.Null(Sprite("HighGraphics"));
        Run("click MedGraphics", "wait 0.05");
        Assert.Equal("MediumOn", Sprite("MedGraphics"));
        Assert.Null(Sprite("LowGraphics"));

        Run("click KitOptionsMenu", "wait 0.05");
        Assert.Equal("LensFlaresOn", Sprite("LensFlares"));
        Run("click LensFlares", "wait 0.05");
        // Switching flares off saves 0 and shows the off sprite.
        Assert.Equal(0, PlayerPrefs.GetInt("LensFlares"));
        Assert.Equal("LensFlaresOff", Sprite("LensFlares"));

        Run("click KitShowroomMenu", "click Accelerometer", "wait 0.05");
        // ControllerType 1 selects the accelerometer, and the showroom car's steering follows each
        // choice.
        Assert.Equal(1, PlayerPrefs.GetInt("ControllerType"));
        Assert.Equal("AccelerometerSelected", Sprite("Accelerometer"));
        Assert.Equal("Keypad", Sprite("Keypad"));
        RCC_CarControllerV3 car = Obj("Beetle(Clone)").GetComponent<RCC_CarControllerV3>();
        Assert.True(car.useAccelerometerForSteering);
        Run("click Keypad", "wait 0.05");
        Assert.False(car.useAccelerometerForSteering);
        Assert.Equal("KeypadSelected", Sprite("Keypad"));
    }

    [Fact]
    public void LensFlaresAreTurnedOffAtGameplayStartOnlyWhenSwitchedOff()
    {
        Drive();
        Assert.NotNull(Obj("Sun").GetComponent<Light>().flare);
        Assert.True(Obj("Camera").GetComponent<FlareLayer>().enabled);

        // Only the launch with LensFlares saved as 0 removes the sun's flare and disables the
        // camera's FlareLayer.
        Relaunch(() => PlayerPrefs.SetInt("LensFlares", 0));
        Drive();
        Assert.Null(Obj("Sun").GetComponent<Light>().flare);
        Assert.False(Obj("Camera").GetComponent<FlareLayer>().enabled);
    }
}
