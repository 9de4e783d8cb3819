// The host: plays the engine's part. It lays out the splash and level scenes as their scene files
// would, then reads typed commands, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds the scene by hand, then drives it from text commands; objects keeps every laid-out object
/// by name, so commands reach hidden ones too, which GameObject.Find skips.
/// </summary>
public static class Program
{
    // Every object laid out, by name, shown or hidden.
    public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static void Main()
    {
        // Layout must come first: Run looks up SpiderMan with the indexer, and the
        // KeyNotFoundException from an empty table is not caught by Command.
        Layout();
        string line;
        // ReadLine gives null only at end of input; blank lines still reach Command, which ignores
        // them.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Layout()
    {
        // Output is discarded while the scene is built and its first frame runs, so the prints of
        // SetActive and of scripts woken or started here never reach the user.
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Null);
        objects.Clear();

        // AddComponent on an active object runs the script's Awake and OnEnable at once, but Start
        // waits for the first frame, so fields assigned after AddComponent are in place before any
        // Start.
        GameObject splash = Make("Splash", null, 0, 0, 0);
        splash.AddComponent<Splash1>();
        splash.AddComponent<StartNextScene>();

        GameObject ads = Make("Ads", null, 0, 0, 0);
        ads.AddComponent<AdmobVGScript>();
        ads.AddComponent<AdsHandler>();
        ads.AddComponent<GoogleAnalyticsV4>();
        Make("AdMob", null, 0, 0, 0).AddComponent<AdMobEventHandler>().debug = true;

        GameObject timerObject = Make("Timer", null, 0, 0, 0);
        // The show command reads this same Text to print the timer.
        Timer timer = timerObject.AddComponent<Timer>();
        timer.timerText = timerObject.AddComponent<Text>();

        GameObject managerObject = Make("GameManager", null, 0, 0, 0);
        AudioSource managerAudio = managerObject.AddComponent<AudioSource>();
        GameManager manager = managerObject.AddComponent<GameManager>();
        // GameManager's Start passes levelTime, here 120, to this timer's StartTimer, so both are
        // set before the first frame.
        manager.timer = timer;
        manager.levelTime = 120;
        // The fifth updateObjective call wins: objectivesDone reaches 5, gameOver is set and
        // GameOver("win") runs; later calls change nothing more.
        manager.objectives = 5;
        manager.intro = Make("Intro", null, 0, 0, 0);
        manager.initialAnime = Make("IntroCamera", null, 0, 10, -10).AddComponent<Animator>();

        GameObject uiObject = Make("UI", null, 0, 0, 0);
        AudioSource uiAudio = uiObject.AddComponent<AudioSource>();
        UIManager1 ui = uiObject.AddComponent<UIManager1>();
        // No scripts sit on these dialogs, and tap does nothing on them while hidden, since
        // SendMessage skips inactive objects.
        ui.LoadingDailog = Hidden("Loading").transform;
        ui.pauseDailog = Hidden("Pause").transform;
        ui.gameLoseDailog = Hidden("GameLose").transform;
        GameObject win = Hidden("GameWin");
        ui.gameWinDailog = win.transform;
        // Next is recorded as a child of GameWin but keeps its own world position, and it stays
        // active while GameWin is hidden, because activeSelf ignores parents.
        ui.nextButton = Make("Next", win, 0, 0, 0).AddComponent<Button>();
        ui.skipDailog = Hidden("NoVideo");
        ui.rateUs = new GameObject[] { Hidden("RateUs1"), Hidden("RateUs2"), Hidden("RateUs3") };
        ui.skipBtn = Hidden("SkipLevel");
        ui.helpDailog = Make("Help", null, 0, 0, 0);
        ui.skipIntroBtn = Make("SkipIntro", null, 0, 0, 0);
        ui.gameWin = new AudioClip();
        ui.gameLose = new AudioClip();
        ui.stopAudios = new AudioSource[] { managerAudio, uiAudio };

        GameObject fader = Make("Fader", null, 0, 0, 0);
        // Fader's Awake runs inside AddComponent and takes the current alpha as its target, so
        // setting 0 first keeps the overlay clear until FadeIn.
        fader.AddComponent<CanvasGroup>().alpha = 0;
        fader.AddComponent<Fader>();
        GameObject controls = Make("Controls", null, 0, 0, 0);

        GameObject player = Make("SpiderMan", null, 0, 0, 0);
        // touch falls back to this object when given one name, so "touch Ring1" makes the ring and
        // the player meet.
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        // Starts on the ground; jump and land flip this flag.
        player.AddComponent<vThirdPersonController>().isGrounded = true;
        player.AddComponent<vMeleeCombatInput>();
        SpiderManController spider = player.AddComponent<SpiderManController>();
        spider.mainCam = Make("MainCamera", null, 0, 2, -4);
        spider.mainCam.AddComponent<SmoothFollow>();
        // CamTarget puts NormalCamPos at (0, 2, -4), where the main camera starts, and SwingCamPos
        // at (0, 3, -7).
        spider.normalCamPos = CamTarget("NormalCamPos", player, 4, 2);
        spider.swingCamPos = CamTarget("SwingCamPos", player, 7, 3);
        // The hand point matches the Web object's start, (0.3, 1.5, 0.2).
        spider.hookTargetObject = Make("Hand", player, 0.3f, 1.5f, 0.2f).transform;
        spider.webMat = new Material();
        spider.smoothing = 2;
        spider.swingUpForce = 10;
        spider.rotationSpeed = 30;
        spider.swingEndSpeed = 20;
        spider.rotationSpeedHorizontal = 60;

        Ring("Ring1", 0, 1, 10);
        Ring("Ring2", 0, 1, 20);

        // The car starts at the fourth corner of a 60-unit square whose other three corners are
        // its waypoints, in order.
        GameObject car = Make("Car", null, -30, 0, -30);
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>();
        WayPoints carRoute = car.AddComponent<WayPoints>();
        carRoute.wayPoints = new Transform[] { WayPoint("WP1", 30, -30), WayPoint("WP2", 30, 30), WayPoint("WP3", -30, 30) };
        // The wheel markers sit 2 units to either side of the car along z.
        carRoute.wheels = new Transform[] { Make("FrontWheels", car, -30, 0, -28).transform, Make("BackWheels", car, -30, 0, -32).transform };
        carRoute.speed = 5;
        carRoute.rotationSpeed = 0.5f;
        carRoute.wheelRotationSpeed = 10;

        GameObject thief = Make("EscapingTheif", null, 0, 0, 40);
        Make("Back", thief, 0, 1.2f, 39.8f);
        thief.AddComponent<Collider>();
        thief.AddComponent<Rigidbody>();
        thief.AddComponent<Animator>();
        WayPoints thiefRoute = thief.AddComponent<WayPoints>();
        // The route runs 40 along z to (0, 80), then 40 along x to (40, 80).
        thiefRoute.wayPoints = new Transform[] { WayPoint("TheifWP1", 0, 80), WayPoint("TheifWP2", 40, 80) };
        thiefRoute.wheels = new Transform[0];
        thiefRoute.speed = 3;
        thiefRoute.rotationSpeed = 0.5f;

        GameObject throwTrigger = Make("ThrowTrigger", null, 0, 0, 60);
        throwTrigger.transform.eulerAngles = new Vector3(0, 90, 0);
        throwTrigger.AddComponent<Collider>();
        ThrowAway throwAway = throwTrigger.AddComponent<ThrowAway>();
        throwAway.objectToThrow = Make("Crate", null, 2, 0, 60);
        throwAway.objectToThrow.AddComponent<Rigidbody>();
        throwAway.controlles = controls;

        GameObject explosion = Make("Explosion", null, 20, 0, 0);
        explosion.tag = "Explosion";
        explosion.AddComponent<Collider>();

        GameObject web = Make("Web", null, 0.3f, 1.5f, 0.2f);
        web.transform.eulerAngles = new Vector3(0, 90, 0);
        web.AddComponent<Rigidbody>();
        web.AddComponent<WebScript>().webSpeed = 500;

        // The scene's first frame: every script has started before anything touches it.
        Engine.Run(0.02f);
        // Output comes back only after that frame, so nothing printed by Awake, Start or the first
        // Update reaches the user.
        Console.SetOut(console);
    }

