/*
 * xUnit tests that drive the program through Program.Run and Engine.Frame, then check the printed
 * screen, object positions, static fields of the game classes and the stored speed. xUnit makes a
 * new instance per test, so the constructor gives each test a fresh Setup and an empty preferences
 * file. Tests of one class run one after another, which matters here because they share static
 * state and the same file. The helpers skip to the game, find objects by name, place items in
 * front of the runner, and run frames while clearing away random spawns.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the program as on a first run (no stored speed) and plays it as the start does.
public class GameTests
{
    public GameTests()
    {
        // With no file, GetInt returns its defaults, so each test starts at speed 100%.
        File.Delete("PlayerPrefs.txt");
        Program.Setup();
    }

    /// <summary>
    /// "skip" loads Title and "play" loads Game; each Run is one frame, so the Game scene is built
    /// and updated once afterwards.
    /// </summary>
    static void Play()
    {
        Program.Run("skip");
        Program.Run("play");
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    static string Speed() => GameObject.Find("Speed").GetComponent<Text>().text;

    static Omni Omni() => GameObject.Find("Omni").GetComponent<Omni>();

    // Puts an item just in front of the runner, in its lane.
    static void Place(Object prefab)
    {
        // The clone appears 0.5 units ahead in x, which is less than the 1 unit two 1 by 1 boxes
        // need, so they overlap on the next frame. Outside scene building, Instantiate makes it
        // live and awake at once.
        var runner = GameObject.FindGameObjectWithTag("Player").transform.position;
        Object.Instantiate(prefab, new Vector2(runner.x + 0.5f, runner.y), Quaternion.identity);
    }

    // Runs frames as the start does, but takes away the items that Omni spawns at random as they
    // appear at x 7, so that only the items a test places meet the runner.
    static string Calm(double seconds)
    {
        // Calm(1) runs 60 frames. Destroy only sets a flag, so destroying inside the loop over
        // Engine.live is allowed; the end of the next frame takes the objects out.
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            foreach (var item in Engine.live) if (item.GetComponent<Item>() != null && item.transform.position.x >= 7) Object.Destroy(item);
        }
        // "wait 0" runs no frame and only returns the screen.
        return Program.Run("wait 0");
    }

    [Fact]
    public void MovieLoadsTitleAfterNineSecondsOrOnSkip()
    {
        // 8.9 seconds is 534 frames and 0.2 more is 12, crossing 540 frames, which is nine seconds
        // at 1/60 per frame.
        Assert.StartsWith("WeTouch", Program.Run("wait 8.9"));
        Assert.StartsWith("Title", Program.Run("wait 0.2"));
        Program.Setup();
        Assert.StartsWith("Title", Program.Run("skip"));
    }

    [Fact]
    public void SpeedSettingIsStoredAndSurvivesRestart()
    {
        Program.Run("skip");
        Assert.Equal("100%", Speed());
        Program.Run("up");
        Assert.Equal("200%", Speed());
        Assert.Equal(6, global::Omni.moveSpeed);
        Program.Setup();
        Program.Run("skip");
        Assert.Equal("200%", Speed());
    }

    [Fact]
    public void SpeedIndexIsClampedAtBothEnds()
    {
        Program.Run("skip");
        Program.Run("up");
        Program.Run("up");
        Assert.Equal("200%", Speed());
        // The stored value is an index: 5 at 100% (see the play test), 6 at 200%, and 0 at 1%. Two
        // presses of up from 5 stop at 6, and seven presses of down from 6 stop at 0.
        Assert.Equal(6, PlayerPrefs.GetInt("moveSpeed"));
        for (int i = 0; i < 7; i++) Program.Run("down");
        Assert.Equal("1%", Speed());
        Assert.Equal(0, PlayerPrefs.GetInt("moveSpeed"));
    }

    [Fact]
    public void TitleDemoEatsCarrotEggAndBombThenDiesAndLoops()
    {
        // The score is static and Setup does not reset it, so the test sets it.
        TitleOmni.score = 0;
        Assert.Contains("\"Press Esc to exit\"", Program.Run("skip"));
        Program.Run("wait 2.5");
        Assert.Equal(100, TitleOmni.score);
        Assert.True(At("100Points").y > 1);
        Assert.Equal("", GameObject.Find("Press Esc to exit").GetComponent<Text>().text);
        Assert.Contains("  TitleBuffBunny (", Program.Run("wait 1.5"));
        Assert.Equal(500, TitleOmni.score);
        Assert.True(At("400Points").y > 1);
        Program.Run("wait 1.5");
        Assert.Equal(700, TitleOmni.score);
        Assert.True(At("200Points").y > 1);
        Assert.Contains("  DeadBunny (", Program.Run("wait 1.5"));
        var screen = Program.Run("wait 2.5");
        Assert.Contains("  TitleBunny (", screen);
        Assert.Contains("  100Points (", screen);
        Assert.Equal(0.5f, At("100Points").y);
    }

    [Fact]
    public void PlayStartsGameWithThreeLivesAndStoresDefaultSpeed()
    {
        Program.Run("skip");
        Program.Run("wait 2.5");
        var screen = Program.Run("play");
        Assert.StartsWith("Game", screen);
        Assert.Contains("Lives (0.00, 0.00) \"x 3\"", screen);
        Assert.Contains("Score (0.00, 0.00) \"0\"", screen);
        Assert.Equal(3, global::Omni.moveSpeed);
        Assert.Equal(5, PlayerPrefs.GetInt("moveSpeed"));
    }

    [Fact]
    public void ClickSwitchesLaneWithBoingThatGoesAfterElevenSeconds()
    {
        Play();
        bool top = global::Omni.top;
        Assert.Contains("  Boing (", Program.Run("click"));
        Assert.Equal(top ? -0.8f : 1.5f, GameObject.FindGameObjectWithTag("Player").transform.position.y);
        // 10.9 plus 0.2 seconds brackets eleven seconds after the click.
        Assert.Contains("  Boing (", Calm(10.9));
        Assert.DoesNotContain("  Boing (", Calm(0.2));
    }

    [Fact]
    public void ItemsSpawnAtRightEdgeScrollAndGoPastLeftEdge()
    {
        Play();
        GameObject carrot = null;
        // Waits up to 200 frames for a spawned carrot; if none comes, carrot stays null and the
        // test fails.
        for (int i = 0; i < 200 && carrot == null; i++)
        {
            Engine.Frame();
            carrot = GameObject.Find("Carrot");
        }
        Assert.Equal(7, carrot.transform.position.x);
        float lane = carrot.transform.position.y;
        Assert.True(System.Math.Abs(lane + 0.8f) < 0.01f || System.Math.Abs(lane - 1.5f) < 0.01f);
        // Bombs are removed so the runner cannot die. If the runner shares the carrot's lane, a
        // click moves it away so the carrot is not eaten and can be tracked.
        foreach (var bomb in GameObject.FindGameObjectsWithTag("Bomb")) Object.Destroy(bomb);
        if (System.Math.Abs(GameObject.FindGameObjectWithTag("Player").transform.position.y - lane) < 0.01f) Input.pressed.Add(KeyCode.Mouse0);
        float offset = GameObject.Find("Bg").GetComponent<MeshRenderer>().material.mainTextureOffset.x;
        Calm(1);
        // In 60 frames the carrot goes from 7 to 4, three units per second at moveSpeed 3, while
        // the background offset grows by 1/3.
        Assert.Equal(4, carrot.transform.position.x, 2);
        Assert.Equal(offset + 1f / 3, GameObject.Find("Bg").GetComponent<MeshRenderer>().material.mainTextureOffset.x, 3);
        Calm(4);
        // The reference still reads a position after the object is gone from finds.
        Assert.DoesNotContain(carrot, GameObject.FindGameObjectsWithTag("Carrot"));
        Assert.True(carrot.transform.position.x < -7);
    }

    [Fact]
    public void CarrotScoresHundredAndRunnerComesBack()
    {
        Play();
        Place(Omni().Carrot);
        var screen = Calm(0.1);
        Assert.Contains("Score (0.00, 0.00) \"100\"", screen);
        Assert.Contains("  BunnyEat (", screen);
        Assert.Contains("  EatSound (", screen);
        screen = Calm(0.3);
        Assert.Contains("  Bunny (", screen);
        Assert.Contains("  Fart (", screen);
    }

    [Fact]
    public void EggPowersUpForTenSecondsEatingCarrotsAndBombs()
    {
        Play();
        Place(Omni().Egg);
        var screen = Calm(0.1);
        Assert.Contains("\"400\"", screen);
        Assert.Contains("  BuffBunny (", screen);
        Assert.Contains("  EggSound (", screen);
        Place(Omni().Carrot);
        Assert.Contains("\"500\"", Calm(0.4));
        Place(Omni().Bomb);
        Assert.Contains("\"700\"", Calm(0.4));
        Assert.Equal(3, global::Omni.lives);
        Assert.Contains("  BuffBunny (", Calm(8.9));
        screen = Calm(0.4);
        Assert.Contains("  Bunny (", screen);
        Assert.DoesNotContain("BuffBunny", screen);
    }

    [Fact]
    public void BombCostsLifeWithNoLaneSwitchWhileDeadThenReloadsGame()
    {
        Play();
        Place(Omni().Bomb);
        var screen = Calm(0.1);
        Assert.Contains("  DeadBunny (", screen);
        Assert.Contains("  DieSound (", screen);
        // The runner's death drops Omni.moveSpeed below its start of 3.
        Assert.True(global::Omni.moveSpeed < 3);
        bool top = global::Omni.top;
        // While the runner is dead a click brings no Boing and leaves the lane as it was.
        Assert.DoesNotContain("Boing", Program.Run("click"));
        Assert.Equal(top, global::Omni.top);
        screen = Calm(2.5);
        Assert.StartsWith("Game", screen);
        Assert.Contains("\"x 2\"", screen);
        Assert.Contains("  Bunny (", screen);
    }

    [Fact]
    public void NoLivesLeftLoadsWeTouch()
    {
        Play();
        // One life left, so this bomb ends the game.
        global::Omni.lives = 1;
        Place(Omni().Bomb);
        Assert.StartsWith("WeTouch", Calm(2.7));
    }

    [Fact]
    public void EscQuitsOnTitleAndInGame()
    {
        Program.Run("skip");
        Program.Run("esc");
        Assert.True(Application.quitRequested);
        // Cleared so the second check shows that the Game scene quits too.
        Application.quitRequested = false;
        Program.Run("play");
        Program.Run("esc");
        Assert.True(Application.quitRequested);
    }
}
