// The example host: it does the part of Unity's editor and player that the stand-in in stubs/ leaves
// out, building the two scenes the way their scene files would and running frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static CambiadorDeEscena Menu;
    public static GameObject Blue, Red;
    /// <summary>
    /// Non-null only while the game scene is up; Screen prints the game's state only then, and
    /// reads Mods, which is set in the same build, alongside it.
    /// </summary>
    public static CharacterDeth Deth;
    public static ModManager Mods;

    public static void Main(string[] args)
    {
        // An optional first argument fixes the random seed so that a run repeats; without one, the
        // tick count seeds it.
        Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Command(line) ?? Screen());
        }
    }

    public static void Start(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1;
        SceneManager.builders["MainMenu"] = BuildMenu;
        SceneManager.builders["Game"] = BuildGame;
        // LoadScene only records the name, and the menu is built at the end of the Frame below.
        // Its behaviours therefore get Start only in the next frame that runs, which comes after a
        // click's own action.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    // Runs one typed command; gives back an error line, or null when it ran.
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0, level = 0;
        KeyCode key = KeyCode.None;
        // Seconds come from the last word, read with the invariant culture so that "1.5" parses
        // under any locale.
        bool timed = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        bool shout = line.StartsWith("shout ") && words.Length > 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out level);
        // Keys are the words between the command word (and shout's level) and the seconds, with
        // case ignored: "hold W d 1" gives W and D. An unknown name becomes None, which hold and
        // shout refuse.
        KeyCode[] keys = words.Skip(shout ? 2 : 1).SkipLast(1).Select(w => Enum.TryParse(w, true, out key) ? key : KeyCode.None).ToArray();
        // Branches are tried in order. Click lines must match exactly and need the menu scene,
        // press holds one key for a single 0.02 s frame, and shout may name no keys at all.
        // Anything else returns an error without running a frame.
        if (line == "click play" && Menu != null) Menu.CambiarEscena();
        else if (line == "click story" && Menu != null) Menu.ActivaStory();
        else if (line.StartsWith("press ") && Enum.TryParse(line[6..], true, out key)) Hold(new[] { key }, Engine.step);
        else if (timed && words[0] == "wait" && words.Length == 2) Engine.Run(seconds);
        else if (timed && words[0] == "hold" && keys.Length > 0 && !keys.Contains(KeyCode.None)) Hold(keys, seconds);
        else if (timed && shout && !keys.Contains(KeyCode.None))
        {
            // The level is kept for every frame of the hold, so Microphone.Record fills the clip
            // with it, and it is reset to 0 before the closing frame.
            Microphone.level = level;
            Hold(keys, seconds);
            Microphone.level = 0;
        }
        else return "unknown command: " + line;
        // Each command that ran ends with one more frame: "wait 1" runs 50 frames in Engine.Run
        // plus this one, and the keys of a hold or press are already released in it.
        Engine.Frame();
        return null;
    }

    static void Hold(KeyCode[] keys, float seconds)
    {
        // Pressed is set once here and cleared at the end of each frame, so GetKeyDown is true
        // only in the first frame while GetKey lasts for all of them; "hold w 0.5" runs 25 frames.
        Input.held.UnionWith(keys);
        Input.pressed.UnionWith(keys);
        Engine.Run(seconds);
        Input.held.ExceptWith(keys);
    }

    // What the screen would show.
    public static string Screen()
    {
        string screen = $"scene {SceneManager.GetActiveScene().name} | time scale {Time.timeScale}";
        if (Deth != null)
        {
            GameObject map = Deth.maps.FirstOrDefault(m => m.activeSelf);
            screen += $" | Blue {Where(Blue)} Red {Where(Red)}"
                + $" | hearts Blue {Deth.heartsBlue.Count(h => h.activeSelf)} Red {Deth.heartsRed.Count(h => h.activeSelf)}"
                + $" | map {map?.name} | pause alpha {Mods.pauseScreen.GetComponent<SpriteRenderer>().color.a}";
            if (Deth.icon.activeSelf) screen += " | modifier icon " + Deth.icon.GetComponent<SpriteRenderer>().sprite.name;
            // Tag searches skip inactive objects, so the lemon and ball prefabs never appear here,
            // only their active copies.
            foreach (GameObject thing in GameObject.FindGameObjectsWithTag("ball").Concat(GameObject.FindGameObjectsWithTag("lemon")))
            {
                screen += $" | {thing.tag} {Where(thing)}";
            }
        }
        // Texts print only from active objects, only when non-empty, and only when Shown finds
        // every x scale up the chain positive; the scale of 0 on Mods.text hides its child text.
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(t => t.text != "" && Shown(t.transform)))
        {
            screen += $"\n  \"{text.text}\"";
        }
        return screen;
    }

    /// <summary>
    /// Gives the position to two decimals and the rotation to whole degrees, such as "(-4.00, 0.00)
    /// turned 0" for Blue at the start; an object without a Rigidbody2D throws here.
    /// </summary>
    static string Where(GameObject thing) => $"{(Vector2)thing.transform.position} turned {thing.GetComponent<Rigidbody2D>().rotation:0}";

    static bool Shown(Transform t) => t == null || t.localScale.x > 0 && Shown(t.parent);

    /// <summary>
    /// Positions are world positions here, so x and y place the object whatever its parent;
    /// components added while the object is inactive get no OnEnable then.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(x, y, 0);
        obj.SetActive(active);
        return obj;
    }

    static TMP_Text Text(string name, GameObject parent, string text)
    {
        TMP_Text t = Obj(name, parent).AddComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    static void BuildMenu()
    {
        Deth = null;
        Menu = Obj("Menu").AddComponent<CambiadorDeEscena>();
        Menu.GameplayScene = "Game";
        Menu.canvPaps = Obj("Papers");
        Text("Title", Menu.canvPaps, "BLUE vs RED - [Play] [Story]");
        Menu.partic = Obj("Particles");
        Menu.canvSt = Obj("StoryCanvas", active: false);
        GameObject story = Obj("Story", Menu.canvSt);
        story.AddComponent<TMP_Text>();
        Menu.st = story.AddComponent<StoryMode>();
        Menu.st.story = new[] { "Blue and Red were friends.", "Then someone took the last lemon.", "Now only one stays on the ice." };
        Menu.st.tempos = new[] { 3f, 3f, 3f };
    }

    static void BuildGame()
    {
        Menu = null;
        // Prefabs is inactive, so its children stay out of frames, physics and tag searches. Their
        // own activeSelf is true, so Instantiate copies placed at a position have no parent and
        // come out active.
        GameObject prefabs = Obj("Prefabs", active: false);
        GameObject countdown = Obj("Countdown", prefabs);
        Text("Count", countdown, "3.. 2.. 1.. GO!");
        GameObject lemon = Obj("Lemon", prefabs);
        lemon.tag = "lemon";
        lemon.AddComponent<Rigidbody2D>();
        lemon.AddComponent<CircleCollider2D>().radius = 0.3f;
        GameObject ball = Obj("Ball", prefabs);
        ball.tag = "ball";
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Pilota>();

        // The players come before the maps because Map stores Blue and Red into each MapCode.
        // Blue's x of -4 and Red's x of 4 match the Ice map's spawn points.
        Blue = Player("Blue", -4, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        Red = Player("Red", 4, KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L);
        Deth = Obj("CharacterDeth").AddComponent<CharacterDeth>();
        Deth.auS = Deth.gameObject.AddComponent<AudioSource>();
        Deth.heartsBlue = new[] { Obj("BlueHeart1"), Obj("BlueHeart2"), Obj("BlueHeart3") };
        Deth.heartsRed = new[] { Obj("RedHeart1"), Obj("RedHeart2"), Obj("RedHeart3") };
        Deth.blueConfetti = Obj("BlueConfetti", prefabs);
        Deth.redConfetti = Obj("RedConfetti", prefabs);
        Deth.maps = new[] { Map("Ice", 16, 9, countdown, false), Map("Pool", 14, 8, countdown, true), Map("Ring", 10, 10, countdown, false) };
        Blue.GetComponent<Caiguda>().Cd = Deth;
        Red.GetComponent<Caiguda>().Cd = Deth;

        Mods = Obj("ModManager").AddComponent<ModManager>();
        Mods.audS = Mods.gameObject.AddComponent<AudioSource>();
        Mods.p1 = Blue;
        Mods.p2 = Red;
        Mods.lemonPrefab = lemon;
        Mods.ballPrefab = ball;
        Mods.pauseScreen = Obj("PauseScreen");
        Mods.pauseScreen.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        Deth.ModM = Mods;
        Deth.icon = Obj("ModIcon", active: false);
        Mods.text = Obj("ModText");
        Mods.text.transform.localScale = new Vector3(0, 0, 1);
        Text("tee", Mods.text, "");
        Animacion animacion = Mods.text.AddComponent<Animacion>();
        // The cast holds because every GameObject is created with a RectTransform as its
        // transform.
        animacion.IcS = (RectTransform)Deth.icon.transform;
        animacion.Icon = Deth.icon.AddComponent<SpriteRenderer>();
        string[] modifiers = { "SlipperyGround", "MindControl", "Dizzy", "Lagged", "Shout", "Lemons", "Spin", "ClickToWin", "Football" };
        animacion.sprites = modifiers.Select(m => new Sprite { name = m }).ToArray();

        Deth.deathScreen = Obj("DeathScreen", active: false);
        DeathScreen death = Deth.deathScreen.AddComponent<DeathScreen>();
        death.Cd = Deth;
        death.winner = Text("Winner", Deth.deathScreen, "");
        death.loser = Text("Loser", Deth.deathScreen, "");
        death.loserTxt = Text("LoserText", Deth.deathScreen, "");
        death.loser_Motivation = new[] { "Next time, hold on tighter.", "The ice was not on your side.", "Lemons happen." };
    }

    static GameObject Player(string name, float x, KeyCode up, KeyCode down, KeyCode left, KeyCode right)
    {
        GameObject player = Obj(name, x: x);
        // With drag 1 at time scale 1, a body with no force on it keeps 1/1.02 of its velocity
        // each 0.02 s frame.
        player.AddComponent<Rigidbody2D>().drag = 1;
        player.AddComponent<CircleCollider2D>();
        CharacterMovement mv = player.AddComponent<CharacterMovement>();
        mv.movForce = 15;
        mv.bounceBase = 18;
        (mv.up, mv.down, mv.left, mv.right) = (up, down, left, right);
        Caiguda fall = player.AddComponent<Caiguda>();
        fall.papa = player;
        fall.n = name == "Blue" ? 0 : 1;
        return player;
    }

    static GameObject Map(string name, float w, float h, GameObject countdown, bool floats)
    {
        GameObject map = Obj(name, active: false);
        BoxCollider2D ground = map.AddComponent<BoxCollider2D>();
        ground.size = new Vector2(w, h);
        ground.isTrigger = true;
        MapCode code = map.AddComponent<MapCode>();
        // Spawn points sit a quarter of the width either side of the centre at y 0: for Ice (16
        // wide) at -4 and 4, for Ring (10 wide) at -2.5 and 2.5.
        code.SwPB = Obj("SpawnBlue", map, -w / 4).transform;
        code.SwPR = Obj("SpawnRed", map, w / 4).transform;
        code.Blue = Blue;
        code.Red = Red;
        code.CE = countdown;
        // Walls are 1 thick and sit just outside the ground. The right one, centred at w/2 + 0.5,
        // spans w/2 to w/2 + 1 (8 to 9 for Ice), and each wall is 2 longer than its side so the
        // corners meet.
        Wall(map, w / 2 + 0.5f, 0, 1, h + 2);
        Wall(map, -w / 2 - 0.5f, 0, 1, h + 2);
        Wall(map, 0, h / 2 + 0.5f, w + 2, 1);
        Wall(map, 0, -h / 2 - 0.5f, w + 2, 1);
        if (floats)
        {
            // Floats sit one unit inside the top and bottom edges, at y 3 and -3 for Pool's height
            // of 8, as circles of radius 0.5 with no body.
            Obj("Float", map, 0, h / 2 - 1).AddComponent<CircleCollider2D>().gameObject.AddComponent<flotadorBounce>();
            Obj("Float", map, 0, 1 - h / 2).AddComponent<CircleCollider2D>().gameObject.AddComponent<flotadorBounce>();
        }
        return map;
    }

    static void Wall(GameObject map, float x, float y, float w, float h)
    {
        BoxCollider2D wall = Obj("Wall", map, x, y).AddComponent<BoxCollider2D>();
        wall.gameObject.tag = "bouncewall";
        wall.size = new Vector2(w, h);
        wall.isTrigger = true;
    }
}
