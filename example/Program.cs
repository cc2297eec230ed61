// The example: plays the Unity engine's part. It registers the two scenes, loads scene 0, then reads
// commands from standard input and prints the screen after each.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Open registers both builders and steps one frame so scene 0 gets built. After that, each input
/// line goes to Run, which clicks, waits, places or moves and then steps frames, and Screen reports
/// the active UI, the cameras, the pause state and the enemy positions. Every lookup goes through
/// FindObjectsOfType, so only active objects can be clicked, found or shown.
/// </summary>
public static class Program
{
    const string Usage = "commands: click NAME, wait SECONDS, stand NAME DIST, move NAME TARGET, quit";

    public static void Main()
    {
        Open();
        System.Console.WriteLine(Screen());
        string line;
        // The loop ends when input runs out (ReadLine gives null) or on quit; Run is not called on
        // a null line.
        while ((line = System.Console.ReadLine()) != null && Run(line))
        {
            System.Console.WriteLine(Screen());
        }
    }

    public static void Open()
    {
        SceneManager.Register(0, MenuScene.Build);
        SceneManager.Register(1, GameScene.Build);
        Application.LoadLevel(0);
        // LoadLevel only records the index as pending; the scene is built at the end of this
        // frame.
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Runs one command line; false when it is quit.
    /// </summary>
    public static bool Run(string line)
    {
        // Runs of spaces count as one, and a blank line gives no words, so the command is empty
        // and the usage text is printed.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "quit")
        {
            return false;
        }
        if (command == "click" && words.Length == 2)
        {
            Click(words[1]);
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The number of frames is rounded to the nearest whole count; Math.Round sends halves
            // to the even number, so 2.5 gives 2. A negative or tiny wait steps no frames.
            for (int i = 0; i < System.Math.Round(seconds / PlayerLoop.FrameTime); i++)
            {
                PlayerLoop.Frame();
            }
        }
        else if (command == "stand" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float distance))
        {
            Stand(words[1], distance);
        }
        else if (command == "move" && words.Length == 3)
        {
            Move(words[1], words[2]);
        }
        else
        {
            // This is reached for an unknown command, a wrong word count or a number that does not
            // parse.
            System.Console.WriteLine(Usage);
        }
        return true;
    }

    public static string Screen()
    {
        List<string> ui = new List<string>();
        // Objects come in creation order; a Text shows its string, while Images, Buttons and the
        // two touch controls show only their names.
        foreach (Transform shown in Object.FindObjectsOfType<Transform>())
        {
            Text text = shown.GetComponent<Text>();
            if (text != null)
            {
                ui.Add(shown.name + " \"" + text.text + "\"");
            }
            else if (shown.GetComponent<Image>() != null || shown.GetComponent<Button>() != null || shown.GetComponent<ETCJoystick>() != null || shown.GetComponent<ETCTouchPad>() != null)
            {
                ui.Add(shown.name);
            }
        }
        // TrimEnd drops the trailing space of an empty list, so no UI gives "ui:".
        string screen = ("ui: " + string.Join(", ", ui)).TrimEnd() + "\n" + ("view: " + string.Join(", ", Object.FindObjectsOfType<Camera>().Select(camera => camera.name))).TrimEnd();
        if (Time.timeScale == 0)
        {
            screen += "\npaused";
        }
        foreach (GrannyTarget enemy in Object.FindObjectsOfType<GrannyTarget>())
        {
            // Only x and z are shown, each to one decimal place.
            screen += string.Format(CultureInfo.InvariantCulture, "\nenemy: ({0:0.0}, {1:0.0})", enemy.transform.position.x, enemy.transform.position.z);
        }
        return screen;
    }

    static void Click(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(found => found.name == name);
        if (button == null)
        {
            System.Console.WriteLine("no active button " + name);
            return;
        }
        button.onClick.Invoke();
        // The frame lets a scene load asked for by the click take effect.
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Puts the player on the floor at the distance from the object, on the side toward where the
    /// player is, facing it, with the camera aimed at it.
    /// </summary>
    static void Stand(string name, float distance)
    {
        // The short circuit keeps GMInstance from being read in the menu scene.
        Transform player = Application.loadedLevel == 1 ? GameManager.GMInstance.Player.transform : null;
        if (player == null)
        {
            System.Console.WriteLine("no player in this scene");
            return;
        }
        // Objects under the player, such as PlayerCam or HoldPoint, are skipped as targets.
        Transform target = Find(name, player);
        if (target == null)
        {
            return;
        }
        Vector3 away = player.position - target.position;
        away.y = 0;
        away = away.magnitude > 0 ? away.normalized : new Vector3(0, 0, -1);
        // For RoomDoor at (0,1,12) with distance 2, across is √(4−1) ≈ 1.73, so the player stands
        // at (0,0,10.27), 2 from the door's centre. A distance below the height gives 0.
        float across = (float)System.Math.Sqrt(System.Math.Max(distance * distance - target.position.y * target.position.y, 0));
        player.position = new Vector3(target.position.x, 0, target.position.z) + away * across;
        player.rotation = Quaternion.LookRotation(away * -1);
        Transform camera = player.GetComponent<Player>().Cam.transform;
        // The camera is a child of the player, so its position is read after the player has moved.
        camera.rotation = Quaternion.LookRotation(target.position - camera.position);
        PlayerLoop.Frame();
    }

    static void Move(string name, string targetName)
    {
        // Both lookups run, so both missing names get reported.
        Transform moved = Find(name, null);
        Transform target = Find(targetName, null);
        if (moved != null && target != null)
        {
            moved.position = target.position;
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// The first active object of that name that is not the excluded one or under it.
    /// </summary>
    static Transform Find(string name, Transform excluded)
    {
        foreach (Transform found in Object.FindObjectsOfType<Transform>())
        {
            Transform above = found;
            // The climb ends at null unless it meets excluded; with excluded null, every object
            // passes.
            while (above != null && above != excluded)
            {
                above = above.parent;
            }
            if (found.name == name && above == null)
            {
                return found;
            }
        }
        System.Console.WriteLine("no active object " + name);
        return null;
    }
}
