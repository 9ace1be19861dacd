// Does the Unity engine's part for the scripts in src/: builds the game or the level-select scene in code, calls
// Awake, Start and Update on it, and hands in button presses, keys and the truck's speed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Each simulated frame advances Time.deltaTime by 0.02 seconds, so 50 calls to Update make one
    /// second of game time.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// These are the objects that carry LevelAnimation; RunLevels finds them again by these same
    /// names to print where they ended up.
    /// </summary>
    static readonly string[] animatedNames = { "Levels", "BackButton", "StartButton", "Panel" };

    public static void Main(string[] args)
    {
        // With the invariant culture, numbers typed at the console and numbers printed for
        // positions and inputs use '.' as the decimal point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument is the mode word ("levels" or "game"), so options start at the second
        // one.
        foreach (string arg in args.Skip(1))
        {
            // The split makes at most two parts, so "name=a=b" gives the key "name" and the value
            // "a=b".
            string[] pair = arg.Split('=', 2);
            if (arg == "android")
            {
                Application.platform = RuntimePlatform.Android;
            }
            else if (pair.Length == 2 && int.TryParse(pair[1], out int number))
            {
                PlayerPrefs.SetInt(pair[0], number);
            }
            else if (pair.Length == 2)
            {
                PlayerPrefs.SetString(pair[0], pair[1]);
            }
            else if (arg != "gear")
            {
                Console.WriteLine("unknown option: " + arg);
            }
        }
        // With no arguments FirstOrDefault gives null, which matches neither mode and prints the
        // usage line.
        if (args.FirstOrDefault() == "levels")
        {
            RunLevels();
        }
        else if (args.FirstOrDefault() == "game")
        {
            RunGame(args.Contains("gear"));
        }
        else
        {
            Console.WriteLine("usage: levels|game [android] [gear] [NAME=VALUE ...]");
        }
    }

    // The level-select scene: the four animated objects, and a LevelManager with 25 level buttons of 8 children each.
    public static LevelManager BuildLevelsScene()
    {
        foreach (string name in animatedNames)
        {
            GameObject animated = new GameObject(name);
            // All four objects start at the same point, so the positions printed after the frames
            // show where LevelAnimation moved each of them from there.
            animated.transform.position = new Vector3(3, -3, 1);
            animated.AddComponent<LevelAnimation>();
        }
        LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        manager.lockArray = new GameObject[25];
        for (int i = 0; i < 25; i++)
        {
            manager.lockArray[i] = new GameObject("Level" + (i + 1));
            for (int c = 0; c < 8; c++)
            {
                GameObject child = new GameObject("Child" + c);
                // Only child 0 starts active. RunLevels reads child 0 as the lock, children 4 to 6
                // as stars, and child 7 on its own. Each button therefore looks locked with no
                // stars until a script changes it.
                child.SetActive(c == 0);
                child.transform.SetParent(manager.lockArray[i].transform);
            }
        }
        return manager;
    }

    // The game scene: the GameManager, the HUD with its Accel, Brake and GearButton buttons, and on Android the ads.
    public static void BuildGameScene(bool gear)
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject hud = new GameObject("HUD");
        hud.tag = "HudMenu";
        if (Application.platform == RuntimePlatform.Android)
        {
            new GameObject("AdsManager").AddComponent<AdsManager>().gameObject.tag = "AdsManager";
        }
        foreach (string name in new[] { "Accel", "Brake", "GearButton" })
        {
            GameObject button = new GameObject(name);
            button.transform.SetParent(hud.transform);
            // Only the Brake button gets the gear function, and only when "gear" was given on the
            // command line.
            button.AddComponent<InputControls>().isGearFunctionality = gear && name == "Brake";
        }
        GameObject gearButton = Find("GearButton");
        gearButton.AddComponent<UIButton>().normalSprite = "gearF";
        GameObject icon = new GameObject("GearIcon");
        icon.AddComponent<UISprite>().spriteName = "gearF";
        icon.transform.SetParent(gearButton.transform);
    }

    // Calls the method on every object of the scene, walking a copy so that what is added on the way joins later.
    public static void Run(string method)
    {
        // An exception from one object is printed and the walk goes on, so the other objects still
        // get the message.
        foreach (GameObject target in GameObject.sceneObjects.ToArray())
        {
            try
            {
                target.SendMessage(method);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void StartScene()
    {
        // Every object gets Awake before any object gets Start. An object created during Awake is
        // still in the copy that the Start pass takes, so it gets Start too.
        Run("Awake");
        Run("Start");
    }

    public static void Frames(int count)
    {
        // The frame time is set again on each call, so every frame counts as exactly 0.02 seconds.
        Time.deltaTime = FrameTime;
        for (int i = 0; i < count; i++)
        {
            Run("Update");
        }
    }

    public static GameObject Find(string name)
    {
        return GameObject.sceneObjects.FirstOrDefault(o => o.name == name);
    }

    static void RunLevels()
    {
        LevelManager manager = BuildLevelsScene();
        StartScene();
        // 3 / 0.02 gives 150 frames, which is three seconds. Rounding keeps a float result just
        // under 150 from being cut down to 149.
        Frames((int)Math.Round(3 / FrameTime));
        Console.WriteLine("selectedLevel " + Constants.selectedLevel + ", scenetoload " + Constants.scenetoload);
        foreach (GameObject button in manager.lockArray)
        {
            Transform t = button.transform;
            // Range(4, 3) gives children 4, 5 and 6, so a button shows from 0 to 3 stars.
            int stars = Enumerable.Range(4, 3).Count(c => t.GetChild(c).gameObject.activeSelf);
            Console.WriteLine(button.name + ": " + (t.GetChild(0).gameObject.activeSelf ? "locked" : "open, " + stars + " stars, child 7 " + (t.GetChild(7).gameObject.activeSelf ? "on" : "off")));
        }
        foreach (string name in animatedNames)
        {
            Console.WriteLine(name + " at " + Show(Find(name).transform.position));
        }
    }

    static void RunGame(bool gear)
    {
        BuildGameScene(gear);
        StartScene();
        foreach (GameObject o in GameObject.sceneObjects)
        {
            Console.WriteLine(o.name + " [" + o.tag + "] at " + Show(o.transform.position) + " turned " + Show(o.transform.eulerAngles));
        }
        string line;
        // ReadLine returns null at the end of input, which ends the session.
        while ((line = Console.ReadLine()) != null)
        {
            // An empty line leaves no words, so words[0] in Act throws and the catch below reports
            // it.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Act(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
                // After a failed action the state line is skipped, and only the error is shown.
                continue;
            }
            Console.WriteLine("accel " + Constants.accelInput + ", brake " + Constants.brakeInput + ", reverse " + Constants.reverseInput + ", steering " + Constants.steeringInput
                + ", gear " + Constants.gearInput + ", HUD " + (Find("HUD").activeSelf ? "on" : "off") + ", gear sprite " + Find("GearIcon").GetComponent<UISprite>().spriteName);
        }
    }

    static void Act(string[] words)
    {
        switch (words[0])
        {
            case "press":
            case "release":
                // The bool argument tells the receiver whether the button went down (press) or
                // came up (release).
                Button(words[1]).SendMessage("OnPress", words[0] == "press");
                break;
            case "click":
                Button(words[1]).SendMessage("OnClick");
                break;
            case "axis":
                Input.axes[words[1]] = float.Parse(words[2]);
                break;
            case "velocity":
                // An object tagged Player with a Rigidbody is required. If none is found, the
                // exception is caught and reported by RunGame.
                GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().velocity = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "send":
                // The second word names any method on GameManager, which is then called with no
                // argument.
                Find("GameManager").SendMessage(words[1]);
                break;
            default:
                throw new ArgumentException("unknown action");
        }
    }

    static GameObject Button(string name)
    {
        // Failing here gives a message that names the missing object, instead of a null reference
        // error from SendMessage.
        GameObject button = Find(name);
        if (button == null)
        {
            throw new ArgumentException("no object is named " + name);
        }
        return button;
    }

    static string Show(Vector3 v)
    {
        // The numbers are formatted in the current culture, which Main has set to invariant.
        return "(" + v.x + ", " + v.y + ", " + v.z + ")";
    }
}
