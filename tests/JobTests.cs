using System;
using System.IO;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// The engine stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each on a fresh world laid out by the example and driven by its commands.
public class JobTests
{
    /// <summary>
    /// Every objective a level needs, in an order that wins it: the closing 5.1 seconds outlast the
    /// throw, which counts just after 5 seconds, and the thief, which counts 3 seconds after its
    /// touch.
    /// </summary>
    const string allObjectives = "touch Ring1; touch Ring2; touch Car; touch EscapingTheif; touch ThrowTrigger; wait 5.1";

    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins on a freshly reset and
    /// laid-out world.
    /// </summary>
    public JobTests()
    {
        Engine.Reset();
        Program.Layout();
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter so that the returned text holds only this call's
    /// output; the finally block puts the old writer back even if a command throws, so later output
    /// is not lost.
    /// </summary>
    static string Play(string commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands.Split(';'))
            {
                Program.Command(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static GameObject Get(string name)
    {
        return Program.objects[name];
    }

    static bool Shown(string name)
    {
        return Get(name).activeSelf;
    }

    static int Scene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    static string TimerText()
    {
        return Get("Timer").GetComponent<Text>().text;
    }

    /// <summary>
    /// The prefs are set between Reset and Layout so that the new world starts from that level and
    /// unlock count; the level 25 case below, which hides Next, depends on this.
    /// </summary>
    static void FreshLevel(int level, int unlocked)
    {
        Engine.Reset();
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("UnlockLevels", unlocked);
        Program.Layout();
    }

    [Fact]
    public void SplashSetsTheScreenAndLoadsSceneOneAfterSixSeconds()
    {
        // After 5.96 seconds the splash is still in scene 0, and the next 0.02-second frame loads
        // scene 1, so the load lands within one frame of six seconds.
        Play("wait 5.96");
        Assert.True(Screen.width == 1280 && Screen.height == 720 && Screen.fullScreen);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(0, Scene());
        Assert.Contains("Scene 1 loaded", Play("wait 0.02"));
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void TimerCountsDownAndLosesTheLevelOnceAtZero()
    {
        // 30.5 seconds in, 01:29 fits a two-minute start: 120 - 30.5 = 89.5 seconds, shown as 1
        // minute and 29 whole seconds.
        Play("wait 30.5");
        Assert.Equal("01:29", TimerText());
        // At 119.5 seconds the display already reads 00:00, but the level is not lost until the
        // remaining half second runs out.
        Play("wait 89");
        Assert.Equal("00:00", TimerText());
        Assert.False(Shown("GameLose"));
        string output = Play("wait 1");
        Assert.True(Shown("GameLose"));
        Assert.Equal("00:00", TimerText());
        // Splitting on the marker gives two pieces for exactly one occurrence, so the level is
        // lost once, not on every later frame.
        Assert.Equal(2, output.Split("Lose Level").Length);
    }

    [Fact]
    public void RingHidesPlaysItsSoundAndCountsOnce()
    {
        // The second touch of the same ring must not hide, sound or count it again: two pieces
        // means one "Playing RingSound".
        string output = Play("touch Ring1; touch Ring1");
        Assert.False(Shown("Ring1"));
        Assert.Equal(2, output.Split("Playing RingSound").Length);
        // Every objective but the throw is done here, and still there is no win, so the win needs
        // all of them.
        Play("touch Ring2; touch Car; touch EscapingTheif; wait 3.1");
        Assert.False(Shown("GameWin"));
        Play("touch ThrowTrigger; wait 5.1");
        Assert.True(Shown("GameWin"));
    }

    [Fact]
    public void CarFollowsItsWayPointsAndStopsWhenCaught()
    {
        WayPoints route = Get("Car").GetComponent<WayPoints>();
        Play("wait 1");
        // Any move away from the laid-out x of -30 shows that the car drives on its own.
        Assert.NotEqual(-30f, Get("Car").transform.position.x);
        // Touching WP1 twice moves the target on only once, from WP1 to WP2.
        Play("touch WP1 Car; touch WP1 Car");
        Assert.Same(Get("WP2").transform, route.currentTarget);
        Play("touch WP2 Car; touch WP3 Car");
        // After WP3 the route wraps back to WP1.
        Assert.Same(Get("WP1").transform, route.currentTarget);
        Play("touch WP1 Car");
        Assert.Same(Get("WP2").transform, route.currentTarget);
        // Touching the car catches it: its body turns kinematic and its position holds through the
        // next second.
        Play("touch Car");
        Assert.True(Get("Car").GetComponent<Rigidbody>().isKinematic);
        Vector3 caught = Get("Car").transform.position;
        Play("wait 1");
        Assert.Equal(caught, Get("Car").transform.position);
    }

    [Fact]
    public void ThiefFallsTakesAWebAndCountsThreeSecondsLater()
    {
        // The other objectives come first, so the thief is the one that completes the level.
        Play("touch Ring1; touch Ring2; touch Car; touch ThrowTrigger; wait 5.1");
        GameObject player = Get("SpiderMan");
        Play("touch EscapingTheif");
        Assert.Equal("Fall", Get("EscapingTheif").GetComponent<Animator>().lastTrigger);
        Assert.True(Get("EscapingTheif").GetComponent<Rigidbody>().isKinematic);
        // Animator layer 7 is raised to full weight while the web holds the thief and drops back
        // to 0 once the line is gone two seconds later.
        Assert.Equal(1f, player.GetComponent<Animator>().GetLayerWeight(7));
        Play("wait 2");
        Assert.Null(player.GetComponent<LineRenderer>());
        Assert.Equal(0f, player.GetComponent<Animator>().GetLayerWeight(7));
        // The thief counts three seconds after its touch: nothing at 2.9 seconds, the win by 3.1.
        Play("wait 0.9");
        Assert.False(Shown("GameWin"));
        Play("wait 0.2");
        Assert.True(Shown("GameWin"));
    }

    [Fact]
    public void ThrowFadesHidesTheControlsThrowsTheCrateAndCounts()
    {
        Play("touch Ring1; touch Ring2; touch Car; touch EscapingTheif; wait 3.1");
        CanvasGroup fade = Get("Fader").GetComponent<CanvasGroup>();
        // Timeline after the trigger: screen fully faded by 1.5 s, controls hidden by 2 s with the
        // player turned to a yaw of 90 degrees, fade cleared and the crate thrown at 12000 along x
        // by 4 s, then the count between 4.9 and 5.1 s.
        Play("touch ThrowTrigger; wait 1.5");
        Assert.Equal(1f, fade.alpha);
        Play("wait 0.5");
        Assert.False(Shown("Controls"));
        Assert.Equal(90f, Get("SpiderMan").transform.eulerAngles.y, 2);
        Play("wait 2");
        Assert.Equal(0f, fade.alpha);
        Assert.Equal(new Vector3(12000, 0, 0), Get("Crate").GetComponent<Rigidbody>().velocity);
        Play("wait 0.9");
        Assert.False(Shown("GameWin"));
        Play("wait 0.2");
        Assert.True(Shown("Controls"));
        Assert.False(Shown("ThrowTrigger"));
        Assert.True(Shown("GameWin"));
    }

    [Fact]
    public void SwingAttachesInTheAirAndBreaksAlongTheFacing()
    {
        GameObject player = Get("SpiderMan");
        SmoothFollow follow = Get("MainCamera").GetComponent<SmoothFollow>();
        // A press of X on the ground attaches nothing; only after a jump does it add a HingeJoint.
        Play("press X; wait 0.02");
        Assert.Null(player.GetComponent<HingeJoint>());
        Play("jump; press X; wait 0.02");
        Assert.NotNull(player.GetComponent<HingeJoint>());
        // While swinging, the camera follows SwingCamPos, melee input is off and animator layer 6
        // is at full weight.
        Assert.Same(Get("SwingCamPos").transform, follow.target);
        Assert.False(player.GetComponent<vMeleeCombatInput>().enabled);
        Assert.Equal(1f, player.GetComponent<Animator>().GetLayerWeight(6));
        Play("wait 1.28");
        Assert.Null(player.GetComponent<HingeJoint>());
        // After 1.28 seconds the joint breaks and the body is launched at 20 units along the
        // player's facing.
        Assert.Equal(player.transform.forward * 20, player.GetComponent<Rigidbody>().velocity);
        Play("press X; wait 0.1");
        Assert.Null(player.GetComponent<HingeJoint>());
        // Landing returns the camera to NormalCamPos.
        Play("land; wait 0.02");
        Assert.Same(Get("NormalCamPos").transform, follow.target);
        Play("touch EscapingTheif; jump; wait 1; press X; wait 1.1");
        Assert.NotNull(player.GetComponent<LineRenderer>());
    }

    [Fact]
    public void DeathLosesTheLevelSecondsLaterUnlessItIsOver()
    {
        // An explosion loses the level three seconds later; after a win the same explosion loses
        // nothing.
        Play("touch Explosion");
        Play("wait 2.9");
        Assert.False(Shown("GameLose"));
        Play("wait 0.2");
        Assert.True(Shown("GameLose"));

        FreshLevel(1, 1);
        Play(allObjectives);
        Play("touch Explosion; wait 3.1");
        Assert.False(Shown("GameLose"));
    }

    [Fact]
    public void WinStopsTheLevelUnlocksTheNextAndAsksForARating()
    {
        // Winning level 1 with one level unlocked unlocks level 2, asks for a rating, turns off
        // the GameManager music and stops the timer.
        FreshLevel(1, 1);
        Play(allObjectives);
        Assert.True(Shown("GameWin"));
        Assert.Equal(2, Pref("UnlockLevels"));
        Assert.True(Shown("RateUs1"));
        Assert.False(Get("GameManager").GetComponent<AudioSource>().enabled);
        string stopped = TimerText();
        Play("wait 2");
        Assert.Equal(stopped, TimerText());

        // Winning level 2 while three levels are unlocked leaves the count at 3, and no rating
        // dialog appears.
        FreshLevel(2, 3);
        Play(allObjectives);
        Assert.Equal(3, Pref("UnlockLevels"));
        Assert.False(Shown("RateUs1"));

        // On level 25 the count stays at 25 and the Next button stays hidden.
        FreshLevel(25, 25);
        Play(allObjectives);
        Assert.Equal(25, Pref("UnlockLevels"));
        Assert.False(Shown("Next"));
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeUndoesIt()
    {
        // Pausing sets timeScale to 0, so the timer shows the same text through five seconds of
        // waiting; resuming starts it again.
        Play("wait 1; tap UI PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Pause"));
        Assert.False(Get("UI").GetComponent<AudioSource>().enabled);
        string paused = TimerText();
        Play("wait 5");
        Assert.Equal(paused, TimerText());
        Play("tap UI ResumeGame");
        Assert.False(Shown("Pause"));
        Assert.True(Get("GameManager").GetComponent<AudioSource>().enabled);
        Play("wait 1");
        Assert.NotEqual(paused, TimerText());
    }

    [Fact]
    public void LoadingShowsAnAdWhenOnlineAndLoadsTheSceneEitherWay()
    {
        // Online, each scene change first shows an interstitial; Loading stays up for about two
        // seconds before the scene loads.
        Assert.Contains("AdMobEventHandler- OnCloseAd", Play("tap AdMob ShowAdmob"));
        Play("wait 6; tap UI RestartGame; wait 1.9");
        Assert.True(Shown("Loading"));
        Assert.Equal(1, Scene());
        string output = Play("wait 0.1");
        Assert.Contains("Interstitial", output);
        Assert.False(Shown("Loading"));
        Assert.Equal(3, Scene());
        Assert.Contains("Interstitial", Play("tap UI MainMenu; wait 2"));
        Assert.Equal(1, Scene());
        Assert.Contains("Interstitial", Play("tap UI NextLevel; wait 2"));
        Assert.Equal(3, Scene());
        Assert.Equal(1, Pref("CurrentLevel"));

        // Offline, the scene still loads, only without the ad.
        Assert.DoesNotContain("Interstitial", Play("offline; tap UI MainMenu; wait 2"));
        Assert.Equal(1, Scene());

        // Starting the world offline and going online later still gives no interstitial on the
        // next restart, while the scene loads all the same.
        Engine.Reset();
        Application.internetReachability = NetworkReachability.NotReachable;
        Program.Layout();
        Assert.DoesNotContain("Interstitial", Play("online; wait 6; tap UI RestartGame; wait 2"));
        Assert.Equal(3, Scene());
        PlayerPrefs.SetInt("isAdsoff", 1);
        Play("tap UI MainMenu; wait 2");
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void SkipLevelByVideoMovesOnOnlyFromTheHighestLevelUpToNine()
    {
        // A skipped video keeps level 3, while a finished one moves on to level 4, unlocks it and
        // reloads scene 3.
        FreshLevel(3, 3);
        Assert.Contains("Unity Ads rewardedVideo ran", Play("wait 6; tap UI ShowRewardedVideo; video skip; wait 2"));
        Assert.Equal(3, Pref("CurrentLevel"));
        Play("tap UI ShowRewardedVideo; video finish; wait 2");
        Assert.Equal(4, Pref("CurrentLevel"));
        Assert.Equal(4, Pref("UnlockLevels"));
        Assert.Equal(3, Scene());

        // At level 10 a finished video unlocks nothing more; offline, the NoVideo dialog appears
        // and its OK button hides it.
        FreshLevel(10, 10);
        Play("tap UI ShowRewardedVideo; video finish");
        Assert.Equal(10, Pref("UnlockLevels"));
        Play("offline; tap UI ShowRewardedVideo");
        Assert.True(Shown("NoVideo"));
        Play("tap UI NoVideoOK");
        Assert.False(Shown("NoVideo"));
    }

    [Fact]
    public void RateUsStepsThroughItsDialogsAndRatingEndsThePrompt()
    {
        Play("tap UI OpenRateUs2");
        Assert.True(Shown("RateUs2"));
        Play("tap UI OpenRateUs3");
        Assert.False(Shown("RateUs2"));
        Assert.True(Shown("RateUs3"));
        Play("tap UI CloseRateUs3");
        Assert.False(Shown("RateUs3"));
        // Rating opens the store page and stores RateUs as 1, after which a later win no longer
        // shows RateUs1.
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME", Play("tap UI RateGame"));
        Assert.Equal(1, Pref("RateUs"));
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Play(allObjectives);
        Assert.False(Shown("RateUs1"));
    }

    [Fact]
    public void SkipIntroAndHelpHideTheirObjects()
    {
        // Skipping the intro hides it and its button and turns off the intro camera's Animator.
        Play("tap UI SkipIntro; tap UI HelpOK");
        Assert.False(Shown("Intro"));
        Assert.False(Shown("SkipIntro"));
        Assert.False(Get("IntroCamera").GetComponent<Animator>().enabled);
        Assert.False(Shown("Help"));
    }

    [Fact]
    public void WebMovesAlongItsFacingUntilDestroyed()
    {
        Play("wait 1");
        Vector3 velocity = Get("Web").GetComponent<Rigidbody>().velocity;
        // After one second the web moves mainly along +x, with z near zero to three decimals.
        Assert.True(velocity.x > 9);
        Assert.Equal(0f, velocity.z, 3);
        Play("tap Web Destroy");
        // Relies on a destroyed object converting to false, as a Unity Object does.
        Assert.False(Get("Web"));
    }
}