    /// <summary>
    /// Registers the object by name, so a repeated name replaces the earlier entry; positions are
    /// world values and the parent is only recorded.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        objects[name] = go;
        return go;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = Make(name, null, 0, 0, 0);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns a child placed height above and distance behind the player along z, with a
    /// CamTargetFollowData holding those values and fixed damping of 3 and 2.
    /// </summary>
    static Transform CamTarget(string name, GameObject player, float distance, float height)
    {
        CamTargetFollowData data = Make(name, player, 0, height, -distance).AddComponent<CamTargetFollowData>();
        data.distance = distance;
        data.height = height;
        data.rotationDamping = 3;
        data.heightDamping = 2;
        return data.transform;
    }

    static void Ring(string name, float x, float y, float z)
    {
        GameObject ring = Make(name, null, x, y, z);
        ring.AddComponent<Collider>();
        AudioClip sound = new AudioClip();
        sound.name = "RingSound";
        ring.AddComponent<Rings>().ringSound = sound;
    }

    static Transform WayPoint(string name, float x, float z)
    {
        GameObject point = Make(name, null, x, 0, z);
        point.tag = "WayPoint";
        point.AddComponent<Collider>();
        return point.transform;
    }

    /// <summary>
    /// A missing word (IndexOutOfRangeException) or a bad number (FormatException) prints Cannot
    /// read, as for "wait" alone or "wait soon"; other exceptions are not caught.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Run(words);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("Cannot read: " + line);
        }
    }

    static void Run(string[] words)
    {
        GameObject player = objects["SpiderMan"];
        switch (words[0])
        {
            case "wait":
                // Engine.Run rounds to whole 0.02 s frames: "wait 1" plays 50, "wait 0.01" plays
                // none.
                Engine.Run(Number(words[1]));
                break;
            case "tap":
                GameObject target = Get(words[1]);
                if (target != null)
                {
                    // A missing method is logged, since a receiver is required here.
                    target.SendMessage(words[2]);
                }
                break;
            case "touch":
                GameObject first = Get(words[1]);
                // Each side gets OnTriggerEnter with the other's collider, which is null for an
                // object without one; no receiver is required.
                GameObject second = Get(words.Length > 2 ? words[2] : "SpiderMan");
                if (first != null && second != null)
                {
                    first.SendMessage("OnTriggerEnter", second.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    second.SendMessage("OnTriggerEnter", first.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "press":
                // The button counts as down during the next frame only, so a wait of at least 0.02
                // s must follow for a script to see it.
                CrossPlatformInputManager.SetButtonDown(words[1]);
                break;
            case "axis":
                // The value stays until another axis command for the same name.
                CrossPlatformInputManager.SetAxis(words[1], Number(words[2]));
                break;
            case "jump":
            case "land":
                player.GetComponent<vThirdPersonController>().isGrounded = words[0] == "land";
                break;
            case "offline":
                // Offline, the stub interstitial fails to load and no Unity Ads video is ready.
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "video":
                // "video finish" reports Finished and any other word Skipped; with no video
                // showing, End does nothing.
                Advertisement.End(words[1] == "finish" ? ShowResult.Finished : ShowResult.Skipped);
                break;
            case "show":
                // Fade keeps two decimals, so an alpha of 0.5 shows as 0.50.
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
                    + ", timer " + objects["Timer"].GetComponent<Text>().text + ", fade " + objects["Fader"].GetComponent<CanvasGroup>().alpha.ToString("0.00", CultureInfo.InvariantCulture)
                    + ", CurrentLevel " + PlayerPrefs.GetInt("CurrentLevel") + ", UnlockLevels " + PlayerPrefs.GetInt("UnlockLevels") + ", RateUs " + PlayerPrefs.GetInt("RateUs"));
                break;
            case "where":
                Where(words[1]);
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes the dot the decimal separator in any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Get(string name)
    {
        GameObject go;
        // The bool test treats a destroyed object as missing, so it too prints No object.
        if (objects.TryGetValue(name, out go) && go)
        {
            return go;
        }
        Console.WriteLine("No object " + name);
        return null;
    }

    static void Where(string name)
    {
        GameObject go = Get(name);
        if (go == null)
        {
            return;
        }
        string text = name + ": position " + go.transform.position + ", rotation " + go.transform.eulerAngles;
        Rigidbody body = go.GetComponent<Rigidbody>();
        if (body != null)
        {
            text += ", velocity " + body.velocity;
        }
        Console.WriteLine(text + (go.activeSelf ? ", active" : ", hidden"));
    }
}
