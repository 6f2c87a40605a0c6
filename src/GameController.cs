using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sets the race up from the menu's choices, ranks the cars every frame and reacts to pause, the
/// player's car being destroyed and the end of the race.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static GameConfigData gameConfigData;

    public Camera mainCamera;
    // One track per TrackID value, in the enum's order, each inactive in the scene.
    public GameObject[] Tracks;

    [HideInInspector]
    public GameState gameState = GameState.Race;
    [HideInInspector]
    public CarController selfCarController;
    // Every car in the race, the player's too. Radar pairs its points with this list by index, so
    // it keeps the order the cars were placed in and never grows after the race is set up.
    [HideInInspector]
    public List<CarController> otherCars = new List<CarController>();

    // Kept apart from gameState, which a pause after the finish sets back to Race, so the race ends
    // once.
    private bool isRaceCompleted;

    void Awake()
    {
        instance = this;
        gameConfigData = CarsDataModel.instance.GameConfigData;
        // The chosen track's TrackScript and WaypointsContainer wake up as the race's.
        Tracks[(int)gameConfigData.trackID].SetActive(true);
    }

    IEnumerator Start()
    {
        // TrackScript fills carStartPoints in its own Start, so wait one frame for it.
        yield return null;

        SetUpRace();
    }

    void Update()
    {
        UpdatePositionsInRace();
    }

    void SetUpRace()
    {
        CarsDataModel.instance.ResetBotNames();

        // Start slots group by group, slot by slot.
        var startSlots = new List<Transform>();
        foreach (Transform[] group in TrackScript.instance.carStartPoints)
        {
            startSlots.AddRange(group);
        }

        int playerSlot = gameConfigData.PositionInStartLine;
        selfCarController = SpawnCar(gameConfigData.selectedCarID, startSlots[playerSlot]);
        selfCarController.isMySelf = true;

        // All cars are added in this one frame: Radar sizes its points to the list the first time
        // it sees cars in it.
        var cars = new List<CarController>();
        cars.Add(selfCarController);

        int slotIndex = 0;
        foreach (string carID in gameConfigData.otherCarsIDs)
        {
            if (slotIndex == playerSlot)
            {
                slotIndex++;
            }
            if (slotIndex >= startSlots.Count)
            {
                break;
            }

            CarController bot = SpawnCar(carID, startSlots[slotIndex]);
            BotInfo botInfo = CarsDataModel.instance.GetFreeBotInfo();
            bot.playerName = botInfo.Name;
            bot.Avatar = botInfo.Avatar;
            cars.Add(bot);

            slotIndex++;
        }

        otherCars.AddRange(cars);

        PositionInRaceWidget.instance.SetLapsCount(gameConfigData.CircuitsCountInRace);
        PositionInRaceWidget.instance.SetCarsCount(otherCars.Count);
        PositionInRaceWidget.instance.SetCurrentLap(1);

        if (selfCarController.gunController != null)
        {
            GameWindow.instance.ShowShootButton();
        }
    }

    CarController SpawnCar(string carID, Transform slot)
    {
        GameObject carPrefab = CarsDataModel.instance.CarModelsInfoDic[carID].carPrefab;
        var go = Instantiate(carPrefab, slot.position, slot.rotation) as GameObject;
        return go.GetComponent<CarController>();
    }

    void UpdatePositionsInRace()
    {
        if (otherCars.Count == 0)
        {
            return;
        }

        // A sorted copy, highest sortParam first; the sort is stable, so tied cars keep their
        // order in otherCars.
        List<CarController> ranking = otherCars.OrderByDescending(car => car.sortParam).ToList();
        for (int i = 0; i < ranking.Count; i++)
        {
            ranking[i].raceInfo.currentPositionInRace = i + 1;
        }

        PositionInRaceWidget.instance.SetCurrentPosition(selfCarController.raceInfo.currentPositionInRace);
    }

    public void OnStartAfterPreviewAnimations()
    {
        GameWindow.instance.OnStartAfterPreviewAnimations();
    }

    public void OnPause()
    {
        gameState = GameState.Pause;
        PauseWindow.instance.Open();
    }

    public void OnPauseExit()
    {
        gameState = GameState.Race;
        PauseWindow.instance.Exit();
        GameWindow.instance.OnPauseExit();
    }

    public void OnCarDestroyed()
    {
        GameWindow.instance.ShowFinalCarSmashedPanel();
    }

    public void OnRaceCompleted()
    {
        if (isRaceCompleted)
        {
            return;
        }
        isRaceCompleted = true;
        gameState = GameState.Finished;

        // The player's car calls this from its own Update, which may run before this controller's
        // Update in the frame, so the places are brought up to date first.
        UpdatePositionsInRace();

        if (selfCarController.raceInfo.currentPositionInRace == 1)
        {
            selfCarController.raceInfo.rewardMoney = gameConfigData.firstPlaceReward;
            LocalStore.instance.GiveMoney(gameConfigData.firstPlaceReward);

            if (gameConfigData.isCareerMode)
            {
                CareerDataModel.instance.SetRaceCompleted(gameConfigData.careerID);
            }
        }

        GameWindow.instance.ShowFinalTable();
    }
}
