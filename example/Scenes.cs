// The game's scenes as the example builds them: each holds the objects its scripts look up or are
// wired to, with blank placeholders for art. Buttons are named after the method they call.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

/// <summary>
/// Builds every scene in code. Register names the traffic layer, creates the prefabs once, and maps
/// each scene name and build index to a builder, which creates its objects and wires their fields
/// and button calls.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order matters: Car_Selection puts CarNames[i-1] in slot i, and PlayerCars lists the
    /// prefabs in this order after an extra first entry.
    /// </summary>
    static readonly string[] CarNames = { "Beetle", "Taxi", "Insect", "Monster", "Saloon", "Shelby", "Police", "Hatchback", "Minicoop", "Limo", "Blueshark", "Redshark" };
    /// <summary>
    /// The traffic prefabs are put on this layer index, and Register gives the layer the name
    /// "TrafficCar".
    /// </summary>
    const int TrafficLayer = 8;

    public static void Register()
    {
        Host.NameLayer(TrafficLayer, "TrafficCar");
        // A registered Beetle prefab is taken as the sign that all prefabs already exist, so a
        // second Register call does not build them again.
        if (Host.Prefab("Beetle") == null) Prefabs();
        // The registered build indices are 0 to 4 and 6; 5 is not used.
        Host.RegisterScene("MainMenu", 0, MainMenuScene);
        Host.RegisterScene("Car_Selection", 1, CarSelectionScene);
        Host.RegisterScene("City", 2, () => Highway(false));
        Host.RegisterScene("Jungle", 3, () => Highway(true));
        Host.RegisterScene("Loading", 4, () => { Camera("Main Camera"); Obj("Loading").AddComponent<Loading_Script>(); });
        Host.RegisterScene("Arena", 6, ArenaScene);
    }

    // ---- helpers ---------------------------------------------------------------------------------

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays set to false, the x, y, z set next are measured from the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // Activation is set last, after parenting and positioning, so objects built with active
        // false still get their place.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        // The new object sits at its parent's origin, since Obj is called without coordinates.
        return Obj(name, parent, active: active).AddComponent<T>();
    }

    static Text Label(GameObject parent, string name, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    static Button Btn(GameObject parent, Component target, string method, object arg = null, string name = null, bool active = true)
    {
        // The object is named after the method unless a name is given. The command line finds
        // buttons by this name, and the first match wins, so repeated method names in one scene
        // need a name.
        Image image = Add<Image>(name ?? method, parent, active);
        Button button = image.gameObject.AddComponent<Button>();
        // With a null target, onClick is left empty and the caller wires it later, as Horn, Keypad
        // and LensFlares do.
        if (target != null) button.onClick.AddCall(target, method, arg);
        return button;
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0f)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        // Only the height of the centre is offset. A road piece with height 1 and cy -0.5 ends up
        // with its top face at local y 0.
        box.center = new Vector3(0f, cy, 0f);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Camera(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Camera>();
        go.AddComponent<AudioListener>();
        return go;
    }

    static AudioSource Audio(GameObject go, string clip, bool loop = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // With a null clip name, the source has no clip.
        source.clip = clip == null ? null : new AudioClip(clip, 30f);
        source.loop = loop;
        return source;
    }

    // ---- prefabs ---------------------------------------------------------------------------------

    static void Prefabs()
    {
        // The player cars come first, then the AI cars AICar1 to AICar3, the traffic cars, the
        // coins and the two popups; each is registered under its object name.
        foreach (string name in CarNames) Host.RegisterPrefab(Car(name, true));
        for (int i = 1; i <= 3; i++) Host.RegisterPrefab(Car("AICar" + i, false));
        for (int i = 1; i <= 2; i++)
        {
            GameObject traffic = Obj("TrafficCar" + i, y: 0.7f);
            traffic.layer = TrafficLayer;
            traffic.AddComponent<Rigidbody>().mass = 1500f;
            // The single box added here is the traffic car's solid collider and also the collider
            // given as its triggerCollider.
            traffic.AddComponent<TCS_TrafficCarController>().triggerCollider = Box(traffic, 1.6f, 1.2f, 4f);
            Host.RegisterPrefab(traffic);
        }
        foreach (string tag in new[] { "TwentyFiveCoins", "FiftyCoins", "HundredCoins", "FiveHundredCoins" })
        {
            GameObject coin = Obj(tag);
            // Each coin's tag equals its name; the highway's coin pool gets these prefabs by the
            // same names.
            coin.tag = tag;
            Box(coin, 1f, 1f, 1f, true);
            Host.RegisterPrefab(coin);
        }

        GameObject promo = Obj("PromoPopup");
        promo.AddComponent<Animator>();
        Popup popup = promo.AddComponent<Popup>();
        PromoAds ads = promo.AddComponent<PromoAds>();
        ads.adsIcons = new[] { new Sprite("icon1"), new Sprite("icon2") };
        ads.promoImage = Add<Image>("PromoImage", promo);
        // The promo image starts on the first of the two icons.
        ads.promoImage.sprite = ads.adsIcons[0];
        promo.AddComponent<MuteBackgroundMusic>();
        AnimatedButton promoButton = Add<AnimatedButton>("PromoButton", promo);
        promoButton.gameObject.AddComponent<Animator>();
        // PromoButton is an AnimatedButton and is wired through its own onClick. SwitchAd and
        // Close use ordinary buttons named after those methods.
        promoButton.onClick.AddCall(ads, "OnClickPromoAd");
        Btn(promo, ads, "SwitchAd");
        Btn(promo, popup, "Close");
        Host.RegisterPrefab(promo);

        GameObject play = Obj("PlayPopup");
        play.AddComponent<Animator>();
        PlayPopup playPopup = play.AddComponent<PlayPopup>();
        // Three stars, Star1 to Star3, are made as children of the popup and start inactive.
        playPopup.stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, play, active: false)).ToArray();
        Btn(play, playPopup, "Close");
        Host.RegisterPrefab(play);
    }

    // A car: the player's (tagged "Player", with its handler, centre of mass, wheel and projector) or
    // an arena AI car (counted dead in the dead zone).
    static GameObject Car(string name, bool player)
    {
        GameObject car = Obj(name);
        // Cars weigh 1200 and traffic cars 1500.
        car.AddComponent<Rigidbody>().mass = 1200f;
        Box(car, 1.6f, 1.2f, 4f);
        car.AddComponent<RCC_CarControllerV3>();
        // AI cars stop here with a rigidbody, a box, the controller and TCS_AICarDeath. They have
        // no Player tag and no handler.
        if (!player)
        {
            car.AddComponent<TCS_AICarDeath>();
            return car;
        }
        car.tag = "Player";
        car.AddComponent<TCS_PlayerHandler>();
        // The centre-of-mass marker is a child at local (0, -0.2, 0.1) and is handed to
        // TCS_SetCOM.
        car.AddComponent<TCS_SetCOM>().COM = Obj("COM", car, 0f, -0.2f, 0.1f).transform;
        WheelCollider wheel = Obj("Wheel", car, 0.8f, -0.3f, 1.2f).AddComponent<WheelCollider>();
        wheel.radius = 0.3f;
        Obj("Projector", car).AddComponent<TCS_ProjectorRotation>();
        // Only the Police car gets a siren, switched on, with one light in each group and one head
        // light.
        if (name == "Police")
        {
            TCS_LightsSiren siren = car.AddComponent<TCS_LightsSiren>();
            siren.sirenOn = true;
            siren.lightGroup1 = new[] { Add<Light>("SirenRed", car) };
            siren.lightGroup2 = new[] { Add<Light>("SirenBlue", car) };
            siren.headLights = new[] { Add<Light>("HeadLight", car) };
        }
        return car;
    }

    static GameObject[] PlayerCars()
    {
        // Beetle appears twice, so the array has 13 entries: indices 0 and 1 are Beetle, 2 is Taxi
        // and 12 is Redshark. Indices 1 to 12 line up with Car_Selection's cars array.
        return new[] { Host.Prefab(CarNames[0]) }.Concat(CarNames.Select(Host.Prefab)).ToArray();
    }

    // ---- MainMenu --------------------------------------------------------------------------------

    static void MainMenuScene()
    {
        // The boot objects are created only while AdsManagerInfo.Instance is null. Once an
        // instance exists, rebuilding MainMenu does not add a second set.
        if (AdsManagerInfo.Instance == null)
        {
            GameObject boot = Obj("AdsManagerInfo");
            boot.AddComponent<AdsManagerInfo>();
            boot.AddComponent<ServerData>();
            boot.AddComponent<PlatData>();
            Obj("Ads_Manager").AddComponent<Ads_Manager>();
            Obj("InitialPlayerPrefs").AddComponent<InitialPlayerPrefs>();
        }
        Camera("Main Camera");
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();

        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        menu.Mainui = Obj("Mainui", canvas);
        // Mainui is the only menu panel that starts active. The others are built inactive, and
        // each button calls the MainMenu method it is named after.
        foreach (string m in new[] { "playButton", "SettingsButton", "StoreButton", "QuitButton" }) Btn(menu.Mainui, menu, m);
        menu.ModeUi = Obj("ModeUi", canvas, active: false);
        foreach (string m in new[] { "Racingbutton", "OnClickCareer", "DemolitionButton", "ModeBack" }) Btn(menu.ModeUi, menu, m);
        menu.EnviormentUi = Obj("EnviormentUi", canvas, active: false);
        foreach (string m in new[] { "CityButton", "JungleButton", "EnviormentBack" }) Btn(menu.EnviormentUi, menu, m);
        menu.levelPanels = Obj("levelPanels", canvas, active: false);
        // Five buttons, Level1 to Level5, call OnClickLevel with 1 to 5 as the argument, and all
        // start non-interactable.
        menu.levelButtons = Enumerable.Range(1, 5).Select(n => Btn(menu.levelPanels, menu, "OnClickLevel", n, "Level" + n)).ToArray();
        foreach (Button level in menu.levelButtons) level.interactable = false;
        menu.level_DetailLabel = Label(menu.levelPanels, "level_DetailLabel", false);
        menu.play_Button = Btn(menu.levelPanels, menu, "OnClickPlayCareer", name: "play_Button", active: false).gameObject;
        Btn(menu.levelPanels, menu, "OnClickCareerBack");
        menu.SettingsUi = Obj("SettingsUi", canvas, active: false);
        menu.volume = Add<Slider>("Volume", menu.SettingsUi);
        // The start value is set before the SetVolume listener is added.
        menu.volume.value = 1f;
        menu.volume.onValueChanged.AddCall(menu, "SetVolume");
        Btn(menu.SettingsUi, menu, "SettingsBack");
        menu.InappUI = Obj("InappUI", canvas, active: false);
        menu.inappLoadingPanel = Obj("inappLoadingPanel", menu.InappUI, active: false);
        foreach (string m in new[] { "Buy_Bundle2000", "Buy_Bundle5000", "Buy_Bundle10000", "Buy_RemoveAds", "Buy_AllCars", "BackfromStore" }) Btn(menu.InappUI, menu, m);
        menu.Quitui = Obj("Quitui", canvas, active: false);
        foreach (string m in new[] { "quitYes", "Quitno" }) Btn(menu.Quitui, menu, m);
        // The Inapp object is not under the canvas and starts inactive, with the Purchaser on it.
        menu.inappScript = Obj("Inapp", active: false);
        menu.inappScript.AddComponent<Purchaser>();

        KitMenu(canvas);

        PopupOpener promoOpener = Add<PopupOpener>("PromoOpener", canvas);
        promoOpener.popupPrefab = Host.Prefab("PromoPopup");
        // Both openers call OpenPopup, so their buttons get distinct names that click and call can
        // tell apart.
        Btn(canvas, promoOpener, "OpenPopup", name: "OpenPromoPopup");
        PlayPopupOpener playOpener = Add<PlayPopupOpener>("PlayOpener", canvas);
        playOpener.popupPrefab = Host.Prefab("PlayPopup");
        // The play popup opener is given two stars obtained.
        playOpener.starsObtained = 2;
        Btn(canvas, playOpener, "OpenPopup", name: "OpenPlayPopup");

        GameObject music = Obj("BackgroundMusic");
        Audio(music, "MenuMusic", true);
        music.AddComponent<BackgroundMusic>();
        // The soundtrack source gets no clip; only its type is set to MainMenu.
        Audio(Obj("Soundtracks"), null).gameObject.AddComponent<TCS_Soundtracks>().type = TCS_Soundtracks.Type.MainMenu;
        Add<MixLevels>("MixLevels").masterMixer = new AudioMixer();
        GameObject pause = Obj("PauseCanvas");
        // The pause canvas exists, but its Canvas component starts disabled.
        pause.AddComponent<Canvas>().enabled = false;
        PauseManager pauseManager = pause.AddComponent<PauseManager>();
        pauseManager.paused = new AudioMixerSnapshot { name = "Paused" };
        pauseManager.unpaused = new AudioMixerSnapshot { name = "Unpaused" };
    }

    // The vehicle kit's menu: entrance, options, graphics, game types, stages and the showroom.
    static void KitMenu(GameObject canvas)
    {
        TCS_MenuHandlerMainMenu kit = Add<TCS_MenuHandlerMainMenu>("MenuHandlerMainMenu", canvas);
        // The kit's own object is the parent of all its menus. Only Coins, Background and
        // EntranceMenu start active.
        GameObject root = kit.gameObject;
        kit.coinsText = Label(root, "Coins");
        kit.backgroundMenu = Obj("Background", root);
        kit.entranceMenu = Obj("EntranceMenu", root);
        kit.optionsMenu = Obj("OptionsMenu", root, active: false);
        kit.graphicsMenu = Obj("GraphicsMenu", root, active: false);
        kit.gameTypeMenu = Obj("GameTypeMenu", root, active: false);
        kit.selectVehicleMenu = Obj("SelectVehicleMenu", root, active: false);
        kit.showroom = Obj("Showroom", root, active: false);
        kit.freeRideStagesMenu = Obj("StagesMenu", root, active: false);
        kit.parkingStagesMenu = Obj("ParkingStagesMenu", root, active: false);
        kit.getCoinsMenu = Obj("GetCoinsMenu", root, active: false);
        kit.loadingMenu = Obj("LoadingMenu", root, active: false);

        // The "Kit" prefix keeps these button names apart from panels such as "OptionsMenu" and
        // "GraphicsMenu", which would otherwise share a name.
        foreach (string m in new[] { "OptionsMenu", "GraphicsMenu", "ShowroomMenu", "EnableBackground", "DisableBackground" }) Btn(kit.entranceMenu, kit, m, name: "Kit" + m);
        // EnableMenu receives the game-type panel object as its argument; the button is named
        // GameTypes.
        Btn(kit.entranceMenu, kit, "EnableMenu", kit.gameTypeMenu, "GameTypes");
        string[] modes = { "FreeRoamMode", "HighwayMode", "ArenaMode" };
        // The three mode buttons pass indices 0 to 2 to SelectMode.
        for (int i = 0; i < modes.Length; i++) Btn(kit.gameTypeMenu, kit, "SelectMode", i, modes[i]);
        Btn(kit.gameTypeMenu, kit, "EnableMenu", kit.freeRideStagesMenu, "Stages");
        foreach (string scene in new[] { "City", "Jungle", "Arena" })
        {
            TCS_SelectScene select = Add<TCS_SelectScene>("Select" + scene, kit.freeRideStagesMenu);
            select.sceneName = scene;
            // Each scene selector has its own Button on the same object, which calls its OnClick;
            // sceneName is City, Jungle or Arena.
            select.gameObject.AddComponent<Button>().onClick.AddCall(select, "OnClick");
        }
        Btn(kit.freeRideStagesMenu, kit, "StartScene");

        Image sound = Btn(kit.optionsMenu, kit, "EnableSound").GetComponent<Image>();
        kit.soundSprite = sound;
        kit.soundsONSprite = new Sprite("SoundOn");
        kit.soundsOFFSprite = new Sprite("SoundOff");
        foreach (TCS_ControllerType.controllerType type in new[] { TCS_ControllerType.controllerType.keypad, TCS_ControllerType.controllerType.accelerometer })
        {
            // These buttons are created with no call. After their controller type and sprites are
            // set, they are wired to that controller's Check.
            Button button = Btn(kit.optionsMenu, null, null, name: type == TCS_ControllerType.controllerType.keypad ? "Keypad" : "Accelerometer");
            button.GetComponent<Image>().sprite = new Sprite(button.name);
            TCS_ControllerType controller = button.gameObject.AddComponent<TCS_ControllerType>();
            controller._controllerType = type;
            controller.enabledTexture = new Sprite(button.name + "Selected");
            button.onClick.AddCall(controller, "Check");
        }
        Button flares = Btn(kit.optionsMenu, null, null, name: "LensFlares");
        flares.GetComponent<Image>().sprite = new Sprite("LensFlaresOff");
        TCS_GraphicsLensFlares flaresToggle = flares.gameObject.AddComponent<TCS_GraphicsLensFlares>();
        flaresToggle.onSprite = new Sprite("LensFlaresOn");
        flares.onClick.AddCall(flaresToggle, "Check");
        Btn(kit.optionsMenu, kit, "Exit");

        // Each graphics button calls the kit method it is named after and also carries a graphics
        // component with an on sprite.
        Btn(kit.graphicsMenu, kit, "LowGraphics").gameObject.AddComponent<TCS_GraphicsLow>().onSprite = new Sprite("LowOn");
        Btn(kit.graphicsMenu, kit, "MedGraphics").gameObject.AddComponent<TCS_GraphicsMedium>().onSprite = new Sprite("MediumOn");
        Btn(kit.graphicsMenu, kit, "HighGraphics").gameObject.AddComponent<TCS_GraphicsHigh>().onSprite = new Sprite("HighOn");

        foreach (string m in new[] { "positiveCarIndex", "negativeCarIndex" }) Btn(kit.showroom, kit, m);
        kit.selectButton = Btn(kit.showroom, kit, "SelectCar").gameObject;
        kit.cantSelectThisVehicle = Label(kit.showroom, "CantSelectThisVehicle").gameObject;
        kit.buyThisVehicle = Btn(kit.showroom, kit, "BuyVehicle").gameObject;
        kit.priceText = Label(kit.buyThisVehicle, "Price");

        // The turntable sits at z 20, outside the canvas. The spawn point is its child, and the
        // showroom camera orbits it.
        GameObject turntable = Obj("Turntable", z: 20f);
        turntable.AddComponent<CarRotate>().rotate_Speed = 20f;
        kit.spawnTransform = Obj("SpawnPoint", turntable).transform;
        kit.showroomCamera = Camera("ShowroomCamera");
        kit.showroomCamera.AddComponent<TCS_OrbitCamera>().target = turntable.transform;
        TCS_LightsShowroom lights = Add<TCS_LightsShowroom>("ShowroomLights");
        lights.illuminMaterial = new Material();
        lights.lightsMain = Obj("LightsMain", lights.gameObject);
        lights.lightsMain.AddComponent<MeshRenderer>();
        Add<Light>("SpotLeft", lights.lightsMain);
        Add<Light>("SpotRight", lights.lightsMain);

        TCS_Error error = Add<TCS_Error>("Error", canvas);
        error.content = Obj("Content", error.gameObject, active: false);
        error.infoText = Label(error.content, "Info");
        TCS_LevelHandler levels = Add<TCS_LevelHandler>("LevelHandler");
        // The level handler gets no levels and two mode objects at x 0 and x 5. Each mode has a 4
        // by 4 box and a "Price Label" child.
        levels.levels = new GameObject[0];
        levels.modes = Enumerable.Range(0, 2).Select(i => Obj("Mode" + i, levels.gameObject, x: i * 5f)).ToArray();
        foreach (GameObject mode in levels.modes)
        {
            Box(mode, 4f, 1f, 4f);
            Obj("Price Label", mode);
        }
    }

    // ---- Car_Selection ---------------------------------------------------------------------------

    static void CarSelectionScene()
    {
        Camera("Main Camera");
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        CarSelection selection = Add<CarSelection>("CarSelection", canvas);
        GameObject cars = Obj("Cars");
        // The array has 13 slots and slot 0 stays null. Slots 1 to 12 hold inactive placeholders
        // named after the cars: cars[1] is Beetle and cars[12] is Redshark.
        selection.cars = new GameObject[13];
        for (int i = 1; i <= 12; i++) selection.cars[i] = Obj(CarNames[i - 1], cars, active: false);
        selection.priceLabel = Obj("PriceLabel", canvas);
        selection.Price = Label(selection.priceLabel, "Price");
        selection.Nextbutton = Btn(canvas, selection, "NextButtonFunction").gameObject;
        selection.PreviousButton = Btn(canvas, selection, "PreviousButtonFunction").gameObject;
        selection.Advancebutton = Btn(canvas, selection, "SelectCar").gameObject;
        selection.Buybutton = Btn(canvas, selection, "BuyCarButton").gameObject;
        selection.money = Label(canvas, "Money");
        selection.title = Label(canvas, "Title");
        selection.power = Add<Image>("Power", canvas);
        selection.speed = Add<Image>("Speed", canvas);
        selection.acceleration = Add<Image>("Acceleration", canvas);
        selection.noMoney = Obj("noMoney", canvas, active: false);
        Btn(canvas, selection, "BackButton");
    }

    // ---- highway scenes --------------------------------------------------------------------------

    static void Highway(bool night)
    {
        TCS_GameplayHandler gameplay = Add<TCS_GameplayHandler>("GameplayHandler");
        gameplay._gameType = TCS_GameplayHandler.GameType.highwayMode;
        // Register passes true for Jungle and false for City, so only Jungle is set to night.
        gameplay._dayType = night ? TCS_GameplayHandler.DayType.night : TCS_GameplayHandler.DayType.day;
        // The player spawn point is a child of the gameplay handler at local (2, 1, 0).
        gameplay.spawnPoint = Obj("SpawnPoint", gameplay.gameObject, 2f, 1f, 0f).transform;
        gameplay.playerCars = PlayerCars();
        Add<TCS_HighwayHandler>("HighwayHandler");
        Add<Light>("Sun").flare = new Flare();
        // Hud builds the shared camera, General, menus and LevelManager, and returns the canvas
        // that the joystick below is put on.
        GameObject canvas = Hud();

        TCS_RoadPooling road = Add<TCS_RoadPooling>("RoadPooling");
        // Five road pieces are made. Each gets a box 16 wide, 1 high and as long as the pool's
        // roadLength, lowered so that its top is at y 0.
        road.roads = Enumerable.Range(0, 5).Select(i => Obj("Road" + i, road.gameObject).transform).ToArray();
        foreach (Transform piece in road.roads)
        {
            Box(piece.gameObject, 16f, 1f, road.roadLength, cy: -0.5f);
            // Every road piece has two trigger zones tagged DeadZone, at x -10 and x 10.
            foreach (float side in new[] { -10f, 10f })
            {
                GameObject dead = Obj("DeadZone", piece.gameObject, side);
                dead.tag = "DeadZone";
                Box(dead, 4f, 4f, road.roadLength, true);
            }
        }

        TCS_TrafficPooling traffic = Add<TCS_TrafficPooling>("TrafficPooling");
        // Three lanes at x -4, 0 and 4. The same transforms are given to the coin pool as its
        // spawn lines.
        traffic.lines = new[] { -4f, 0f, 4f }.Select(x => Obj("Line", traffic.gameObject, x).transform).ToArray();
        // Both traffic prefabs are given a frequence of 3.
        traffic.trafficCars = Enumerable.Range(1, 2).Select(i => new TCS_TrafficPooling.TrafficCars { trafficCar = Host.Prefab("TrafficCar" + i), frequence = 3 }).ToArray();
        TCS_CoinsPooling coins = Obj("CoinsPooling", y: 0.7f).AddComponent<TCS_CoinsPooling>();
        coins.coins = new[] { "TwentyFiveCoins", "FiftyCoins", "HundredCoins", "FiveHundredCoins" }.Select(Host.Prefab).ToArray();
        coins.trafficCarsSpawnLines = traffic.lines;

        TCS_CollectableObjects collectables = Add<TCS_CollectableObjects>("Collectables");
        collectables.batteryName = "Battery";
        collectables.twentyFiveDollarsName = "25 Coins";
        collectables.fiftyDollarsName = "50 Coins";
        collectables.hundredDollarsName = "100 Coins";
        collectables.fiveHundredDollarsName = "500 Coins";
        string[] pickups = { "Battery", "25 Coins", "50 Coins", "100 Coins", "500 Coins" };
        // The pickups are named to match the collectables' name fields. They sit at x 2 and y 0.7,
        // spaced 40 apart from z 60: Battery is at 60, and "500 Coins" (i = 4) is at 60 + 160 =
        // 220.
        for (int i = 0; i < pickups.Length; i++) Box(Obj(pickups[i], collectables.gameObject, 2f, 0.7f, 60f + 40f * i), 1f, 1f, 1f, true);
        GameObject magicBox = Obj("MagicBox", x: 2f, y: 0.7f, z: 3000f);
        magicBox.tag = "MagicBox";
        magicBox.AddComponent<TCS_MagicBox>();
        // The MagicBox trigger is placed at z 3000 with its collider disabled.
        Box(magicBox, 2f, 2f, 2f, true).enabled = false;
        magicBox.AddComponent<TCS_Unity5ColliderBug>();

        Audio(Obj("Soundtracks"), null).gameObject.AddComponent<TCS_Soundtracks>().type = TCS_Soundtracks.Type.Highway;
        // Only the night scene gets the ambient wolf and owl sounds.
        if (night)
        {
            TCS_SFXAmbient ambient = Add<TCS_SFXAmbient>("Ambient");
            ambient.wolfSound = new AudioClip("Wolf", 3f);
            ambient.owlSound = new AudioClip("Owl", 3f);
        }
        Add<TCS_SelfDestroy>("StartEffect");
        Add<Joystick>("Joystick", canvas).JoystickPaddle = Obj("Paddle", canvas);
        Add<MouseLook>("FreeLook");
        Add<Movement>("Rain");
        GameObject streetLight = Obj("StreetLight", x: 10f, y: 5f, z: 300f);
        streetLight.AddComponent<Light>();
        streetLight.AddComponent<Lights_Check>();
        CameraSwitcerForDemoScene switcher = Add<CameraSwitcerForDemoScene>("CameraSwitcher");
        switcher.Cameras = new[] { Add<Camera>("DemoCamera1", switcher.gameObject).gameObject, Add<Camera>("DemoCamera2", switcher.gameObject).gameObject };
        // Of the two demo cameras, the second starts with its Camera disabled.
        switcher.Cameras[1].GetComponent<Camera>().enabled = false;
    }

    // What the highway and the arena share: camera, General, LevelManager, the gameplay menu and its
    // canvases, the game-over panel and the viewport. Returns the canvas.
    static GameObject Hud()
    {
        // The pivot carries TCS_VehicleCamera. Its child camera is tagged "cam", and General gets
        // both the pivot and the camera.
        GameObject pivot = Obj("VehicleCamera");
        pivot.AddComponent<TCS_VehicleCamera>();
        GameObject camera = Camera("Camera", pivot);
        camera.tag = "cam";
        camera.AddComponent<FlareLayer>();
        General general = Add<General>("General");
        general.VehicleCamera = pivot;
        general.camera_Transform = camera;
        general.custom_Transform = Obj("CustomTransform");
        general.curveController = Obj("CurvedWorld");
        general.curveController.AddComponent<CurvedWorld_Controller>();

        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<TCS_CanvasElements>();
        general.PausePanel = Obj("PausePanel", canvas, active: false);
        // The pause panel's buttons call General methods of the same names.
        foreach (string m in new[] { "ResumeButton", "Restartbutton", "MainMenuButton" }) Btn(general.PausePanel, general, m);
        general.FailPanel = Obj("FailPanel", canvas, active: false);

        TCS_MenuHandlerGameplay menu = Add<TCS_MenuHandlerGameplay>("MenuHandlerGameplay", canvas);
        // This object must keep the name "GameplayCanvas" as a direct child of the canvas, because
        // ArenaScene finds it by that name.
        GameObject hud = menu.gameplayCanvas = Obj("GameplayCanvas", canvas);
        Btn(hud, general, "PauseButton").gameObject.AddComponent<TCS_ButtonSound>();
        Btn(hud, general, "CameraChange");
        Btn(hud, menu, "OptionsMenu");
        Button horn = Btn(hud, null, null, name: "Horn");
        // Horn is created with no call and then wired to the TCS_ButtonSiren added to its own
        // object.
        horn.onClick.AddCall(horn.gameObject.AddComponent<TCS_ButtonSiren>(), "Horn");
        menu.totalEnergyBar = Add<Slider>("EnergyBar", hud);
        menu.nosBar = Add<Slider>("NosBar", hud);
        menu.totalPointsLabel = Label(hud, "Points");
        menu.totalPointsLabel.gameObject.AddComponent<Animation>();
        menu.totalPointsLabel.gameObject.AddComponent<TCS_TextScaler>();
        menu.enemiesLeftLabel = Label(hud, "EnemiesLeft");
        menu.overSpeedBarAnimator = Add<Animator>("OverSpeedBar", hud);
        menu.overSpeedBarText = Label(menu.overSpeedBarAnimator.gameObject, "OverSpeedCoins");
        menu.closeCallCounter = Label(hud, "CloseCalls");
        menu.speed = Label(hud, "Speed");
        menu.tiltInfo = Obj("TiltInfo", hud, active: false);
        Add<TCS_UAdsFreeCoins>("FreeCoins", hud);

        menu.optionsMenu = Obj("OptionsPanel", canvas, active: false);
        menu.soundSprite = Btn(menu.optionsMenu, menu, "EnableSound").GetComponent<Image>();
        menu.soundsONSprite = new Sprite("SoundOn");
        menu.soundsOFFSprite = new Sprite("SoundOff");
        Btn(menu.optionsMenu, menu, "ResetCar");
        // These names differ from the methods because the game-over canvas also has RestartScene
        // and MainMenu buttons, and the HUD already has a button named OptionsMenu.
        Btn(menu.optionsMenu, menu, "RestartScene", name: "OptionsRestart");
        Btn(menu.optionsMenu, menu, "MainMenu", name: "OptionsMainMenu");
        Btn(menu.optionsMenu, menu, "OptionsMenu", name: "OptionsResume");

        menu.gameoverCanvas = Obj("GameOverCanvas", canvas, active: false);
        TCS_GameOverPanel over = Add<TCS_GameOverPanel>("GameOverPanel", menu.gameoverCanvas);
        over.titleText = Label(over.gameObject, "GameOverTitle");
        over.scoreText = Label(over.gameObject, "GameOverScore");
        Btn(menu.gameoverCanvas, menu, "RestartScene");
        Btn(menu.gameoverCanvas, menu, "MainMenu");
        TCS_UAdsWatchVideoToContinue watch = Add<TCS_UAdsWatchVideoToContinue>("WatchVideoToContinue", menu.gameoverCanvas);
        watch.content = Obj("Content", watch.gameObject);
        watch.counterText = Label(watch.content, "Counter");

        LevelManager level = Add<LevelManager>("LevelManager", canvas);
        // The speed counter label starts inactive; the other LevelManager labels start active.
        level.speedCounterLabel = Label(canvas, "SpeedCounter", false);
        level.kiloMeterLabel = Label(canvas, "Kilometers");
        level.level_DetailLabel = Label(canvas, "LevelDetail");
        level.gameWinPanel = Obj("GameWinPanel", canvas, active: false);
        level.level_WinLabel = Label(level.gameWinPanel, "LevelWin");
        Btn(level.gameWinPanel, level, "OnClickNext");
        Add<TCS_Viewport>("Viewport", canvas).pointsText = Label(canvas, "ViewportPoints");
        return canvas;
    }

    // ---- Arena -----------------------------------------------------------------------------------

    static void ArenaScene()
    {
        TCS_GameplayHandler gameplay = Add<TCS_GameplayHandler>("GameplayHandler");
        gameplay._gameType = TCS_GameplayHandler.GameType.arenaMode;
        // The arena player spawn is at local (0, 1, -15). Unlike the highway, no day type is set
        // here.
        gameplay.spawnPoint = Obj("SpawnPoint", gameplay.gameObject, 0f, 1f, -15f).transform;
        gameplay.playerCars = PlayerCars();
        TCS_ArenaHandler arena = Add<TCS_ArenaHandler>("ArenaHandler");
        GameObject canvas = Hud();

        arena.aiCars = Enumerable.Range(1, 3).Select(i => Host.Prefab("AICar" + i)).ToArray();
        // There are four AI spawn points at y 0.7 and z -5, 0, 5 and 10, but only three AI car
        // prefabs.
        arena.aiSpawnPositions = Enumerable.Range(0, 4).Select(i => Obj("AISpawn" + i, arena.gameObject, 0f, 0.7f, -5f + 5f * i).transform).ToArray();
        arena.introCamera = Camera("IntroCamera").GetComponent<Camera>();
        arena.introCamera.gameObject.AddComponent<Animator>();
        // Transform.Find searches only the canvas's direct children, which is where Hud puts
        // GameplayCanvas.
        arena.gameplayCanvas = canvas.transform.Find("GameplayCanvas").gameObject;
        arena.platform = Obj("Platform", y: -0.5f);
        // The platform is 40 by 40 and 1 thick. It sits at y -0.5, so its top is at y 0, and its
        // Animator starts disabled.
        Box(arena.platform, 40f, 1f, 40f);
        arena.platform.AddComponent<Animator>().enabled = false;
        GameObject deadZone = Obj("DeadZone", y: 0f, z: 40f);
        deadZone.tag = "DeadZone";
        // The dead zone is a trigger 60 wide and 40 deep, centred at z 40.
        Box(deadZone, 60f, 4f, 40f, true);
        Button skip = Btn(canvas, arena, "SkipIntro");
        // One click on the skip button calls SkipIntro on the arena and then OnClick on
        // TCS_ButtonSkip, in the order the calls were added.
        skip.onClick.AddCall(skip.gameObject.AddComponent<TCS_ButtonSkip>(), "OnClick");
        arena.skipUIButton = skip.gameObject;
        Add<RCC_AIWaypointsContainer>("Waypoints");
        RCC_AIBrakeZonesContainer brakeZones = Add<RCC_AIBrakeZonesContainer>("BrakeZones");
        GameObject brakeZone = Obj("BrakeZone", brakeZones.gameObject, z: 15f);
        Box(brakeZone, 10f, 2f, 4f, true);
        brakeZone.AddComponent<RCC_AIBrakeZone>();
        // The brake zone is added to the container's list by hand, and its trigger box sits at z
        // 15.
        brakeZones.brakeZones.Add(brakeZone.transform);

        TCS_ChopperSledge sledge = Add<TCS_ChopperSledge>("ChopperSledge");
        // The sledge sits at world position (15, 3, 0), with a wheel collider and a Sledge child.
        sledge.transform.position = new Vector3(15f, 3f, 0f);
        sledge.col = Add<WheelCollider>("SledgeWheel", sledge.gameObject);
        sledge.sledge = Obj("Sledge", sledge.gameObject).transform;

        GameObject health = Obj("PlayerHealth");
        health.AddComponent<Animator>();
        Audio(health, "Hurt");
        health.AddComponent<PlayerMovement>();
        PlayerHealth playerHealth = health.AddComponent<PlayerHealth>();
        playerHealth.healthSlider = Add<Slider>("HealthSlider", canvas);
        // The health slider starts at the PlayerHealth component's startingHealth, and the damage
        // image starts fully transparent.
        playerHealth.healthSlider.value = playerHealth.startingHealth;
        playerHealth.damageImage = Add<Image>("DamageImage", canvas);
        playerHealth.damageImage.color = Color.clear;
        playerHealth.deathClip = new AudioClip("Death", 2f);
        Label(canvas, "Total").gameObject.AddComponent<TCS_DisplayTotal>();
    }
}
