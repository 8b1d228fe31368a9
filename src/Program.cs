// The start: makes the prefabs, builds the scenes "WeTouch", "Title" and "Game" in code as Unity's
// scene files would, then runs the engine stand-in's frames from typed commands and prints each
// screen as text.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Prints the first screen, then one screen per typed line. The quit flag is checked before
    /// each read, so the loop stops right after a command that quits, and also at end of input.
    /// </summary>
    public static void Main()
    {
        Setup();
        System.Console.Write(Show());
        string line;
        while (!Application.quitRequested && (line = System.Console.ReadLine()) != null)
        {
            System.Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Builds the prefabs while Engine.building is false, so none of them is live; only the clones
    /// made by the scene builders take part in frames. Tests call it again to restart, which loads
    /// scene 0 anew.
    /// </summary>
    public static void Setup()
    {
        // Number formatting and parsing then use a dot on any machine, so positions print as 1.50
        // and "wait 8.9" parses.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameObject carrot = Item("Carrot"), bomb = Item("Bomb"), egg = Item("Egg");
        GameObject boing = Sound("Boing"), eatSound = Sound("EatSound"), eggSound = Sound("EggSound"), fart = Sound("Fart");
        GameObject bunny = Runner("Bunny"), buffBunny = Runner("BuffBunny"), titleBunny = Runner("TitleBunny"), titleBuffBunny = Runner("TitleBuffBunny");
        GameObject bunnyEat = Eat("BunnyEat", bunny, eatSound, fart), buffBunnyEat = Eat("BuffBunnyEat", buffBunny, eatSound, fart);
        GameObject titleBunnyEat = Eat("TitleBunnyEat", titleBunny, eatSound, fart), titleBuffBunnyEat = Eat("TitleBuffBunnyEat", titleBuffBunny, eatSound, fart);
        var deadBunny = new GameObject("DeadBunny");
        deadBunny.AddComponent<DeadBunny>().DieSound = Sound("DieSound");

        var b = bunny.AddComponent<Bunny>();
        b.BunnyEat = bunnyEat;
        b.DeadBunny = deadBunny;
        b.BuffBunny = buffBunny;
        b.EggSound = eggSound;
        // The lanes are y 1.5 and -0.8 at x -4, the spot where the Game scene puts the runner.
        b.topPos = 1.5f;
        b.bottomPos = -0.8f;
        b.horizPos = -4;
        var bb = buffBunny.AddComponent<BuffBunny>();
        bb.BuffBunnyEat = buffBunnyEat;
        bb.Bunny = bunny;
        bb.topPos = 1.5f;
        bb.bottomPos = -0.8f;
        bb.horizPos = -4;
        var tb = titleBunny.AddComponent<TitleBunny>();
        tb.BunnyEat = titleBunnyEat;
        tb.DeadBunny = deadBunny;
        tb.BuffBunny = titleBuffBunny;
        tb.EggSound = eggSound;
        var tbb = titleBuffBunny.AddComponent<TitleBuffBunny>();
        tbb.BuffBunnyEat = titleBuffBunnyEat;
        tbb.Bunny = titleBunny;

        // Listed in build order, so index 0 (WeTouch) is the one Setup loads. Each builder runs
        // inside Engine.Frame with building set, so every GameObject it makes, clones included, is
        // live and gets Awake after the builder returns.
        SceneManager.scenes = new List<(string name, System.Action build)>
        {
            ("WeTouch", () => new GameObject("Movie").AddComponent<Movie>()),
            ("Title", () =>
            {
                new GameObject("TitleOmni").AddComponent<TitleOmni>().txt = Text("Speed", "");
                // The title lineup puts the runner at x -7, then a carrot, an egg and two bombs
                // four units apart on lane -0.8. The +100, +400 and +200 labels sit at x 4, 8 and
                // 12, above the first three.
                Object.Instantiate(titleBunny, new Vector2(-7, -0.8f), Quaternion.identity);
                Object.Instantiate(carrot, new Vector2(4, -0.8f), Quaternion.identity);
                Object.Instantiate(egg, new Vector2(8, -0.8f), Quaternion.identity);
                Object.Instantiate(bomb, new Vector2(12, -0.8f), Quaternion.identity);
                Object.Instantiate(bomb, new Vector2(16, -0.8f), Quaternion.identity);
                Text("100Points", "+100", 4, 0.5f).gameObject.AddComponent<Points>();
                Text("400Points", "+400", 8, 0.5f).gameObject.AddComponent<Points>();
                Text("200Points", "+200", 12, 0.5f).gameObject.AddComponent<Points>();
                Text("Press Esc to exit", "Press Esc to exit").gameObject.AddComponent<TextFade>();
            }),
            ("Game", () =>
            {
                var omni = new GameObject("Omni").AddComponent<Omni>();
                omni.Carrot = carrot;
                omni.Bomb = bomb;
                omni.Egg = egg;
                omni.Boing = boing;
                omni.scoreTxt = Text("Score", "");
                omni.liveTxt = Text("Lives", "");
                omni.moveSpeedStart = 3;
                Object.Instantiate(bunny, new Vector2(-4, -0.8f), Quaternion.identity);
                var bg = new GameObject("Bg");
                bg.AddComponent<MeshRenderer>();
                bg.AddComponent<Bg>();
            }),
        };
        // LoadScene only records the index; the Frame that follows builds WeTouch and runs its
        // first Start and Update.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    static GameObject Item(string name)
    {
        var go = new GameObject(name) { tag = name };
        go.AddComponent<Item>();
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Sound(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Sound>();
        return go;
    }

    static GameObject Runner(string name)
    {
        // Every runner form has the Player tag and a 1 by 1 box, so it overlaps any item whose
        // centre is less than one unit away on both axes.
        var go = new GameObject(name) { tag = "Player" };
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Eat(string name, GameObject runner, GameObject eatSound, GameObject fart)
    {
        var go = new GameObject(name);
        var eat = go.AddComponent<BunnyEat>();
        eat.BunnyObj = runner;
        eat.EatSound = eatSound;
        eat.Fart = fart;
        return go;
    }

    /// <summary>
    /// Without x and y the text sits at (0, 0), which is why Score and Lives print at (0.00, 0.00).
    /// </summary>
    static Text Text(string name, string text, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector2(x, y);
        var t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    // Runs one typed command and its frames, and gives the screen that follows.
    public static string Run(string command)
    {
        // Empty entries are dropped, so a blank line becomes the empty command and falls to the
        // default case.
        var words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Both are looked up by name on every command. They are null in scenes that lack them, and
        // there the button commands are refused without running a frame.
        var title = GameObject.Find("TitleOmni")?.GetComponent<TitleOmni>();
        var movie = GameObject.Find("Movie")?.GetComponent<Movie>();
        int frames = 1;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                // The press lasts only for this command's single frame, because Engine.Frame
                // clears Input.pressed at its end.
                Input.pressed.Add(KeyCode.Mouse0);
                break;
            case "esc":
                Input.pressed.Add(KeyCode.Escape);
                break;
            case "up":
            case "down":
            case "play":
                if (title == null) return "There is no " + words[0] + " button in this scene.\n";
                if (words[0] == "play") title.play();
                else title.changeSpeed(words[0] == "up");
                break;
            case "skip":
                if (movie == null) return "There is no skip button in this scene.\n";
                movie.Switch();
                break;
            // "wait S" runs S seconds at 60 frames each, rounded: wait 2.5 runs 150 frames, and
            // wait 0 runs none and only prints the screen. A missing or non-numeric S falls to the
            // default case.
            case "wait" when words.Length == 2 && double.TryParse(words[1], out var seconds):
                frames = (int)System.Math.Round(seconds * 60);
                break;
            default:
                return "Unknown command: " + command + " (click, esc, up, down, play, skip, wait S)\n";
        }
        // Every command other than wait runs exactly one frame, and that frame's Update sees the
        // press or button call.
        for (int i = 0; i < frames; i++) Engine.Frame();
        return Show();
    }

    static string Show()
    {
        // One line for the scene name, then one per live object in creation order, with its
        // position to two decimals and, for a Text, the quoted text.
        var screen = new StringBuilder(SceneManager.GetActiveScene().name + "\n");
        foreach (var go in Engine.live)
        {
            var p = go.transform.position;
            var text = go.GetComponent<Text>();
            screen.Append($"  {go.name} ({p.x:0.00}, {p.y:0.00})" + (text == null ? "" : $" \"{text.text}\"") + "\n");
        }
        return screen.ToString();
    }
}
