/*
 * Drives whole races through the game's host and checks what the player sees and what the cars do.
 * It covers the start line and countdown, wheel torque and steering per control scheme, laps and
 * places, collisions and damage meshes, shooting, pause, engine sounds, track setup and lap
 * timing. Each fact starts a race with Game.Race, moves time on with Host.RunFrames or
 * Host.RunSeconds, and reads GameController.instance, the player's CarController and UI texts.
 * Restarts reload GameScene, so GameController.instance and the player's car are new objects
 * afterwards. The frame counts asserted below fit 0.02 s per frame: eight frames are 0.16 s and
 * fifty frames are one second.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    [Fact]
    public void RaceStartPlacesCarsNamesBotsAndCountsDown()
    {
        // The player drives Hermes over two laps against a Cadillac and a BTR90; the start slot is
        // set afterwards and asserted only after Restart reloads the scene.
        Game.Race("Hermes", 2, "Cadillac", "BTR90");
        CarsDataModel.instance.GameConfigData.PositionInStartLine = 1;
        CarController car = Restart();
        List<CarController> cars = GameController.instance.otherCars;
        // otherCars holds the player first, then the bots in the order given to Game.Race.
        Assert.Equal(new[] { "Hermes", "Cadillac", "BTR90" }, cars.Select(c => c.carID));
        // Slot 1 puts the player at the centre of the row at z -6, with the two bots 3 units to
        // either side.
        Near(new Vector3(0, 0, -6), car.transform.position);
        Near(new Vector3(-3, 0, -6), cars[1].transform.position);
        Near(new Vector3(3, 0, -6), cars[2].transform.position);
        Assert.Equal("Player", car.playerName);
        // Intersect yields distinct names, so a count of 2 means each bot got a different name
        // from this list.
        Assert.Equal(2, cars.Skip(1).Select(c => c.playerName).Intersect(new[] { "Max", "Lena", "Ivan" }).Count());

        var shown = new List<(string text, int frame)>();
        // 250 frames are five seconds, which leaves room for three one-second steps plus "Start".
        for (int frame = 0; frame < 250; frame++)
        {
            Host.RunFrames(1);
            // An entry is recorded only when the counter text differs from the last recorded text,
            // pairing the new text with its frame.
            if (Game.Text("Counter") != (shown.Count == 0 ? "" : shown[^1].text))
            {
                shown.Add((Game.Text("Counter"), frame));
            }
            // The HUD panels must stay fully hidden while "2" is showing.
            if (Game.Text("Counter") == "2")
            {
                Assert.Equal(0f, Alpha("TopInfoPanel"));
                Assert.Equal(0f, Alpha("CarControlsPanel"));
            }
        }
        Assert.Equal(new[] { "3", "2", "1", "Start" }, shown.Select(s => s.text));
        // Each entry is paired with the one before it, e.g. "3" at frame f and "2" at f + 50 give
        // 50, so each step lasts one second.
        Assert.Equal(new[] { 50, 50, 50 }, shown.Skip(1).Select((s, i) => s.frame - shown[i].frame));
        Assert.Equal(1f, Alpha("TopInfoPanel"));
        Assert.Equal(1f, Alpha("CarControlsPanel"));
        Assert.Equal(0f, Alpha("Countdown"));
        // After the countdown the counter is no longer listed among the shown elements.
        Assert.DoesNotContain("Counter", Program.Show());
    }

    [Fact]
    public void DrivingGivesTorqueSteeringBrakeSpeedCapAndSpeedometer()
    {
        CarController car = Game.Race("Hermes", 2, "BTR90");
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", -0.5f);
        Host.RunFrames(1);
        // Hermes drives only its back wheels, with 80 on each at full throttle.
        Assert.Equal(new[] { 0f, 0f, 80f, 80f }, Wheels(car).Select(w => w.motorTorque));
        // Half left input gives -20 on the front wheels, half of the 40 that full input gives in
        // the schemes below.
        Assert.Equal(new[] { -20f, -20f, 0f, 0f }, Wheels(car).Select(w => w.steerAngle));
        Assert.All(Wheels(car), w => Assert.Equal(0f, w.brakeTorque));
        Host.SetAxis("Vertical", 0);
        Host.RunFrames(1);
        Assert.Equal(0f, car.currentMotorTorque);
        // With no throttle every wheel brakes with 35 and gets no motor torque.
        Assert.All(Wheels(car), w => Assert.Equal(35f, w.brakeTorque, 3));
        Assert.All(Wheels(car), w => Assert.Equal(0f, w.motorTorque));

        // Both speeds are above their caps, and one frame is enough to clamp them.
        car.CarRigidbody.velocity = new Vector3(0, 0, 30);
        GameController.instance.otherCars[1].CarRigidbody.velocity = new Vector3(20, 0, 0);
        Host.RunFrames(1);
        // The player's 30 is cut to 15.
        Near(new Vector3(0, 0, 15), car.CarRigidbody.velocity);
        // The bot's 20 is expected to become 11 * 0.95 = 10.45 along x.
        Near(new Vector3(11 * 0.95f, 0, 0), GameController.instance.otherCars[1].CarRigidbody.velocity);

        car.CarRigidbody.velocity = new Vector3(0, 0, 12);
        // The speedometer may not refresh every frame, so this waits up to ten frames for the new
        // reading.
        for (int i = 0; i < 10 && Game.Text("Speed") != "43"; i++)
        {
            Host.RunFrames(1);
        }
        Assert.Equal("43", Game.Text("Speed")); // 12 * 3.6
        // With a top speed of 15 the arrow angle is 360 - 235 * 12 / 15 = 360 - 188 = 172 degrees.
        Assert.Equal(360 - 235 * 12 / 15f, Game.Find("SpeedArrow").transform.rotation.eulerAngles.z, 3);
        car.raceInfo.currentLapTime = 83.305f;
        Host.RunFrames(8); // the next refresh, 0.16 s on
        // 83.305 + 0.16 = 83.465 s is shown as 1 minute, 23 seconds and 46.
        Assert.Equal("01' 23\" 46", Game.Text("LapTime"));

        // torques in wheel order FL, FR, BL, BR
        Host.SetPlatform(RuntimePlatform.Android);
        // The accelerometer tilt only matters for the gyroscope scheme, which steers from it.
        Host.SetAcceleration(new Vector3(-2, 0, 0));
        var schemes = new (string car, string panel, float[] torque, float steer)[]
        {
            ("Cadillac", "ArrowKeysPanel", new[] { 45f, 45f, 0f, 0f }, 40),
            ("BTR90", "GyroscopePanel", new[] { 60f, 60f, 60f, 60f }, -40),
            ("Hermes", "AutoAccelPanel", new[] { 0f, 0f, 80f, 80f }, 40),
        };
        // The scheme index is stored as CarControlType, so 0, 1 and 2 select arrow keys, gyroscope
        // and auto acceleration.
        for (int scheme = 0; scheme < 3; scheme++)
        {
            PlayerPrefs.SetInt("CarControlType", scheme);
            CarsDataModel.instance.GameConfigData.selectedCarID = schemes[scheme].car;
            car = Restart();
            Assert.True(Game.Find(schemes[scheme].panel).activeSelf);
            // Inputs go straight to carControls here, so no Input axes are involved.
            GameInputController.instance.carControls.SetVertical(0.5f);
            GameInputController.instance.carControls.SetHorizontal(1);
            Host.RunFrames(1);
            // At half input the Cadillac gives 45 on its front wheels, the BTR90 60 on all four,
            // and Hermes still gives its full 80 under auto acceleration.
            Assert.Equal(schemes[scheme].torque, Wheels(car).Select(w => w.motorTorque));
            // The gyroscope scheme steers -40 from the tilt, even though horizontal input is +1.
            Assert.Equal(schemes[scheme].steer, Wheels(car)[0].steerAngle);
        }
    }

    [Fact]
    public void LapsPlacesAndFinishingFirst()
    {
        CarController car = Game.Race("Hermes", 2, "Cadillac", "BTR90");
        int balance = StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID);
        GameConfigData config = CarsDataModel.instance.GameConfigData;
        // The career settings are changed after the race has started and are checked only at the
        // finish.
        config.isCareerMode = true;
        config.careerID = "rookie2";
        CarController bot = GameController.instance.otherCars[1];
        Assert.Equal(new[] { "2", "3" }, new[] { Game.Text("Laps"), Game.Text("Cars") });

        // One driven frame crosses the start line forwards, taking the lap from 0 to 1.
        Program.Drive(1);
        Assert.Equal(1, car.raceInfo.currentLap);
        Put(car, 11); // back over the line
        Assert.Equal(0, car.raceInfo.currentLap);
        // Thirteen frames from here take the lap from 0 to 2.
        Program.Drive(13);
        Assert.Equal(2, car.raceInfo.currentLap);
        Assert.Equal(new[] { "2", "1" }, new[] { Game.Text("Lap"), Game.Text("Place") });

        // Putting the bot a lap ahead should drop the player to second place within four frames.
        bot.raceInfo.currentLap = 3;
        Host.RunFrames(4);
        Assert.Equal("2", Game.Text("Place"));
        Assert.Equal(1, bot.raceInfo.currentPositionInRace);
        InfoHUD hud = bot.infoHUD.GetComponent<InfoHUD>();
        // The bot's floating HUD shows its name, "3" and "1", while the player's own floating HUD
        // stays hidden.
        Assert.Equal(new[] { bot.playerName, "3", "1" }, new[] { hud.name.text, hud.LapsCount.text, hud.currentLap.text });
        Assert.False(car.infoHUD.gameObject.activeSelf);
        bot.ApplyDamage(35);
        Host.RunFrames(4);
        // After 35 damage the bot's HP bar is expected to be 50 wide.
        Assert.Equal(50f, hud.HPLine.rectTransform.sizeDelta.x, 3);

        Radar radar = Game.Find("Radar").GetComponent<Radar>();
        // The first three radar points follow otherCars order: the player first, then the two
        // bots.
        RawImage[] points = Enumerable.Range(0, 3).Select(i => radar.fullMap.GetChild(i).GetComponent<RawImage>()).ToArray();
        Assert.Equal(new[] { "Self", "Enemy", "Enemy" }, points.Select(p => p.texture.name));
        // Enemy points sit at their car's world x and z, and the whole map is shifted by the
        // player's negated x and z.
        Assert.True(new Vector2(bot.transform.position.x, bot.transform.position.z) == points[1].rectTransform.anchoredPosition);
        Assert.True(new Vector2(-car.transform.position.x, -car.transform.position.z) == radar.fullMap.anchoredPosition);
        // 200 damage destroys the third car, and its radar point changes texture.
        GameController.instance.otherCars[2].ApplyDamage(200);
        Host.RunFrames(1);
        Assert.Equal("Destroyed", points[2].texture.name);

        // With the bot's lap set back to 0, the player finishes first.
        bot.raceInfo.currentLap = 0;
        Assert.DoesNotContain(Host.Objects, go => go.name == "ResultsPanel" && go.activeInHierarchy);
        Program.Drive(12);
        Assert.Equal(GameState.Finished, GameController.instance.gameState);
        Assert.Equal("Race over", Game.Text("Results"));
        Assert.Equal("2", Game.Text("Lap"));
        // First place in career race rookie2 pays 5000.
        Assert.Equal(balance + 5000, StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID));
        // rookie2 is expected to be the second unit of stage 0.
        Assert.True(CareerDataModel.instance.Stages[0].CareerUnitList[1].isCompleted);
        Assert.Equal(1, PlayerPrefs.GetInt("CareerRaceCompleted_rookie2"));
        Program.Click("Menu");
        Program.Click("Store");
        // balance + 5000 is added as integers before "$" is appended, because the expression is
        // evaluated left to right.
        Assert.Equal(balance + 5000 + "$", Game.Text("StoreBalance"));
    }

    [Fact]
    public void CollisionsDamageDeformSmokeAndSmash()
    {
        CarController car = Game.Race("Hermes", 2, "Cadillac");
        Program.Crash(10); // the Cadillac is on the right
        // A crash at speed 10 leaves 49 armor.
        Assert.Equal(49f, car.armor);
        // The crash lands at 0 degrees, the right side, which swaps part 4.
        Assert.Equal("Smashed1Part4", Mesh(car, 4));
        Assert.Equal("SportsCarHit1", car.carAudioController.Car.clip.name);
        Assert.Equal(1, Host.Vibrations);

        // A hit from behind (270 degrees) by a wall swaps part 5, but armor and the vibration
        // count are expected to stay the same.
        Hit(car, new GameObject("Wall"), 270, 10);
        Assert.Equal(49f, car.armor);
        Assert.Equal("Smashed1Part5", Mesh(car, 5));
        Assert.Equal(1, Host.Vibrations);

        Program.Crash(200); // 36 damage
        // 49 - 36 = 13, which is low enough to show smoke but no fire and no smashed panel.
        Assert.Equal(13f, car.armor);
        Assert.True(car.Fume.activeSelf);
        Assert.False(car.Fire.activeSelf);
        Assert.DoesNotContain(Host.Objects, go => go.name == "SmashedPanel" && go.activeInHierarchy);
        Program.Crash(200);
        // A second 36 would give -23, but armor is expected to stop at 0, where smoke gives way to
        // fire.
        Assert.Equal(0f, car.armor);
        Assert.False(car.Fume.activeSelf);
        Assert.True(car.Fire.activeSelf);
        Assert.Equal("Your car is smashed", Game.Text("Smashed"));
    }

    [Fact]
    public void ShootingFiresOnceASecondWithRecoilAndBulletsDamage()
    {
        CarController car = Game.Race("Cadillac", 2, "BTR90"); // the cheapest car with a gun
        CarController bot = GameController.instance.otherCars[1];
        // One second passes first, so the first shot falls outside any one-second wait.
        Host.RunSeconds(1);
        Host.PressKey(KeyCode.B);
        Host.RunFrames(1);
        Assert.Single(Bullets());
        Near(new Vector3(0, 0, 160), Bullets()[0].GetComponent<Rigidbody>().velocity);
        Near(new Vector3(0, 0, -3.5f), car.CarRigidbody.velocity); // 3500 / mass 1000
        // A second key press and a Shoot click within the same second both fire nothing.
        Host.PressKey(KeyCode.B);
        Host.RunFrames(1);
        Click("Shoot");
        Assert.Single(Bullets());
        Host.RunSeconds(1);
        Click("Shoot");
        // After another second the Shoot button fires again.
        Assert.Equal(2, Bullets().Length);

        // A bullet striking the bot lowers its armor to 110, and the bullet is removed within a
        // frame.
        Bullets()[0].SendMessage("OnCollisionEnter", new Collision { gameObject = bot.gameObject, contacts = new ContactPoint[1] });
        Host.RunFrames(1);
        Assert.Equal(110f, bot.armor);
        Assert.Single(Bullets());

        // Damage equal to the remaining armor smashes the player's car and plays an explosion
        // clip.
        car.ApplyDamage((int)car.armor);
        Assert.Equal("Your car is smashed", Game.Text("Smashed"));
        Assert.EndsWith("Explosion0", car.carAudioController.Car.clip.name);
    }

    [Fact]
    public void PauseStopsLapTimeResumeRestartAndMenu()
    {
        CarController car = Game.Race();
        Host.PressKey(KeyCode.Escape);
        // Two frames after Escape the game is paused.
        Host.RunFrames(2);
        Assert.Equal(GameState.Pause, GameController.instance.gameState);
        float lapTime = car.raceInfo.currentLapTime;
        Host.RunSeconds(1);
        // Lap time stays frozen for a whole second of paused time.
        Assert.Equal(lapTime, car.raceInfo.currentLapTime);
        Assert.Equal(1f, Alpha("PausePanel"));
        Assert.EndsWith("buttons: Pause Resume Restart PauseMenu\n", Program.Show());
        // While paused, the top HUD is dimmed to 0.4.
        Assert.Equal(0.4f, Alpha("TopInfoPanel"), 3);

        Click("Resume");
        // Resume takes effect in the click itself, before any frame runs.
        Assert.Equal(GameState.Race, GameController.instance.gameState);
        Assert.DoesNotContain(Host.Objects, go => go.name == "PausePanel" && go.activeInHierarchy);
        Host.RunFrames(5);
        Assert.True(car.raceInfo.currentLapTime > lapTime);

        GameController race = GameController.instance;
        Host.PressKey(KeyCode.Escape);
        Host.RunFrames(2);
        Click("Restart");
        Host.RunFrames(3);
        // Restart reloads GameScene, and after three frames a new GameController exists with the
        // player's car set.
        Assert.NotSame(race, GameController.instance);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.NotNull(GameController.instance.selfCarController);
        Host.PressKey(KeyCode.Escape);
        Host.RunFrames(2);
        Click("PauseMenu");
        // The pause menu button leaves for the main menu, checked by its full screen listing.
        Assert.Equal("scene MainMenu\n  Title: Main menu\nbuttons: Career QuickRace Store\n", Program.Show());
    }

    [Fact]
    public void EngineSoundsStartThenLoopDriftAndPitch()
    {
        CarController car = Game.Race();
        CarSoundsController sounds = car.carAudioController;
        Host.RunSeconds(1);
        Assert.Equal("SportsCarEngineStart0", sounds.Engine.clip.name);
        Assert.False(sounds.Engine.loop);
        Assert.True(sounds.Engine.isPlaying);
        car.CarRigidbody.velocity = new Vector3(0, 0, 7.5f);
        Host.RunFrames(1);
        // While the one-shot start clip plays, pitch stays 1 even at speed 7.5.
        Assert.Equal(1f, sounds.Engine.pitch);

        Host.RunSeconds(1.2f);
        // After the start clip, the engine switches to a looping acceleration clip.
        Assert.Equal("SportsCarAcceleration0", sounds.Engine.clip.name);
        Assert.True(sounds.Engine.loop && sounds.Engine.isPlaying);
        Assert.Equal(1.25f, sounds.Engine.pitch, 4); // half of maxSpeed 15
        Assert.False(sounds.Wheels.isPlaying);

        // A velocity at 45 degrees to the car's forward starts the drift sound and smoke.
        car.CarRigidbody.velocity = new Vector3(8, 0, 8);
        Host.RunFrames(1);
        Assert.Equal("SportsCarDrift0", sounds.Wheels.clip.name);
        Assert.True(sounds.Wheels.isPlaying);
        Assert.Equal(new[] { false, false, true, true }, Fumes(car)); // back drive
        car.CarRigidbody.velocity = new Vector3(0, 0, 12);
        Host.RunFrames(1);
        // Driving straight at 12 stops the drift sound and all smoke.
        Assert.False(sounds.Wheels.isPlaying);
        Assert.Equal(new[] { false, false, false, false }, Fumes(car));

        // Clearing the clip means any drift start would set it again, which the last assert would
        // catch.
        sounds.Wheels.clip = null;
        car.transform.position = new Vector3(0, 0.1f, -6);
        car.transform.rotation = Quaternion.Euler(0, 0, 25); // tilted, both back wheels on the ground
        car.CarRigidbody.velocity = new Vector3(8, 0, 8);
        Host.RunFrames(2);
        // The tilted car still counts as grounded, yet no drift starts.
        Assert.True(car.isGrounded());
        Assert.Null(sounds.Wheels.clip); // no drift starts
    }

    [Fact]
    public void TrackReadsStartSlotsAndPicksASky()
    {
        Game.Race();
        TrackScript track = TrackScript.instance;
        // The track has two groups of three start slots.
        Assert.Equal(new[] { 3, 3 }, track.carStartPoints.Select(group => group.Length));
        Assert.Equal("Slot2", track.carStartPoints[1][2].name);
        // Slot2 of the second group sits at z -12, one row behind the first row at -6.
        Near(new Vector3(3, 0, -12), track.carStartPoints[1][2].position);
        // Exactly one SkyBoxInfo must match the active skybox, and the main light takes its
        // intensity and color.
        TrackScript.SkyBoxInfo sky = Assert.Single(track.SkyBoxes, s => s.skyBox == RenderSettings.skybox);
        Assert.Equal(sky.lightIntensity, track.MainLight.intensity);
        Assert.Equal(sky.lightColor, track.MainLight.color);

        // Switching the track and restarting loads TrackTRN1 with its own start position.
        CarsDataModel.instance.GameConfigData.trackID = TrackID.TrackTRN1;
        CarController car = Restart();
        Assert.Equal("TrackTRN1", TrackScript.instance.name);
        Near(new Vector3(197, 0, 94), car.transform.position);
        Program.Drive(13);
        Assert.Equal(2, car.raceInfo.currentLap);
        Near(new Vector3(200, 0, 101), car.transform.position); // past TrackTRN1's start line
    }

    [Fact]
    public void DamageSectorsSwapTheirPartAndPart8OnHeavyHits()
    {
        // degrees from the car's right side, through its front
        var sectors = new (float angle, int part, bool shared)[]
        {
            (0, 4, true), (52, 2, false), (90, 0, true), (132, 1, false),
            (185, 3, true), (232, 6, false), (270, 5, true), (307, 7, false),
        };
        // Angles follow Hit: 0 is the car's right, 90 its front, 270 its back; shared sectors also
        // swap part 8 on a heavy hit.
        foreach ((float angle, int part, bool shared) in sectors)
        {
            // Each sector gets a fresh race, so every part starts with its Body mesh.
            CarController car = Game.Race("Hermes", 2, "Cadillac");
            GameObject other = GameController.instance.otherCars[1].gameObject;
            Hit(car, other, angle, 3); // light
            // A light hit swaps only the sector's own part to Smashed1.
            Assert.Equal(Enumerable.Range(0, 9).Select(i => (i == part ? "Smashed1" : "Body") + "Part" + i), Meshes(car));
            Hit(car, other, angle, 13); // heavy: 13 / 15 > 0.8
            // A light hit after the heavy one leaves the Smashed2 meshes in place.
            Hit(car, other, angle, 3);
            Assert.Equal(Enumerable.Range(0, 9).Select(i => (i == part || i == 8 && shared ? "Smashed2" : "Body") + "Part" + i), Meshes(car));
        }
    }

    [Fact]
    public void LapTimeStartsAgainOnANewLap()
    {
        CarController car = Game.Race();
        // Best lap time is 0 before any lap has been finished.
        Assert.Equal(0f, car.raceInfo.BestLapTime);
        Program.Drive(1);
        Host.RunSeconds(2);
        Program.Drive(12);
        Assert.Equal(2, car.raceInfo.currentLap);
        // Reaching lap 2 resets the current lap time to 0.
        Assert.Equal(0f, car.raceInfo.currentLapTime);
        Host.RunSeconds(1);
        Put(car, 11);
        Program.Drive(1); // lap 2 again: its clock goes on
        Assert.Equal(2, car.raceInfo.currentLap);
        // One second, plus one frame in Put and one in Drive, gives 1 + 2 * 0.02 = 1.04, so going
        // back over the line kept lap 2's clock.
        Assert.Equal(1.04f, car.raceInfo.currentLapTime, 3);
        float firstLap = car.raceInfo.BestLapTime; // lap 2 is not recorded yet
        Assert.True(firstLap > 2);
        Program.Drive(12); // the finish records lap 2: 1.04 + 12 frames
        // 1.04 + 12 * 0.02 = 1.28, which is lower than the first lap's time of more than 2, so it
        // becomes the best lap.
        Assert.Equal(1.28f, car.raceInfo.BestLapTime, 3);
    }

    // Game.Race returns before the cars' Start has run.

    private static CarController Restart()
    {
        // Reloading by name goes through the older LoadLevel API, and four frames let the new
        // scene's objects start.
        Application.LoadLevel("GameScene");
        Host.RunFrames(4);
        return GameController.instance.selfCarController;
    }

    private static void Click(string button)
    {
        // Any text returned by Program.Click fails the fact; a working button returns an empty
        // string.
        Assert.Equal("", Program.Click(button));
    }

    private static void Put(CarController car, int waypoint)
    {
        // The car is placed one unit ahead of a waypoint on the first route and turned to face
        // along it; the frame lets the race code react.
        Transform point = WaypointsContainer.instance.Ways[0].WayPoints[waypoint];
        car.transform.position = point.position + point.forward;
        car.transform.rotation = point.rotation;
        Host.RunFrames(1);
    }

    private static void Hit(CarController car, GameObject by, float degrees, float speed)
    {
        float angle = degrees * Mathf.Deg2Rad;
        // The contact point lies one unit from the car's centre, e.g. 90 degrees gives cos 0 and
        // sin 1, which is straight ahead, and 270 gives straight behind.
        Vector3 point = car.transform.position + car.transform.right * Mathf.Cos(angle) + car.transform.forward * Mathf.Sin(angle);
        // relativeVelocity always points along world forward, so only its size, the speed, changes
        // between calls.
        car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = by, relativeVelocity = Vector3.forward * speed, contacts = new[] { new ContactPoint { point = point } } });
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Unity's == on Vector3 compares approximately, so small float errors still pass, and the
        // message shows both vectors.
        Assert.True(expected == actual, expected + " != " + actual);
    }

    private static float Alpha(string panel)
    {
        // First throws if no object has that name.
        return Host.Objects.First(go => go.name == panel).GetComponent<CanvasGroup>().alpha;
    }

    private static WheelCollider[] Wheels(CarController car)
    {
        // Front wheels come before back wheels, which gives the FL, FR, BL, BR order used in the
        // torque tables.
        return car.FrontWheels.Concat(car.BackWheels).Select(w => w.collider).ToArray();
    }

    private static bool[] Fumes(CarController car)
    {
        // Smoke flags use the same wheel order as Wheels.
        return car.FrontWheels.Concat(car.BackWheels).Select(w => w.DriftFume.isPlaying).ToArray();
    }

    private static string Mesh(CarController car, int part)
    {
        return car.CarPartGameObjects[part].GetComponent<MeshFilter>().mesh.name;
    }

    private static IEnumerable<string> Meshes(CarController car)
    {
        // Reads the mesh names of all nine parts, 0 to 8.
        return Enumerable.Range(0, 9).Select(i => Mesh(car, i));
    }

    private static GameObject[] Bullets()
    {
        // Any object carrying a BulletScript counts as a bullet.
        return Host.Objects.Where(go => go.GetComponent<BulletScript>() != null).ToArray();
    }
}
