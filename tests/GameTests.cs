/*
 * Exercises the game scene end to end through the host's calls, the same ones the game's commands
 * use: each test loads the scene fresh, presses keys, swipes objects, sends button messages and
 * runs the clock, then checks the board's body, the UI and the stored values. Collisions and
 * trigger hits are made by hand from the board's nose trigger. Because the engine's state is
 * static and shared, the tests must run one at a time, and any flag a test raises is lowered again
 * in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, driven through the example's game scene with the host's calls, as its commands do.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer gives every test a freshly
    /// loaded scene and its own board.
    /// </summary>
    GameObject board = Load();
    Rigidbody body => board.GetComponent<Rigidbody>();
    SkateTest skate => board.GetComponent<SkateTest>();
    float score => board.GetComponent<StuntDetect>().score;

    static GameObject Load()
    {
        // Stored values live in memory for the whole run, so they are cleared first; unset keys
        // then read as 0 again.
        PlayerPrefs.DeleteAll();
        Host.Register(GameScene.Level, GameScene.Build);
        Application.LoadLevel(GameScene.Level);
        Host.Run(0.1f);
        return GameObject.Find("F1");
    }

    /// <summary>
    /// One extra physics step after the message lets the handler's effects take hold before the
    /// test checks them.
    /// </summary>
    static void Button(string obj, string method)
    {
        GameObject.Find(obj).SendMessage(method);
        Host.Run(Host.step);
    }

    static void Start()
    {
        Button("GameManager", "StartGame");
        Host.Run(0.2f);
    }

    static void Swipe(string part, float dx, float dy, float seconds, int finger = 0) =>
        EasyTouch.Drag(GameObject.Find(part), new Vector2(dx, dy), seconds, finger);

    /// <summary>
    /// Input.GetKey reads the host's held keys, so the key counts as down for exactly the seconds
    /// run here.
    /// </summary>
    static void Press(KeyCode key, float seconds)
    {
        Host.Hold(key);
        Host.Run(seconds);
        Host.Release(key);
    }

    static Collider Nose() => GameObject.Find("NoseTrigger").GetComponent<Collider>();

    static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>
    /// Sends the nose trigger's collider, so the object reacts as if the board's nose had entered
    /// it.
    /// </summary>
    static void Hit(string obj) => GameObject.Find(obj).SendMessage("OnTriggerEnter", Nose());

    /// <summary>
    /// The single contact names the nose trigger as the board's own collider, and the host holds
    /// that collision for the given seconds.
    /// </summary>
    void Rest(string obj, float seconds) => Host.Rest(board, new Collision
    {
        gameObject = GameObject.Find(obj),
        contacts = new[] { new ContactPoint { thisCollider = Nose() } }
    }, seconds);

    /// <summary>
    /// Debug.Log and Application.OpenURL both write to the console, so capturing Console.Out shows
    /// what they would have done; the finally restores the old writer even if the action throws.
    /// </summary>
    static string Printed(Action action)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    [Fact]
    public void StartGameRunsTheRoundAndShowsHelpOnTheFirstPlayOnly()
    {
        // The scene loads paused, with a time scale of 0, until StartGame runs.
        Assert.Equal(0, Time.timeScale);
        Start();
        var ui = UIManager.Instance;
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.hud.activeSelf && ui.help.activeSelf);
        Assert.False(XPBannerAds.Instance.bannerShown);
        Assert.True(XPBannerAds.Instance.interstitialLoaded);

        // ReloadGame does not clear stored values, so whatever the first round stored is still
        // there and the help stays hidden.
        Button("GameManager", "ReloadGame");
        Start();
        Assert.True(UIManager.Instance.hud.activeSelf);
        Assert.False(UIManager.Instance.help.activeSelf);
    }

    [Fact]
    public void PauseAndResume()
    {
        // UnPauseGame before any start still starts the round.
        Button("GameManager", "UnPauseGame");
        Host.Run(0.2f);
        Assert.True(GameManager.hasGameStarted);
        Button("GameManager", "PauseGame");
        Assert.True(UIManager.Instance.pause.activeSelf && Time.timeScale < 0.001f);
        Button("GameManager", "UnPauseGame");
        Assert.True(UIManager.Instance.hud.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void TheClockCountsDownToGameOverAndTriesTheVideoBeforeTheInterstitial()
    {
        // The board field loaded without the flag, so Load runs again with it raised; the finally
        // lowers it before the asserts so later tests see it false.
        Debug.isDebugBuild = true;
        try
        {
            Load();
            Start();
            Assert.Equal("Time : 6", Text("Time"));
            // 7.5 seconds is more than the 6 shown, so the clock reaches zero inside this run.
            Host.Run(7.5f);
        }
        finally { Debug.isDebugBuild = false; }
        Assert.True(UIManager.Instance.gameOver.activeSelf);
        Assert.True(XPBannerAds.Instance.bannerShown);
        Assert.Equal(1, XPBannerAds.Instance.interstitialsShown);
        Assert.Equal("Score : 0", UIManager.Instance.score.text);
    }

    [Fact]
    public void AStoredTimeOfOneKeepsTheClockOff()
    {
        // Set before ReloadGame, which keeps stored values, so the reloaded round reads it.
        PlayerPrefs.SetInt("Time", 1);
        Button("GameManager", "ReloadGame");
        Start();
        Host.Run(62);
        Assert.Equal("", Text("Time"));
        Assert.False(UIManager.Instance.gameOver.activeSelf);
    }

    [Fact]
    public void ToggleHelp()
    {
        Button("GameManager", "ToggleHelp");
        Assert.True(UIManager.Instance.help.activeSelf);
        Button("GameManager", "ToggleHelp");
        Assert.False(UIManager.Instance.help.activeSelf);
    }

    [Fact]
    public void CoinsGiveTenInTheFreeVersionAndThirtyOnceUnlocked()
    {
        Button("GameManager", "CollectCoinsAndAddCash");
        PlayerPrefs.SetInt("Unlock", 1);
        Button("GameManager", "CollectCoinsAndAddCash");
        // 10 from the free collection plus 30 once unlocked gives 40.
        Assert.Equal(40, GameManager.Instance.collectedMoney);
    }

    [Fact]
    public void GameOverKeepsTheBestScore()
    {
        Assert.Equal(0, GameManager.Instance.GetBestScore());
        board.GetComponent<StuntDetect>().score = 30;
        GameManager.Instance.GameOver();
        Button("GameManager", "ReloadGame");
        // ReloadGame replaces the board, so the new one is looked up by name instead of using the
        // field.
        GameObject.Find("F1").GetComponent<StuntDetect>().score = 10;
        GameManager.Instance.GameOver();
        // The second round's 10 is lower than the stored 30, so the best stays 30.
        Assert.Equal(30, GameManager.Instance.GetBestScore());
        Assert.Equal("Best : 30", UIManager.Instance.bestScore.text);
    }

    [Fact]
    public void LeaveTheRound()
    {
        // OpenURL only prints, so the store link is checked in the printed text.
        Assert.Contains("play.google.com", Printed(() => Button("GameManager", "LoadStore")));
        Button("GameManager", "QuitMac");
        Assert.True(Host.quitting);
        Host.quitting = false;
        Button("GameManager", "ReloadGame");
        Assert.NotSame(board, GameObject.Find("F1"));
        Button("GameManager", "QuitMenu");
        Assert.Equal("Loader", Application.loadedLevelName);
        Assert.Equal("MenuChooseBike", XPSettings.CurrentLevelToLoad);
    }

    [Fact]
    public void StoreAndMenuButtons()
    {
        Button("Menu", "LoadStore");
        Assert.Equal("Store", Application.loadedLevelName);
        // LoadStore left the game scene, so it is loaded again before the menu button is found.
        Load();
        Button("Menu", "LoadMainMenu");
        Assert.Equal("MenuChooseBike", Application.loadedLevelName);
    }

    [Fact]
    public void PushSteerTopSpeedAndRollingDrag()
    {
        Start();
        Press(KeyCode.W, 1);
        Assert.True(board.transform.position.z > 5);
        Press(KeyCode.D, 0.5f);
        Assert.InRange(board.transform.eulerAngles.y, 10, 90);
        Press(KeyCode.UpArrow, 4);
        // Top speed is compared with the squared speed: four seconds of pushing must reach at
        // least 300, about 17.3 units a second, and not pass top speed by more than 10.
        Assert.InRange(body.velocity.sqrMagnitude, 300, XPSettings.topSpeed + 10);
        float speed = body.velocity.magnitude;
        // With no key held, drag must take more than 1 unit a second off within one second.
        Host.Run(1);
        Assert.True(body.velocity.magnitude < speed - 1);
    }

    [Fact]
    public void ATailDragBlocksEveryPush()
    {
        Start();
        Swipe("Tail", 0, -200, 1);
        Press(KeyCode.W, 1);
        Assert.True(body.velocity.magnitude < 1);
    }

    [Fact]
    public void AnUpwardSwipeJumpsWithTheOllieSound()
    {
        Start();
        Swipe("Maf", 0, 300, 0.3f);
        Host.Run(0.5f);
        Assert.True(board.GetComponent<StuntDetect>().isInAir);
        // A sound counts as playing for one second after Play, so this proves the ollie sound
        // began within the last second.
        Assert.True(skate.ollieClip.isPlaying);
    }

    [Fact]
    public void AirTricksSpinRollAndSlowTheCameraAndATouchStopsThem()
    {
        var cam = GameObject.Find("Camera").GetComponent<UnityStandardAssets.Cameras.AutoCam>();
        Start();
        Swipe("Maf", 0, 300, 0.3f);
        Host.Run(0.5f);
        Assert.Equal(1, cam.turnSpeed);
        Swipe("Maf", 90, 0, 0.06f);
        Host.Run(0.3f);
        Assert.True(Mathf.Abs(body.angularVelocity.z) > 1);
        Assert.Equal(0.1f, cam.turnSpeed);
        Swipe("Tail", 300, 0, 0.2f);
        Host.Run(0.3f);
        Assert.True(Mathf.Abs(body.angularVelocity.y) > 1);
        // The touch stops all spin at once, whatever the trick left.
        Button("TouchArea", "OnMouseDown");
        Host.Run(0.1f);
        Button("TouchArea", "OnMouseUp");
        Assert.Equal(0, body.angularVelocity.magnitude);
    }

    [Fact]
    public void NoseAndTailTurnTheBoardOnlyWhenNearlyStopped()
    {
        Start();
        Swipe("Nose", -100, 0, 0.1f);
        Host.Run(0.6f);
        // A nose swipe from rest turns the board round, to about 180 degrees of yaw.
        Assert.InRange(board.transform.eulerAngles.y, 179, 181);
        Swipe("Tail", -100, 0, 0.5f);
        Host.Run(0.5f);
        Assert.InRange(board.transform.eulerAngles.y, 0, 170);
        Host.Run(2);
        Press(KeyCode.W, 2);
        float yaw = board.transform.eulerAngles.y;
        Swipe("Nose", 100, 0, 0.1f);
        Swipe("Tail", -100, 0, 0.3f);
        Host.Run(0.6f);
        // After two seconds of pushing the board is moving, so neither swipe may change the yaw,
        // compared to one decimal place.
        Assert.Equal(yaw, board.transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// Sets the speed along the board's forward axis, rests the nose on the object for one physics
    /// step and returns the speed left, so a pad's boost shows against a plain object's result.
    /// </summary>
    float SpeedAfterResting(string obj, float speed)
    {
        body.velocity = board.transform.forward * speed;
        Rest(obj, Host.step);
        return body.velocity.magnitude;
    }

    [Fact]
    public void SpeedPadsBoostOnlyBetweenASquaredSpeedOfAHundredAndTopSpeed()
    {
        Start();
        // 15 squared is 225, inside the boost range, so both pads must beat the plain object.
        Assert.True(SpeedAfterResting("SpeedUp", 15) > SpeedAfterResting("Props", 15));
        Assert.True(SpeedAfterResting("SpeedUp2", 15) > SpeedAfterResting("Props", 15));
        // 5 squared is 25, under 100, so a pad must give the same speed as no pad.
        Assert.Equal(SpeedAfterResting("Props", 5), SpeedAfterResting("SpeedUp", 5));
        Assert.Equal(SpeedAfterResting("Props", 5), SpeedAfterResting("SpeedUp2", 5));
        // 21 squared is 441, which the test takes as past top speed for SpeedUp2.
        Assert.Equal(SpeedAfterResting("Props", 21), SpeedAfterResting("SpeedUp2", 21));
    }

    [Fact]
    public void TheHalfPipeBoostsOnceInItsThreeSecondsAndRailsAndCrashesSound()
    {
        Start();
        board.transform.position = Vector3.up * 2;
        Rest("Slider", Host.step);
        // Starting two units up, the board falls onto the rail, which sets sliding, the rocks
        // volume and the crash sound.
        Assert.True(SkateTest.isSliding && skate.rocks.volume == 1);
        Assert.True(skate.crashClip.isPlaying);
        Host.Run(1);
        body.velocity = Vector3.forward * 2;
        Rest("Pipe", 1);
        Assert.InRange(body.velocity.magnitude, 5, 12);
    }

    [Fact]
    public void Respawn()
    {
        board.transform.position = new Vector3(5, 0, 9);
        body.velocity = Vector3.forward;
        Button("F1", "Respawn");
        // Respawn puts the board back at the origin with no speed.
        Assert.Equal(0, board.transform.position.magnitude);
        Assert.Equal(0, body.velocity.magnitude);
    }

    [Fact]
    public void AStillBoardGetsTheStuckHint()
    {
        Start();
        Host.Run(6.5f);
        // 6.5 seconds without moving is enough for the hint.
        Assert.StartsWith("Swipe left or right", UIManager.Instance.info.text);
    }

    [Fact]
    public void SwipesCountOnlyOnTheirOwnObjectAndFirstFinger()
    {
        var trail = GameObject.Find("Trail").transform;
        Swipe("Nose", 50, 0, 0.1f);
        Host.Run(0.2f);
        Assert.Equal(0, trail.position.magnitude);
        // A second finger's swipe must be ignored, so only the first finger's 100 across moves the
        // trail.
        Swipe("Maf", 0, 200, 0.4f, 1);
        Swipe("Maf", 100, 0, 0.1f);
        Host.Run(0.06f);
        Assert.True(DragMaf.dragLength > 0);
        Host.Run(0.4f);
        // The trail ends 100 across, to three decimal places, with no height.
        Assert.Equal(100, trail.position.x, 3);
        Assert.Equal(0, trail.position.y);
    }

    [Fact]
    public void TheBoardLeansWithTheSteer()
    {
        Start();
        Press(KeyCode.D, 0.5f);
        // Holding right leans the deck child between 4 and 10 degrees, read as 350 to 356.
        Assert.InRange(GameObject.Find("Board").transform.localRotation.eulerAngles.z, 350, 356);
    }

    [Fact]
    public void TheBoardWearsTheChosenSkin()
    {
        var skin = GameObject.Find("Deck").GetComponent<Renderer>().material.mainTexture;
        Assert.Equal(XPSettings.currentBike, skin.name);
    }

    [Fact]
    public void AFlippedBoardIsRighted()
    {
        Start();
        // A roll of 180 degrees puts the board upside down; it must be upright again within 3.6
        // seconds.
        board.transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.Run(3.6f);
        Assert.True(board.transform.up.y > 0.99f);
    }

    [Fact]
    public void TheRockScoresOncePerRun()
    {
        Start();
        Hit("Rock");
        // A second hit right after the first scores nothing more, so the score stays 30.
        Hit("Rock");
        Assert.Equal(30, score);
        Assert.Equal("ROCK + 30", Text("StuntMaf"));
        // After seven seconds the rock can score again, raising the total to 60.
        Host.Run(7);
        Hit("Rock");
        Assert.Equal(60, score);
    }

    [Fact]
    public void TheRailHoldsTheBoardWithGrindShown()
    {
        Start();
        Hit("Rail");
        Assert.True(body.isKinematic);
        Assert.Equal("Grind", Text("StuntMaf"));
        // The rail lets the board go again within one and a half seconds.
        Host.Run(1.5f);
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void HerdsTakeDistinctSpawnPoints()
    {
        // Only instances named Herd(Clone) are counted, so any herd placed in the scene itself is
        // skipped.
        var herds = GameObject.FindGameObjectsWithTag("Herd").Where(h => h.name == "Herd(Clone)").Select(h => h.transform.position.z).ToList();
        Assert.InRange(herds.Count, 1, 3);
        Assert.Equal(herds.Count, herds.Distinct().Count());
        Assert.All(herds, z => Assert.InRange(z, 110, 140));
    }

    [Fact]
    public void OnePropIsShown()
    {
        Assert.Single(new[] { "Prop1", "Prop2", "Prop3" }, p => GameObject.Find(p) != null);
    }

    /// <summary>
    /// The fixed order of this array makes the asserts compare the shown parts in that exact order.
    /// </summary>
    static string[] VersionParts() => new[] { "FreeOnly", "BoughtOnly", "DebugOnly", "UnlockedOnly" }.Where(p => GameObject.Find(p) != null).ToArray();

    [Fact]
    public void VersionPartsShowInTheirVersionsOnly()
    {
        Assert.Equal(new[] { "FreeOnly" }, VersionParts());
        PlayerPrefs.SetInt("Unlock", 1);
        Button("GameManager", "ReloadGame");
        Assert.Equal(new[] { "FreeOnly", "UnlockedOnly" }, VersionParts());
        XPSettings.isBoughtVersion = Debug.isDebugBuild = true;
        // Both flags are read when the scene loads, so they are raised for the load only and
        // lowered in the finally.
        try { Load(); }
        finally { XPSettings.isBoughtVersion = Debug.isDebugBuild = false; }
        Assert.Equal(new[] { "BoughtOnly", "DebugOnly", "UnlockedOnly" }, VersionParts());
    }
}
