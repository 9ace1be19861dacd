using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (Constants, PlayerPrefs, the scene list), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so this reset runs before every one;
    /// starsPerLevel gets a fresh 25-entry array so that stars from one test never reach the next.
    /// </summary>
    public GameTests()
    {
        GameObject.sceneObjects.Clear();
        PlayerPrefs.DeleteAll();
        Input.axes.Clear();
        Application.platform = RuntimePlatform.WindowsEditor;
        Constants.starsPerLevel = new int[25];
    }

    /// <summary>
    /// CurrentLevel is saved before the scene is built, because building and starting read it to
    /// pick the level.
    /// </summary>
    static void StartGame(int level, bool gear = false)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Example.BuildGameScene(gear);
        Example.StartScene();
    }

    static void Press(string button, bool press)
    {
        Example.Find(button).SendMessage("OnPress", press);
    }

    /// <summary>
    /// Needs a truck in the scene: level 0 has no Player, so this would fail there with a null
    /// reference.
    /// </summary>
    static void SetVelocity(float x, float y, float z)
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().velocity = new Vector3(x, y, z);
    }

    static LevelManager StartLevelSelect()
    {
        LevelManager manager = Example.BuildLevelsScene();
        Example.StartScene();
        return manager;
    }

    /// <summary>
    /// Children of a level button as these tests read them: 0 is the lock, 4 to 6 are the stars,
    /// and 7 is on only for unlocked buttons.
    /// </summary>
    static bool Active(GameObject button, int child)
    {
        return button.transform.GetChild(child).gameObject.activeSelf;
    }

    // The game scene.

    [Fact]
    public void StartLevelPlacesLevelAndTruckAndResetsInputs()
    {
        // These start at values that a fresh level must not keep, so the asserts prove that
        // StartGame resets gear to forward, clears game over and zeroes the accelerator.
        Constants.gearInput = -1;
        Constants.isGameOver = true;
        Constants.accelInput = 0.5f;
        StartGame(4);
        Assert.NotNull(Example.Find("Level04(Clone)"));
        Transform truck = GameObject.FindGameObjectWithTag("Player").transform;
        Assert.Equal("Truck03(Clone)", truck.gameObject.name);
        Assert.Equal(new Vector3(-25.706f, -0.1657433f, -49.535f), truck.position);
        Assert.Equal(new Vector3(0.1629f, 0.58f, 0f), truck.eulerAngles);
        Assert.Equal(1, Constants.gearInput);
        Assert.False(Constants.isGameOver);
        Assert.Equal(0, Constants.accelInput);
    }

    [Fact]
    public void RateUsPromptOnLevelDivisibleByThree()
    {
        StartGame(3);
        Assert.NotNull(Example.Find("RateUsMenu(Clone)"));
    }

    [Fact]
    public void AndroidStartAsksTheAdsForAnInterstitial()
    {
        Application.platform = RuntimePlatform.Android;
        StringWriter log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            StartGame(1);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("interstitial requested", log.ToString());
    }

    [Fact]
    public void HideAndShowTurnTheHudOffAndOn()
    {
        StartGame(1);
        GameObject hud = GameObject.FindGameObjectWithTag("HudMenu");
        Example.Find("GameManager").SendMessage("HideEveryThing");
        Assert.False(hud.activeSelf);
        Example.Find("GameManager").SendMessage("ShowEveryThing");
        Assert.True(hud.activeSelf);
    }

    [Fact]
    public void AccelRampsUpWhileHeldAndDownOnRelease()
    {
        // Off Android the unset Vertical axis reads 0 and overwrites accelInput every frame, as
        // KeyboardOverwritesTheAccelRampOffAndroid shows, so the ramp is only visible on Android.
        Application.platform = RuntimePlatform.Android;
        StartGame(1);
        Press("Accel", true);
        Example.Frames(5);
        // Five held frames reach 0.3, and five released frames only bring it down to 0.2, so the
        // release ramp falls more slowly than the press ramp climbs.
        Assert.Equal(0.3f, Constants.accelInput, 4);
        Press("Accel", false);
        Example.Frames(5);
        Assert.Equal(0.2f, Constants.accelInput, 4);
    }

    [Fact]
    public void BrakeRampsAboveTwoAndReversesBelow()
    {
        StartGame(4);
        // Level 4 turns the truck by less than a degree, so a world z velocity of 5 counts as
        // forward speed above the brake threshold, and a speed of 1 falls below it, turning the
        // held brake into reverse with brakeInput back at 0.
        SetVelocity(0, 0, 5);
        Press("Brake", true);
        Example.Frames(5);
        Assert.Equal(0.1f, Constants.brakeInput, 4);
        SetVelocity(0, 0, 1);
        Example.Frames(5);
        Assert.Equal(-0.3f, Constants.reverseInput, 4);
        Assert.Equal(0, Constants.brakeInput);
    }

    [Fact]
    public void BrakeWithGearIsFullWhileHeld()
    {
        // With the gear flag the brake skips the ramp: one held frame gives 1 and one released
        // frame gives 0.
        StartGame(1, true);
        SetVelocity(0, 0, 5);
        Press("Brake", true);
        Example.Frames(1);
        Assert.Equal(1, Constants.brakeInput);
        Press("Brake", false);
        Example.Frames(1);
        Assert.Equal(0, Constants.brakeInput);
    }

    [Fact]
    public void GearClickTogglesGearAndSprites()
    {
        StartGame(1);
        GameObject gear = Example.Find("GearButton");
        gear.SendMessage("OnClick");
        Assert.Equal(-1, Constants.gearInput);
        // Reverse switches both the child sprite and the pressed sprite to gearR, and forward
        // brings the normal sprite back to gearF.
        Assert.Equal("gearR", gear.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("gearR", gear.GetComponent<UIButton>().pressedSprite);
        gear.SendMessage("OnClick");
        Assert.Equal(1, Constants.gearInput);
        Assert.Equal("gearF", gear.GetComponent<UIButton>().normalSprite);
    }

    [Fact]
    public void KeyboardAxesSetSteeringAndAccelClamped()
    {
        StartGame(1);
        // -3 is outside the steering range and comes back as -1, while 0.5 passes through
        // unchanged.
        Input.axes["Horizontal"] = -3;
        Input.axes["Vertical"] = 0.5f;
        Example.Frames(1);
        Assert.Equal(-1, Constants.steeringInput);
        Assert.Equal(0.5f, Constants.accelInput);
    }

    // The level-select scene.

    [Fact]
    public void EnvironmentSceneFollowsTheLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", 7);
        StartLevelSelect();
        Assert.Equal(7, Constants.selectedLevel);
        Assert.Equal(2, Constants.scenetoload);
    }

    [Fact]
    public void UnlockedLevelsOpenWithTheirStars()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 4);
        // 4 + 21 = 25 star counts, one for each entry of starsPerLevel; the first four levels get
        // 0, 1, 2 and 3 stars.
        PlayerPrefs.SetString("starsPerLevel", string.Join(",", new[] { 0, 1, 2, 3 }.Concat(Enumerable.Repeat(3, 21))));
        GameObject[] buttons = StartLevelSelect().lockArray;
        for (int i = 0; i < 4; i++)
        {
            Assert.False(Active(buttons[i], 0));
            Assert.True(Active(buttons[i], 7));
            // Level i has i stars here, so star children 4, 5 and 6 light for i above 0, 1 and 2;
            // level 2, for example, shows two stars and hides the third.
            Assert.Equal(new[] { i > 0, i > 1, i > 2 }, new[] { Active(buttons[i], 4), Active(buttons[i], 5), Active(buttons[i], 6) });
        }
        // With UnlockedLevels at 4, button 4 is still open and button 5 is the first locked one,
        // with its child 7 off.
        Assert.False(Active(buttons[4], 0));
        Assert.True(Active(buttons[5], 0));
        Assert.False(Active(buttons[5], 7));
    }

    [Fact]
    public void IntroSlidesEachObjectOnOneAxis()
    {
        StartLevelSelect();
        // After 150 frames every intro slide has finished, and each object rests at its target on
        // one axis.
        Example.Frames(150);
        Vector3 levels = Example.Find("Levels").transform.position;
        Assert.Equal(3, levels.x);
        Assert.Equal(0.7f, levels.y, 4);
        Assert.Equal(-1.2f, Example.Find("BackButton").transform.position.x, 4);
        Assert.Equal(-3, Example.Find("BackButton").transform.position.y);
        Assert.Equal(1.2f, Example.Find("StartButton").transform.position.x, 4);
        Assert.Equal(0.07f, Example.Find("Panel").transform.position.y, 4);
    }

    // The rules and branches under them.

    [Fact]
    public void LevelZeroHasNoTruck()
    {
        StartGame(0);
        Assert.NotNull(Example.Find("Level00(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(3, 1)]
    public void NoRateUsPromptOffTheThirdsOrOnceRated(int level, int rateUsStatus)
    {
        PlayerPrefs.SetInt("RateUsStatus", rateUsStatus);
        StartGame(level);
        Assert.Null(Example.Find("RateUsMenu(Clone)"));
    }

    /// <summary>
    /// On level 6 a world z velocity of 5 falls under the threshold, so the held brake reverses,
    /// while a world -x velocity of 5 brakes; releasing the brake clears both inputs.
    /// </summary>
    [Fact]
    public void BrakeThresholdIsMeasuredInTheTrucksOwnFrame()
    {
        StartGame(6);
        Press("Brake", true);
        SetVelocity(0, 0, 5);
        Example.Frames(1);
        Assert.Equal(0, Constants.brakeInput);
        Assert.True(Constants.reverseInput < 0);
        SetVelocity(-5, 0, 0);
        Example.Frames(1);
        Assert.True(Constants.brakeInput > 0);
        Press("Brake", false);
        Example.Frames(1);
        Assert.Equal(0, Constants.brakeInput);
        Assert.Equal(0, Constants.reverseInput);
    }

    [Fact]
    public void KeyboardOverwritesTheAccelRampOffAndroid()
    {
        StartGame(1);
        Press("Accel", true);
        Example.Frames(5);
        Assert.Equal(0, Constants.accelInput);
    }

    [Fact]
    public void OtherGearValueBecomesForward()
    {
        StartGame(1);
        // 0 is neither forward nor reverse, and one click turns it into forward, 1.
        Constants.gearInput = 0;
        Example.Find("GearButton").SendMessage("OnClick");
        Assert.Equal(1, Constants.gearInput);
    }

    [Fact]
    public void UnlockedLevelsOverTwentyFourAreCappedAndSaved()
    {
        // 30 is above the level count, so it is read back as 24 and written back to PlayerPrefs,
        // and every button opens.
        PlayerPrefs.SetInt("UnlockedLevels", 30);
        GameObject[] buttons = StartLevelSelect().lockArray;
        Assert.Equal(24, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.All(buttons, button => Assert.False(Active(button, 0)));
    }

    [Fact]
    public void GetIntArrayReadsTheSavedListElseTheDefault()
    {
        int[] defaultValue = new int[25];
        // With no saved string the very same default array comes back, not a copy; once a comma
        // list is saved, it is parsed in order.
        Assert.Same(defaultValue, MyPlayerPrefs.GetIntArray("starsPerLevel", defaultValue));
        PlayerPrefs.SetString("starsPerLevel", "3,0,12");
        Assert.Equal(new[] { 3, 0, 12 }, MyPlayerPrefs.GetIntArray("starsPerLevel", defaultValue));
    }
}
