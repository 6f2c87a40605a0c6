// The start: plays the Unity player's part. It builds the scenes, loads MainMenu, then takes a
// player's commands from standard input, one a line, and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private const string Usage = "usage: click NAME | key NAME | axis NAME VALUE | drag X1 Y1 X2 Y2 | wait SECONDS | drive N | crash SPEED | show";

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        Host.RunFrames(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    public static string Run(string[] words)
    {
        float[] numbers = words.Skip(1).Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        string command = words.Length > 0 ? words[0] + "/" + words.Length : "";
        switch (command)
        {
            case "click/2":
                return Click(words[1]);
            case "key/2" when Enum.TryParse(words[1], out KeyCode key):
                Host.PressKey(key);
                Host.RunFrames(2);
                return "";
            case "axis/3" when !float.IsNaN(numbers[1]):
                Host.SetAxis(words[1], numbers[1]);
                return "";
            case "drag/5" when !numbers.Any(float.IsNaN):
                Host.SetMouse(new Vector3(numbers[0], numbers[1]), true);
                Host.RunFrames(1);
                Host.SetMouse(new Vector3(numbers[2], numbers[3]), true);
                Host.RunFrames(1);
                Host.SetMouse(new Vector3(numbers[2], numbers[3]), false);
                Host.RunFrames(1);
                return "";
            case "wait/2" when numbers[0] >= 0:
                Host.RunSeconds(numbers[0]);
                return "";
            case "drive/2" when numbers[0] >= 0:
                return Drive((int)numbers[0]);
            case "crash/2" when numbers[0] >= 0:
                return Crash(numbers[0]);
            case "show/1":
                return Show();
        }
        return Usage + "\n";
    }

    // The click lands in the next frame, after the Start calls of a scene that has just loaded. A
    // click that loads a scene runs one frame more, for that scene's Start calls.
    public static string Click(string name)
    {
        Host.RunFrames(1);
        Button button = Host.Objects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
        {
            return "no active button " + name + "\n";
        }
        button.onClick.Invoke();
        Host.RunFrames(1);
        if (button == null)
        {
            Host.RunFrames(1);
        }
        return "";
    }

    // In place of the physics engine: the player's car passes its next waypoints, one a frame.
    public static string Drive(int count)
    {
        if (GameController.instance == null || GameController.instance.selfCarController == null)
        {
            return "no race\n";
        }
        CarController car = GameController.instance.selfCarController;
        var wayPoints = WaypointsContainer.instance.Ways[0].WayPoints;
        for (int i = 0; i < count; i++)
        {
            Transform next = wayPoints[(car.nearestWayPointIndex + 1) % wayPoints.Count];
            car.transform.position = next.position + next.forward;
            car.transform.rotation = next.rotation;
            Host.RunFrames(1);
        }
        return "";
    }

    // In place of the physics engine: the nearest other car hits the player's car, and both feel it.
    public static string Crash(float speed)
    {
        CarController self = GameController.instance == null ? null : GameController.instance.selfCarController;
        CarController other = self == null ? null : GameController.instance.otherCars.Where(car => car != self)
            .OrderBy(car => (car.transform.position - self.transform.position).sqrMagnitude).FirstOrDefault();
        if (other == null)
        {
            return "no other car\n";
        }
        Vector3 direction = (other.transform.position - self.transform.position).normalized;
        Hit(self, other, self.transform.position + direction, direction * speed);
        Hit(other, self, other.transform.position - direction, -direction * speed);
        Host.RunFrames(1);
        return "";
    }

    private static void Hit(CarController car, CarController by, Vector3 point, Vector3 velocity)
    {
        var collision = new Collision { gameObject = by.gameObject, relativeVelocity = velocity, contacts = new[] { new ContactPoint { point = point } } };
        car.gameObject.SendMessage("OnCollisionEnter", collision);
    }

    // The visible texts, then the buttons that click can press.
    public static string Show()
    {
        var active = Host.Objects.Where(go => go.activeInHierarchy).ToList();
        var texts = active.Where(Visible).Select(go => go.GetComponent<Text>()).Where(text => text != null);
        var buttons = active.Where(go => go.GetComponent<Button>() != null).Select(go => " " + go.name);
        return "scene " + Application.loadedLevelName + "\n" + string.Concat(texts.Select(text => "  " + text.name + ": " + text.text + "\n"))
            + "buttons:" + string.Concat(buttons) + "\n";
    }

    // Hidden under a CanvasGroup of alpha 0, on the object or a parent.
    private static bool Visible(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0)
            {
                return false;
            }
        }
        return true;
    }
}
