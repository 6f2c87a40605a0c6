// The host's part of the Unity player: the scenes "MainMenu" and "GameScene" and the prefabs, built
// in code as a scene file would hold them. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Globalization;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes' objects in code. Register fills the prefab fields that the builders read, so
/// it runs before the first load. Each builder starts a new roots list, which Root fills and
/// Activate walks at the end.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The three car prefabs, made once in Register. Every MainMenu build hands this same array to
    /// CarsDataModel.
    /// </summary>
    private static GameObject[] carPrefabs;
    private static GameObject raceItemPrefab;
    private static GameObject careerButtonPrefab;
    private static GameObject radarPointPrefab;
    /// <summary>
    /// The roots of the scene being built. Each builder replaces it with a new list before its
    /// first Root call, so roots from an earlier build are not activated again.
    /// </summary>
    private static List<GameObject> roots;

    public static void Register()
    {
        // Only the builder methods are registered here, and the scene objects are made when a
        // builder runs. The prefabs below are made now, once, and every build shares them.
        Host.RegisterScene("MainMenu", BuildMainMenu);
        Host.RegisterScene("GameScene", BuildGameScene);

        // With no parent, Make leaves each prefab root inactive.
        GameObject smoke = Make("DriftSmoke");
        smoke.AddComponent<ParticleSystem>();
        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletScript>().damage = 10;
        // Only the WheelCollider is kept. Its game object is what goes to MakePrefab below.
        WheelCollider wheel = Make("WheelColliderTemplate").AddComponent<WheelCollider>();
        // The arguments after the name are armor, max speed, motor torque, acceleration and
        // destruction power. Hermes is given no bullet, so Car gives it no GunController; the
        // other two get a gun.
        carPrefabs = new[]
        {
            Car(CarID.Hermes, "Hermes", 50, 15, 80, 7.5f, 40, DriveType.BackDrive, CarSoundFamily.SportsCar, null, smoke, wheel),
            Car(CarID.Cadillac, "Cadillac", 70, 13, 90, 6, 60, DriveType.FrontDrive, CarSoundFamily.Classic, bullet, smoke, wheel),
            Car(CarID.BTR90, "BTR-90", 120, 11, 120, 4.2f, 100, DriveType.AllWheelDrive, CarSoundFamily.Truck, bullet, smoke, wheel),
        };

        raceItemPrefab = Make("RaceItem");
        CareerRaceItem item = raceItemPrefab.AddComponent<CareerRaceItem>();
        // These children get a RectTransform and keep their active state, so the prefab root is
        // the only inactive object in the item.
        item.TrackIcon = Make("TrackIcon", raceItemPrefab.transform, true).AddComponent<Image>();
        item.RaceStateImage = Make("RaceState", raceItemPrefab.transform, true).AddComponent<Image>();
        item.RaceTitle = Label("RaceTitle", raceItemPrefab.transform);
        item.Reward = Label("Reward", raceItemPrefab.transform);
        item.CountOfLaps = Label("Laps", raceItemPrefab.transform);
        item.Complexity = Label("Complexity", raceItemPrefab.transform);
        item.CountOfOtherPlayers = Label("Opponents", raceItemPrefab.transform);
        item.RaceFinishedPosition = Label("FinishedPosition", raceItemPrefab.transform);

        careerButtonPrefab = Make("RaceButton", null, true);
        ((RectTransform)careerButtonPrefab.transform).sizeDelta = new Vector2(120, 60);
        careerButtonPrefab.AddComponent<Button>();
        CareerButton careerButton = careerButtonPrefab.AddComponent<CareerButton>();
        careerButton.Back = careerButtonPrefab.AddComponent<Image>();
        careerButton.SelectionImage = Make("Selection", careerButtonPrefab.transform, true).AddComponent<Image>();
        // The selection marker starts hidden on the button prefab.
        careerButton.SelectionImage.gameObject.SetActive(false);
        careerButton.Index = Label("Number", careerButtonPrefab.transform);
        careerButton.openedNotCompletedColor = Color.white;
        careerButton.completedColor = Color.green;
        careerButton.notCompletedColor = Color.black;

        radarPointPrefab = Make("RadarPoint", null, true);
        radarPointPrefab.AddComponent<RawImage>();

        // The wheel goes in as wheel.gameObject, because the template was kept as its component.
        foreach (GameObject prefab in new[] { smoke, bullet, wheel.gameObject, raceItemPrefab, careerButtonPrefab, radarPointPrefab })
        {
            Host.MakePrefab(prefab);
        }
        foreach (GameObject prefab in carPrefabs)
        {
            Host.MakePrefab(prefab);
        }
    }

    // A root is made inactive, so its Awake and Start run when the scene activates it.
    private static GameObject Make(string name, Transform parent = null, bool ui = false)
    {
        // Objects made with ui true get a RectTransform instead of a plain Transform. Every cast
        // to RectTransform in this class depends on that flag.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the local position, rotation and scale as set relative to the
            // parent, instead of keeping the world pose.
            go.transform.SetParent(parent, false);
        }
        else
        {
            go.SetActive(false);
        }
        return go;
    }

    private static GameObject Root(string name, bool ui = false)
    {
        // Adds to the current roots list, so a builder must have set that list first. Only objects
        // made here are switched on by Activate.
        GameObject go = Make(name, null, ui);
        roots.Add(go);
        return go;
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button Press(string name, Transform parent, UnityAction action)
    {
        // Program.Click matches the object's name, so "click NAME" presses this button, but only
        // while it and all its parents are active.
        Button button = Make(name, parent, true).AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    private static Transform At(string name, Transform parent, Vector3 position, Quaternion rotation)
    {
        // The position and rotation are local to the parent. With a null parent, Make would leave
        // the object inactive.
        Transform t = Make(name, parent).transform;
        t.localPosition = position;
        t.localRotation = rotation;
        return t;
    }

    private static void Activate()
    {
        // Roots are switched on in the order Root added them, so reordering the Root calls changes
        // the order in which their components wake.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    private static GameObject Car(CarID id, string carName, float armor, float maxSpeed, float torque, float acceleration, float power, DriveType drive,
        CarSoundFamily family, GameObject bullet, GameObject smoke, WheelCollider wheel)
    {
        // The object takes the CarID name, e.g. "BTR90", while carName holds the shown name
        // "BTR-90".
        GameObject car = Make(id.ToString());
        car.tag = "Car";
        car.AddComponent<Rigidbody>().mass = 1000;
        CarController controller = car.AddComponent<CarController>();
        controller.carID = id.ToString();
        controller.carName = carName;
        controller.armor = armor;
        controller.maxSpeed = maxSpeed;
        controller.maxMotorTorque = torque;
        controller.acceleraton = acceleration;
        controller.destructionPower = power;
        controller.driveType = drive;
        controller.Avatar = new Sprite();
        controller.wheelColliderPrefab = wheel;
        controller.DriftFumePrefab = smoke;
        controller.COM = At("COM", car.transform, new Vector3(0, 0.3f, 0), Quaternion.identity);
        controller.Fume = Make("Fume", car.transform);
        // Fume and Fire start inactive.
        controller.Fume.SetActive(false);
        controller.Fire = Make("Fire", car.transform);
        controller.Fire.SetActive(false);
        // The wheels sit 0.8 to each side, 1.3 ahead or behind the centre and 0.35 up, with the
        // left wheel first in each pair.
        controller.FrontWheels = new[] { Wheel("WheelFL", car, -0.8f, 1.3f), Wheel("WheelFR", car, 0.8f, 1.3f) };
        controller.BackWheels = new[] { Wheel("WheelBL", car, -0.8f, -1.3f), Wheel("WheelBR", car, 0.8f, -1.3f) };
        // The box sits under Colliders/Base and is 1.8 wide, 1.2 high and 4.2 long.
        Make("Base", Make("Colliders", car.transform).transform).AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.2f, 4.2f);
        // The intact body and the two smashed bodies each get nine parts.
        Parts(Make("Body", car.transform).transform);
        Transform smashed = Make("SmashedCarBodies", car.transform).transform;
        Parts(Make("Smashed1", smashed).transform);
        Parts(Make("Smashed2", smashed).transform);

        GameObject hudObject = Make("InfoHUD", car.transform, true);
        // The HUD starts inactive, so Program.Show leaves its labels out until something activates
        // it.
        hudObject.SetActive(false);
        InfoHUD hud = hudObject.AddComponent<InfoHUD>();
        Transform hudCanvas = Make("HUDCanvas", hudObject.transform, true).transform;
        hud.avatar = Make("Avatar", hudCanvas, true).AddComponent<Image>();
        hud.name = Label("HUDName", hudCanvas);
        hud.HPLine = Make("HP", hudCanvas, true).AddComponent<Image>();
        hud.HPLine.rectTransform.sizeDelta = new Vector2(100, 10);
        hud.currentLap = Label("HUDPlace", hudCanvas);
        hud.LapsCount = Label("HUDCars", hudCanvas);
        controller.infoHUD = hudObject.transform;

        // Three separate audio sources, one each for engine, car and wheels, all children of the
        // car.
        CarSoundsController sounds = car.AddComponent<CarSoundsController>();
        sounds.soundFamily = family;
        sounds.Engine = Make("EngineSound", car.transform).AddComponent<AudioSource>();
        sounds.Car = Make("CarSound", car.transform).AddComponent<AudioSource>();
        sounds.Wheels = Make("WheelsSound", car.transform).AddComponent<AudioSource>();
        controller.carAudioController = sounds;

        // Only cars given a bullet prefab get a GunController, with a muzzle 1 up and 2.5 ahead.
        if (bullet != null)
        {
            GunController gun = car.AddComponent<GunController>();
            gun.BulletPrefab = bullet;
            gun.bulletStartPos = At("Muzzle", car.transform, new Vector3(0, 1, 2.5f), Quaternion.identity);
            gun.shootSound = Make("ShootSound", car.transform).AddComponent<AudioSource>();
            gun.explosionSound = Make("ExplosionSound", car.transform).AddComponent<AudioSource>();
            controller.gunController = gun;
        }
        return car;
    }

    private static Wheel Wheel(string name, GameObject car, float x, float z)
    {
        Transform wheel = At(name, car.transform, new Vector3(x, 0.35f, z), Quaternion.identity);
        // The collider sits on the wheel object itself, and its Tyre child is the body.
        return new Wheel { collider = wheel.gameObject.AddComponent<WheelCollider>(), WheelBody = Make("Tyre", wheel).transform };
    }

    private static void Parts(Transform body)
    {
        for (int i = 0; i < 9; i++)
        {
            // Each part gets its own mesh, named after its body, e.g. "Smashed1Part4", so the
            // parts of the three bodies can be told apart by name.
            Make("Part" + i, body).AddComponent<MeshFilter>().mesh = new Mesh { name = body.name + "Part" + i };
        }
    }

    private static CareerUnit Race(string id, TrackID track, int laps, int reward, int position, CarID[] allowed, params CarID[] others)
    {
        // The cars after the allowed list become the opponents: rookie1 has two and armour3 has
        // five.
        return new CareerUnit { ID = id, trackID = track, circlesCount = laps, FirstPlaceReward = reward,
            positionInStartLine = position, ListOfAllowedCars = allowed, ListOfOtherCars = others };
    }

    // A car property: its value's text, and a line over a background 200 wide.
    private static CarPropertieWidget Property(string name, Transform parent)
    {
        var widget = new CarPropertieWidget { Value = Label(name + "Value", parent) };
        widget.BackgroungLine = (RectTransform)Make(name + "Background", parent, true).transform;
        // Background and progress line are both 200 by 10, and the line is a child of the
        // background, so it starts as wide as the background.
        widget.BackgroungLine.sizeDelta = new Vector2(200, 10);
        widget.CurrentProgressLine = (RectTransform)Make(name + "Line", widget.BackgroungLine, true).transform;
        widget.CurrentProgressLine.sizeDelta = new Vector2(200, 10);
        return widget;
    }

    private static SwipeCars Swipe(GameObject screen, Canvas canvas)
    {
        SwipeCars swipe = screen.AddComponent<SwipeCars>();
        swipe.canvas = canvas;
        swipe.screen = screen;
        swipe.SwipePanel = Make("SwipePanel", screen.transform, true).GetComponent<RectTransform>();
        // The panel is 1280 by 500 and sits 100 above its anchor.
        swipe.SwipePanel.anchoredPosition = new Vector2(0, 100);
        swipe.SwipePanel.sizeDelta = new Vector2(1280, 500);
        return swipe;
    }

    private static void BuildMainMenu()
    {
        // A new list, so Activate at the end switches on only this build's roots.
        roots = new List<GameObject>();
        Root("StorageController").AddComponent<StorageController>();

        CarsDataModel cars = Root("CarsDataModel").AddComponent<CarsDataModel>();
        cars.carPrefabs = carPrefabs;
        cars.BotsInfo = new[] { new BotInfo { Name = "Max" }, new BotInfo { Name = "Lena" }, new BotInfo { Name = "Ivan" } };
        cars.TracksList = new[]
        {
            new TrackInfo { Title = "Canyon", Description = "A loop through the canyon", texture = new Texture2D() },
            new TrackInfo { Title = "Harbour", Description = "Docks and cranes at night", texture = new Texture2D() },
        };

        // Rookie races allow only Hermes and Cadillac, while the Armour League allows all three
        // cars.
        CarID[] cheap = { CarID.Hermes, CarID.Cadillac };
        CarID[] all = { CarID.Hermes, CarID.Cadillac, CarID.BTR90 };
        // Rookie races use Track5 and the Armour League uses TrackTRN1. These are the same names
        // that GameScene gives its two track objects.
        Root("CareerDataModel").AddComponent<CareerDataModel>().Stages = new[]
        {
            new StageUnit { title = "Rookie Cup", description = "Three short races", CareerUnitList = new[]
            {
                Race("rookie1", TrackID.Track5, 2, 5000, 1, cheap, CarID.Cadillac, CarID.BTR90),
                Race("rookie2", TrackID.Track5, 2, 8000, 2, cheap, CarID.Hermes, CarID.Cadillac, CarID.BTR90),
                Race("rookie3", TrackID.Track5, 3, 12000, 3, cheap, CarID.BTR90, CarID.BTR90, CarID.Cadillac, CarID.Hermes),
            } },
            new StageUnit { title = "Armour League", description = "Heavy cars, longer races", CareerUnitList = new[]
            {
                Race("armour1", TrackID.TrackTRN1, 3, 20000, 2, all, CarID.BTR90, CarID.BTR90),
                Race("armour2", TrackID.TrackTRN1, 3, 30000, 4, all, CarID.BTR90, CarID.Hermes, CarID.Cadillac),
                Race("armour3", TrackID.TrackTRN1, 4, 50000, 5, all, CarID.BTR90, CarID.BTR90, CarID.BTR90, CarID.Cadillac, CarID.Hermes),
            } },
        };
        Root("LocalStore").AddComponent<LocalStore>();

        GameObject cameraObject = Root("Main Camera");
        // The stage and career screens are both given this one camera.
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        // A plain, non-UI root holding the world-space anchors: the two stages, 40 apart on x, and
        // the two camera start points.
        Transform world = Root("CareerWorld").transform;

        Canvas canvas = Root("Canvas", true).AddComponent<Canvas>();
        ScreenManager manager = Root("ScreenManager").AddComponent<ScreenManager>();

        // Screens are children of the canvas with no CanvasGroup, so they become active when the
        // canvas root is activated.
        GameObject menuObject = Make("MainMenuScreen", canvas.transform, true);
        manager.mainMenuScreen = menuObject.AddComponent<BaseScreen>();
        Label("Title", menuObject.transform, "Main menu");

        GameObject stageObject = Make("CareerStageScreen", canvas.transform, true);
        CareerStageScreen stage = manager.careerStageScreen = stageObject.AddComponent<CareerStageScreen>();
        stage.StagesInctanses = new[] { At("Stage1", world, Vector3.zero, Quaternion.identity), At("Stage2", world, new Vector3(40, 0, 0), Quaternion.identity) };
        stage.CameraStartPos = At("StageCameraStart", world, new Vector3(0, 6, -12), Quaternion.Euler(20, 0, 0));
        stage.camera = camera;
        stage.StageName = Label("StageName", stageObject.transform);
        stage.Description = Label("StageDescription", stageObject.transform);
        // Both arrow buttons call the same method, with true for next and false for previous.
        stage.NextStageButton = Press("NextStage", stageObject.transform, () => stage.ShowToNextStage(true)).gameObject;
        stage.PrevStageButton = Press("PrevStage", stageObject.transform, () => stage.ShowToNextStage(false)).gameObject;
        Press("ChooseStage", stageObject.transform, stage.MoveToNextScreen);
        Press("StageBack", stageObject.transform, stage.MoveToPreviousScreen);
        Swipe(stageObject, canvas);

        GameObject careerObject = Make("CareerScreen", canvas.transform, true);
        CareerScreen career = manager.careerScreen = careerObject.AddComponent<CareerScreen>();
        career.NextStepButton = Press("StartRace", careerObject.transform, career.MoveToNextScreen);
        // The Image sits on the same object as the StartRace button.
        career.NextStepButton.gameObject.AddComponent<Image>();
        career.NextButtonAllowedSprite = new Sprite { name = "Allowed" };
        career.NextButtonDisallowedSprite = new Sprite { name = "Locked" };
        career.CareerUnitPrefab = raceItemPrefab;
        // In local numbers, RaceCameraStart below sits at z 48, twelve short of this container's z
        // 60. That is the same 6 up and 12 back that StageCameraStart has from Stage1.
        career.CareerUnitsContainer = At("RaceItems", careerObject.transform, new Vector3(0, 0, 60), Quaternion.identity);
        career.CameraStartPos = At("RaceCameraStart", world, new Vector3(0, 6, 48), Quaternion.Euler(20, 0, 0));
        career.mainCamera = camera;
        career.CompletePreviousRacesBeforePanel = Make("NoticePanel", careerObject.transform, true);
        Label("Notice", career.CompletePreviousRacesBeforePanel.transform, "Complete the previous races first");
        Press("NoticeOK", career.CompletePreviousRacesBeforePanel.transform, career.OnCompletePreviousRacesBeforePanelOK);
        // The notice panel starts hidden, and its OK button calls back into the career screen.
        career.CompletePreviousRacesBeforePanel.SetActive(false);
        career.CareerButtonPrefab = careerButtonPrefab;
        career.ButtonsScrollRect = Make("RaceScroll", careerObject.transform, true).AddComponent<ScrollRect>();
        career.ButtonsScrollViewContent = (RectTransform)Make("RaceButtons", career.ButtonsScrollRect.transform, true).transform;
        // A height of 60, the height of one race button.
        career.ButtonsScrollViewContent.sizeDelta = new Vector2(0, 60);
        Press("NextRace", careerObject.transform, () => career.ShowNextCareerUnit(true));
        Press("PrevRace", careerObject.transform, () => career.ShowNextCareerUnit(false));
        Press("RacesBack", careerObject.transform, career.MoveToPreviousScreen);
        Swipe(careerObject, canvas);

        GameObject carObject = Make("CarSetupScreen", canvas.transform, true);
        CarSetupScreen carSetup = manager.carSetupScreen = carObject.AddComponent<CarSetupScreen>();
        carSetup.CarName = Label("CarName", carObject.transform);
        carSetup.Balance = Label("Balance", carObject.transform);
        carSetup.Price = Label("Price", carObject.transform);
        carSetup.BuyButton = Press("Buy", carObject.transform, carSetup.OnBuyButtonClick).gameObject;
        Press("NextCar", carObject.transform, () => carSetup.MoveToNextCar(true));
        Press("PrevCar", carObject.transform, () => carSetup.MoveToNextCar(false));
        Press("Go", carObject.transform, carSetup.MoveToNextScreen);
        Press("CarBack", carObject.transform, carSetup.MoveToPreviousScreen);
        carSetup.ArmorProperty = Property("Armor", carObject.transform);
        carSetup.SpeedProperty = Property("Speed", carObject.transform);
        carSetup.AccelerationProperty = Property("Acceleration", carObject.transform);
        carSetup.DestructionPowerProperty = Property("Power", carObject.transform);
        Swipe(carObject, canvas);

        GameObject trackObject = Make("TrackSetupScreen", canvas.transform, true);
        TrackSetupScreen track = trackObject.AddComponent<TrackSetupScreen>();
        track.Title = Label("TrackTitle", trackObject.transform);
        track.Description = Label("TrackDescription", trackObject.transform);
        track.TrackImage = Make("TrackImage", trackObject.transform, true).AddComponent<RawImage>();
        Press("NextTrack", trackObject.transform, () => track.ShowNextTrack(true));
        Press("PrevTrack", trackObject.transform, () => track.ShowNextTrack(false));
        Press("ChooseTrack", trackObject.transform, track.MoveToNextScreen);
        // Back from the track screen goes straight to the main menu through the manager.
        Press("TrackBack", trackObject.transform, () => manager.ShowScreen(manager.mainMenuScreen));
        Swipe(trackObject, canvas);

        // The store is not a field of ScreenManager, so only the Store button on the main menu
        // opens it.
        GameObject storeObject = Make("StoreScreen", canvas.transform, true);
        StoreScreen store = storeObject.AddComponent<StoreScreen>();
        store.Balance = Label("StoreBalance", storeObject.transform);
        Press("StoreBack", storeObject.transform, () => manager.ShowScreen(manager.mainMenuScreen));
        foreach (PurchasableVirtualItem item in new PurchasableVirtualItem[] { GameStoreAssets.SMALL_DOLLARS_PACK,
            GameStoreAssets.AVERAGE_DOLLARS_PACK, GameStoreAssets.BIG_DOLLARS_PACK, GameStoreAssets.HUGE_DOLLARS_PACK, GameStoreAssets.NO_ADS_LTVG })
        {
            // Each item must be bought with market money, or the cast throws. The price is written
            // with two decimals in the invariant culture: 2 becomes "2.00" and 0.99 stays "0.99".
            string price = ((PurchaseWithMarket)item.PurchaseType).Price.ToString("0.00", CultureInfo.InvariantCulture);
            // The button is named by ItemId, so "click" takes the item ID, and its text shows
            // name, price and a dollar sign. Each foreach pass has its own item variable, so each
            // lambda buys its own item.
            Press(item.ItemId, storeObject.transform, () => store.OnBuyButtonClick(item.ItemId)).gameObject.AddComponent<Text>().text = item.Name + " " + price + "$";
        }

        // The main menu's buttons come last because their lambdas use the screens made above.
        Press("Career", menuObject.transform, () => manager.ShowScreen(stage));
        Press("QuickRace", menuObject.transform, () => manager.ShowScreen(track));
        Press("Store", menuObject.transform, () => manager.ShowScreen(store));
        // Until this call, every object of the scene is under an inactive root.
        Activate();
    }

    private static void BuildGameScene()
    {
        // As in MainMenu, a fresh roots list, activated at the end.
        roots = new List<GameObject>();
        GameObject cameraObject = Root("Main Camera");
        cameraObject.tag = "MainCamera";
        // The camera starts 6 up and 25 back from the origin.
        cameraObject.transform.localPosition = new Vector3(0, 6, -25);
        GameController controller = Root("GameController").AddComponent<GameController>();
        controller.mainCamera = cameraObject.AddComponent<Camera>();
        // Track5 sits at the origin with radius 50, and TrackTRN1 sits at (200, 0, 100) with
        // radius 80.
        controller.Tracks = new[] { Track("Track5", Vector3.zero, 50), Track("TrackTRN1", new Vector3(200, 0, 100), 80) };
        GameInputController input = Root("GameInputController").AddComponent<GameInputController>();
        GameObject arrows = Root("ArrowControl");
        // One tagged object carries all three steering components.
        arrows.tag = "ArrowControl";
        arrows.AddComponent<ArrowsControl>();
        arrows.AddComponent<GyroscopeSteeringControl>();
        arrows.AddComponent<AutoAccelArrowsSteering>();

        AudioContainer audio = Root("AudioContainer").AddComponent<AudioContainer>();
        foreach (CarSoundFamily family in System.Enum.GetValues(typeof(CarSoundFamily)))
        {
            // Each sound family gets five entries. Hit has three clips and the others one each, so
            // each family has seven clips.
            foreach (SoundID sound in new[] { SoundID.EngineStart, SoundID.Acceleration, SoundID.Drift, SoundID.Explosion, SoundID.Hit })
            {
                var clips = new AudioClip[sound == SoundID.Hit ? 3 : 1];
                for (int i = 0; i < clips.Length; i++)
                {
                    // Each clip is 44100 samples of one channel at 44100 Hz, so one second long.
                    // It is named by family, sound and index, e.g. "TruckHit2".
                    clips[i] = AudioClip.Create(family + "" + sound + i, 44100, 1, 44100, false);
                }
                audio.CarSounds.Add(new AudioContainer.CarSound { soundFamily = family, soundID = sound, clips = clips });
            }
        }

        Transform canvas = Root("Canvas", true).transform;
        canvas.gameObject.AddComponent<Canvas>();
        GameWindow window = Make("GameWindow", canvas, true).AddComponent<GameWindow>();
        Transform windowTransform = window.transform;

        // Panel adds a CanvasGroup, so Program.Show hides a panel's texts when its alpha is 0.
        window.TopInfoPanel = Panel("TopInfoPanel", windowTransform, true);
        PositionInRaceWidget place = window.TopInfoPanel.gameObject.AddComponent<PositionInRaceWidget>();
        place.CurrentLap = Label("Lap", window.TopInfoPanel);
        place.LapsCount = Label("Laps", window.TopInfoPanel);
        place.CurrentPosition = Label("Place", window.TopInfoPanel);
        place.CarsCount = Label("Cars", window.TopInfoPanel);
        Speedometer speedometer = Make("Speedometer", window.TopInfoPanel, true).AddComponent<Speedometer>();
        speedometer.speedometerArrow = Make("SpeedArrow", speedometer.transform, true).AddComponent<RawImage>();
        speedometer.speedLabel = Label("Speed", speedometer.transform);
        speedometer.timeLabel = Label("LapTime", speedometer.transform);
        Press("Pause", window.TopInfoPanel, window.OnPause);

        window.CarControlsPanel = Panel("CarControlsPanel", windowTransform, true);
        // All three control panels start inactive.
        window.CarControlTypePanels = new[]
        {
            Panel("ArrowKeysPanel", window.CarControlsPanel, false).gameObject,
            Panel("GyroscopePanel", window.CarControlsPanel, false).gameObject,
            Panel("AutoAccelPanel", window.CarControlsPanel, false).gameObject,
        };
        // Shoot starts inactive, so "click Shoot" finds no active button and "show" leaves it out
        // until something activates it.
        window.ShootButton = Press("Shoot", window.CarControlsPanel, input.Shoot).gameObject;
        window.ShootButton.SetActive(false);

        // The pause, results and smashed panels start inactive, so their buttons can be clicked
        // only once the panel is active.
        window.PausePanel = Panel("PausePanel", windowTransform, false);
        PauseWindow pause = window.PausePanel.gameObject.AddComponent<PauseWindow>();
        Label("Paused", window.PausePanel, "Paused");
        Press("Resume", window.PausePanel, pause.OnResume);
        Press("Restart", window.PausePanel, pause.OnRestart);
        Press("PauseMenu", window.PausePanel, pause.OnLoadMenu);

        window.RaceResultsPanel = Panel("ResultsPanel", windowTransform, false);
        Label("Results", window.RaceResultsPanel, "Race over");
        Press("Menu", window.RaceResultsPanel, window.OnMenuButtonClick);
        Press("Again", window.RaceResultsPanel, window.OnRestartButtonClick);

        window.FinalCarSmashedPanel = Panel("SmashedPanel", windowTransform, false);
        Label("Smashed", window.FinalCarSmashedPanel, "Your car is smashed");
        Press("SmashedMenu", window.FinalCarSmashedPanel, window.OnMenuButtonClick);
        Press("SmashedRestart", window.FinalCarSmashedPanel, window.OnRestartButtonClick);

        RectTransform countdown = Panel("Countdown", windowTransform, true);
        countdown.gameObject.AddComponent<AudioSource>();
        // The countdown panel is active from the start and has its own audio source.
        countdown.gameObject.AddComponent<RacePreviewAnimations>().CounterLabel = Label("Counter", countdown);

        // The radar hangs off the canvas, not off the game window.
        Radar radar = Make("Radar", canvas, true).AddComponent<Radar>();
        radar.gameObject.AddComponent<CanvasRenderer>();
        radar.fullMap = (RectTransform)Make("RadarMap", radar.transform, true).transform;
        // Uses the RawImage of the prefab made in Register.
        radar.carPointPrefab = radarPointPrefab.GetComponent<RawImage>();
        radar.enemyCarPointTexture = new Texture2D { name = "Enemy" };
        radar.selfCarPointTexture = new Texture2D { name = "Self" };
        radar.destroyedCarPointTexture = new Texture2D { name = "Destroyed" };
        Activate();
    }

    // A track, inactive until GameController picks it: its start grid at origin, a light, two skies,
    // and a closed loop of waypoints, a circle of this radius driven clockwise from the start line.
    private static GameObject Track(string name, Vector3 origin, float radius)
    {
        // Made with Make, not Root, so Activate leaves the track inactive.
        GameObject trackObject = Make(name);
        trackObject.transform.localPosition = origin;
        TrackScript track = trackObject.AddComponent<TrackScript>();
        track.StartPoint = At("StartPoint", trackObject.transform, Vector3.zero, Quaternion.identity);
        for (int group = 0; group < 2; group++)
        {
            // Two rows of three slots sit behind StartPoint: rows at z -6 and -12, slots at x -3,
            // 0 and 3, six slots in all. The largest race, armour3, has the player and five
            // others.
            Transform slots = At("Group" + group, track.StartPoint, new Vector3(0, 0, -6 - 6 * group), Quaternion.identity);
            for (int slot = 0; slot < 3; slot++)
            {
                At("Slot" + slot, slots, new Vector3(-3 + 3 * slot, 0, 0), Quaternion.identity);
            }
        }
        track.MainLight = Make("Light", trackObject.transform).AddComponent<Light>();
        track.SkyBoxes = new[]
        {
            new TrackScript.SkyBoxInfo { skyBox = new Material { name = "Day" }, lightIntensity = 1.2f, lightColor = Color.white },
            new TrackScript.SkyBoxInfo { skyBox = new Material { name = "Dusk" }, lightIntensity = 0.6f, lightColor = Color.red },
        };

        var way = new WaypointsContainer.Way();
        Transform waypoints = Make("Waypoints", trackObject.transform).transform;
        for (int i = 0; i < 12; i++)
        {
            // Twelve points, 30 degrees apart.
            float angle = i * 30 * Mathf.Deg2Rad;
            // A circle centred at (radius, 0, 0) through the start. For radius 50, point 0 is (0,
            // 0, 0), point 3 is (50, 0, 50) and point 6 is (100, 0, 0).
            var position = new Vector3(radius - radius * Mathf.Cos(angle), 0, radius * Mathf.Sin(angle));
            // This is the position's derivative by angle, so each waypoint faces along the loop.
            // At point 0 it is +z, the start point's forward, and Program.Drive places the car one
            // unit along it.
            var along = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            way.WayPoints.Add(At("Waypoint" + i, waypoints, position, Quaternion.LookRotation(along)));
        }
        // One Way per track. Program.Drive reads Ways[0] and wraps from point 11 back to point 0.
        waypoints.gameObject.AddComponent<WaypointsContainer>().Ways = new[] { way };
        return trackObject;
    }

    private static RectTransform Panel(string name, Transform parent, bool active)
    {
        GameObject panel = Make(name, parent, true);
        // Program's Visible checks this CanvasGroup for alpha 0.
        panel.AddComponent<CanvasGroup>();
        panel.SetActive(active);
        // The cast holds because ui is true.
        return (RectTransform)panel.transform;
    }
}
