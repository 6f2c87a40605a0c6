// The scenes of the start, loaded through the engine stand-in, for every test. The engine's state is
// static, so tests run one at a time; the store keeps its balances for the whole process.
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    // LocalStore grants the first launch's dollars once a process: this is that launch.
    public static readonly int FirstLaunchBalance;

    static Game()
    {
        Load();
        FirstLaunchBalance = StoreInventory.GetItemBalance(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID);
    }

    public static void Load(string scene = "MainMenu")
    {
        Host.Reset();
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.RunFrames(2);
    }

    // A race as the menu configures it, loaded straight into GameScene with the race set up.
    public static CarController Race(string carID = "Hermes", int laps = 2, params string[] others)
    {
        Load();
        GameConfigData config = CarsDataModel.instance.GameConfigData;
        config.selectedCarID = carID;
        config.CircuitsCountInRace = laps;
        config.otherCarsIDs = others;
        config.firstPlaceReward = 5000;
        Application.LoadLevel("GameScene");
        Host.RunFrames(4);
        return GameController.instance.selfCarController;
    }

    // Empties the store and gives the player this many dollars.
    public static void SetDollars(int amount)
    {
        SoomlaStore.Initialize(new GameStoreAssets());
        StoreInventory.GiveItem(GameStoreAssets.DOLLAR_CURRENCY_ITEM_ID, amount);
    }

    public static GameObject Find(string name)
    {
        return Host.Objects.First(go => go.name == name && go.activeInHierarchy);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }
}
