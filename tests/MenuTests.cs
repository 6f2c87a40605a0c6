using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Any reply other than an empty string fails the test and shows the reply as the actual value.
    /// </summary>
    private static void Press(string name)
    {
        Assert.Equal("", Program.Click(name));
    }

    private static void Drag(int x1, int y1, int x2, int y2)
    {
        Assert.Equal("", Program.Run(new[] { "drag", x1 + "", y1 + "", x2 + "", y2 + "" }));
    }

    /// <summary>
    /// Results follow the order of Host.Objects, and the tests index into them (buttons[0],
    /// buttons[2]), so that order matters.
    /// </summary>
    private static List<T> Live<T>() where T : Component
    {
        return Host.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
    }

    private static bool Active(string name)
    {
        return Host.Objects.Any(go => go.name == name && go.activeInHierarchy);
    }

    /// <summary>
    /// Reads the width of the bar named after the property, for example "ArmorLine" for "Armor".
    /// </summary>
    private static float Line(string property)
    {
        return ((RectTransform)Game.Find(property + "Line").transform).sizeDelta.x;
    }

    private static int Dollars => StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID);

    [Fact]
    public void StoreGrantsFirstLaunchAnswersByPriceAndFollowsBalanceEvents()
    {
        Assert.Equal(60000, Game.FirstLaunchBalance);
        // 29999 is one dollar below Hermes' price of 30000 shown at the car setup, so the first
        // check expects it to be unaffordable.
        Game.SetDollars(29999);
        Game.Load();
        LocalStore store = LocalStore.instance;
        Assert.False(store.CanBuyThisGood("Hermes"));
        Press("QuickRace");
        Press("ChooseTrack");
        Assert.Equal("29999$", Game.Text("Balance"));
        Assert.False(Active("Buy"));

        // One more dollar makes 30000: the balance text and the Buy button change without any
        // press, so the screen follows balance changes by itself.
        store.GiveMoney(1);
        Assert.True(store.CanBuyThisGood("Hermes"));
        Assert.Equal("30000$", Game.Text("Balance"));
        Assert.True(Active("Buy"));

        Press("CarBack");
        Press("TrackBack");
        Press("Store");
        // With the market not paying, the press leaves both balances unchanged at (30000, 0).
        Press("small_dollars_pack");
        Assert.Equal((30000, 0), (Dollars, StoreInventory.GetItemBalance(GameStoreAssets.NO_ADS_LIFETIME_PRODUCT_ID)));
        Assert.False(store.isAdsDisabled);
        // Market.Pays is static, so it is reset in finally to keep a failing press from leaving
        // later tests with a paying market.
        Market.Pays = true;
        try
        {
            Press("small_dollars_pack");
        }
        finally
        {
            Market.Pays = false;
        }
        // 30000 + 50000 = 80000 dollars and one no-ads product after a single paid press of the
        // small pack.
        Assert.Equal((80000, 1), (Dollars, StoreInventory.GetItemBalance(GameStoreAssets.NO_ADS_LIFETIME_PRODUCT_ID)));
        Assert.Equal("80000$", Game.Text("StoreBalance"));
        Assert.True(store.isAdsDisabled);
    }

    [Fact]
    public void CarsDataModelDescribesEachPrefabAndHandsOutBots()
    {
        Game.Load();
        CarsDataModel data = CarsDataModel.instance;
        Assert.Equal(new[] { "Hermes", "Cadillac", "BTR90" }, data.CarModelsInfoDic.Keys);
        CarInfo btr = data.CarModelsInfoDic["BTR90"];
        Assert.Equal(("BTR-90", 120f, 11f, 120f, DriveType.AllWheelDrive), (btr.carName, btr.armor, btr.maxSpeed, btr.maxMotorTorque, btr.driveType));
        Assert.Same(data.carPrefabs[2], btr.carPrefab);

        // Three calls must hand out three different bots; the names are sorted before comparing,
        // so the order they come in is not checked.
        var names = Enumerable.Range(0, 3).Select(i => data.GetFreeBotInfo().Name).ToList();
        Assert.Equal(new[] { "Ivan", "Lena", "Max" }, names.OrderBy(n => n));
        Assert.All(data.BotsInfo, bot => Assert.True(bot.isBusy));
        data.ResetBotNames();
        Assert.All(data.BotsInfo, bot => Assert.False(bot.isBusy));
        // After the reset every bot is free, and the bot just handed out is marked busy at once.
        Assert.True(data.GetFreeBotInfo().isBusy);
    }

    [Fact]
    public void CareerStagesStepClampAndOpenTheirRaces()
    {
        Game.Load();
        Press("Career");
        Assert.Equal(("Rookie Cup", "Three short races"), (Game.Text("StageName"), Game.Text("StageDescription")));
        Assert.False(Active("PrevStage"));
        // Stepping back from the first stage stays on it, and stepping forward from the last one
        // below stays on the last.
        CareerStageScreen.instance.ShowToNextStage(false);
        Assert.Equal("Rookie Cup", Game.Text("StageName"));

        Press("NextStage");
        Assert.Equal(("Armour League", "Heavy cars, longer races"), (Game.Text("StageName"), Game.Text("StageDescription")));
        Assert.True(Active("PrevStage"));
        Assert.False(Active("NextStage"));
        CareerStageScreen.instance.ShowToNextStage(true);
        Assert.Equal("Armour League", Game.Text("StageName"));
        // 0.3 seconds of frames are enough for the camera to reach x = 40, checked to three
        // decimal places.
        Host.RunSeconds(0.3f);
        Assert.Equal(40, Game.Find("Main Camera").transform.position.x, 3);

        Press("ChooseStage");
        Assert.False(Active("CareerStageScreen"));
        Assert.Equal(1, CareerScreen.StageIndex);
        Assert.Equal(new[] { "20000$", "30000$", "50000$" }, Live<CareerRaceItem>().Select(item => item.Reward.text));
    }

    [Fact]
    public void CareerRacesLockLaterRacesAndConfigureAnOpenOne()
    {
        Game.Load();
        Press("Career");
        Press("ChooseStage");
        Host.RunFrames(1);
        var items = Live<CareerRaceItem>();
        Assert.Equal(new[] { "5000$", "8000$", "12000$" }, items.Select(item => item.Reward.text));
        Assert.Equal(new[] { "2", "2", "3" }, items.Select(item => item.CountOfLaps.text));
        Assert.Equal(new[] { "2", "3", "4" }, items.Select(item => item.CountOfOtherPlayers.text));
        var buttons = Live<CareerButton>();
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.Index.text));
        Assert.True(buttons[0].SelectionImage.gameObject.activeSelf);

        // Invoking onClick directly presses the third race button; afterwards only its selection
        // image is shown.
        buttons[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.SelectionImage.gameObject.activeSelf));
        Assert.Equal("Locked", Game.Find("StartRace").GetComponent<Image>().sprite.name);
        // The third race of the first stage is locked, so starting it opens the notice instead of
        // the car setup.
        Press("StartRace");
        Assert.True(Active("NoticePanel"));
        Assert.False(Active("CarSetupScreen"));
        Press("NoticeOK");
        Assert.False(Active("NoticePanel"));

        // Two steps back go from the third race to the first, which is open.
        Press("PrevRace");
        Press("PrevRace");
        Assert.Equal("Allowed", Game.Find("StartRace").GetComponent<Image>().sprite.name);
        Press("StartRace");
        GameConfigData config = CarsDataModel.instance.GameConfigData;
        Assert.True(config.isCareerMode);
        // The first race's values reach the config: 2 laps, the 5000$ reward and start position 1.
        Assert.Equal(("rookie1", 2, 5000, 1), (config.careerID, config.CircuitsCountInRace, config.firstPlaceReward, config.PositionInStartLine));
        Assert.Equal(new[] { "Cadillac", "BTR90" }, config.otherCarsIDs);
        Assert.Equal("Hermes", Game.Text("CarName"));
        Press("NextCar");
        Press("NextCar");
        Assert.Equal("Cadillac", Game.Text("CarName"));
        // In career mode, leaving the car setup goes back to the career screen.
        Press("CarBack");
        Assert.True(Active("CareerScreen"));
    }

    [Fact]
    public void SwipeStepsOnlyOnDragsOverThirtyPixelsInsideThePanel()
    {
        Game.Load();
        Press("QuickRace");
        Assert.Equal("Canyon", Game.Text("TrackTitle"));
        // A 31-pixel drag to the left steps forward; exactly 30 pixels to the right does nothing,
        // and a drag at y = 50 is outside the panel however long it is.
        Drag(700, 300, 669, 300);
        Assert.Equal("Harbour", Game.Text("TrackTitle"));
        Drag(700, 300, 730, 300);
        Assert.Equal("Harbour", Game.Text("TrackTitle"));
        Drag(700, 50, 800, 50);
        Assert.Equal("Harbour", Game.Text("TrackTitle"));
        Drag(700, 300, 731, 300);
        Assert.Equal("Canyon", Game.Text("TrackTitle"));
    }

    [Fact]
    public void CarSetupBuysOnlyAffordableCarsAndRacesOnlyOwnedOnesOnTheShownTrack()
    {
        Game.SetDollars(40000);
        Game.Load();
        Press("QuickRace");
        Press("NextTrack");
        Assert.Equal(("Harbour", "Docks and cranes at night"), (Game.Text("TrackTitle"), Game.Text("TrackDescription")));
        Press("ChooseTrack");
        Assert.Equal(("Hermes", "30000$", "40000$"), (Game.Text("CarName"), Game.Text("Price"), Game.Text("Balance")));
        Assert.Equal(new[] { "50", "54", "7.5", "40" }, new[] { "ArmorValue", "SpeedValue", "AccelerationValue", "PowerValue" }.Select(Game.Text));
        // The armor bar is 200 pixels at 120 armor, so Hermes' 50 armor gives 200 * 50 / 120 ≈
        // 83.333.
        Assert.Equal(200 * 50 / 120f, Line("Armor"), 3);
        // Hermes is not owned yet, so Go leaves the player in MainMenu.
        Press("Go");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Press("NextCar");
        Press("NextCar");
        Press("NextCar");
        Assert.Equal(("BTR-90", "90000$"), (Game.Text("CarName"), Game.Text("Price")));
        // BTR-90 has the full 120 armor, so its bar is the full 200 pixels.
        Assert.Equal(("39.6", 200f), (Game.Text("SpeedValue"), Line("Armor")));
        Assert.False(Active("Buy"));
        // Calling the handler directly while Buy is hidden still buys nothing, because 90000 is
        // more than 40000.
        CarSetupScreen.instance.OnBuyButtonClick();
        Assert.Equal((40000, 0), (Dollars, StoreInventory.GetItemBalance("BTR90")));

        Press("PrevCar");
        Press("PrevCar");
        // Buying Hermes leaves 40000 - 30000 = 10000 dollars.
        Press("Buy");
        Assert.Equal((10000, 1), (Dollars, StoreInventory.GetItemBalance("Hermes")));
        Assert.Equal("10000$", Game.Text("Balance"));
        Assert.False(Active("Price") || Active("Buy"));
        Press("Go");
        Assert.Equal("GameScene", Application.loadedLevelName);
        GameConfigData config = CarsDataModel.instance.GameConfigData;
        Assert.Equal(("Hermes", TrackID.TrackTRN1, false), (config.selectedCarID, config.trackID, config.isCareerMode)); // Harbour is index 1
        // The selected car also appears among the other cars.
        Assert.Equal(new[] { "Hermes", "Cadillac", "BTR90" }, config.otherCarsIDs);
    }

    [Fact]
    public void FirstUncompletedRaceIsTheLastOneWhenAllAreDone()
    {
        Game.Load();
        foreach (string id in new[] { "rookie1", "rookie2", "rookie3" })
        {
            CareerDataModel.instance.SetRaceCompleted(id);
        }
        // When all three races are completed, the answer is the last index, 2, rather than one
        // past the end.
        Assert.Equal(2, CareerDataModel.instance.GetFirstUncompletedRace(0));
        Press("Career");
        Press("ChooseStage");
        Press("StartRace");
        Assert.Equal("rookie3", CarsDataModel.instance.GameConfigData.careerID);
    }

    [Fact]
    public void CanBuyThisGoodThrowsForAnUnknownCar()
    {
        Game.Load();
        // An unknown car ID throws KeyNotFoundException rather than answering false.
        Assert.Throws<KeyNotFoundException>(() => LocalStore.instance.CanBuyThisGood("Batmobile"));
    }
}
