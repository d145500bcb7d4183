using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays the host's part that Unity plays. It builds each scene in code (scenes are not
/// written), presses the buttons that the user types, steps frames of 0.02 s and prints what the scene
/// shows.
/// </summary>
public static class Program {
    const float Frame = 0.02f;

    static readonly string[] Level = {
        "############",
        "#P...#.....#",
        "#....D..#..#",
        "#.S..#..#M.#",
        "#....#.....#",
        "#P...#.....#",
        "#....#.....#",
        "############"
    };

    static readonly string[] Instructions = {
        "Find the switch in the dark and open the door. The monster hunts the closest player.",
        "Type one word per player on each line, one letter per button:",
        "w a s d face up, left, down, right; m move; e interact; p ping; t throw a ping."
    };

    static readonly Dictionary<char, string> Buttons = new Dictionary<char, string> {
        { 'w', "up" }, { 'a', "left" }, { 's', "down" }, { 'd', "right" },
        { 'm', "move" }, { 'e', "interact" }, { 'p', "ping360" }, { 't', "throw ping" }
    };

    static void Main() {
        Engine.scenes[0] = BuildTitle;
        Engine.scenes[1] = () => BuildLevel(Level);
        Engine.Load(0);
        Run(10.1f);
        TitleMenu title = Object.FindObjectOfType<TitleMenu>();
        foreach (Text t in title.instructions.GetComponentsInChildren<Text>()) {
            Console.WriteLine(t.text);
        }
        Console.WriteLine(title.pressAnyKey.text);
        if (Console.ReadLine() == null) return;
        Engine.PressKey();
        Run(2 * Frame);
        Print();

        HUD hud = Object.FindObjectOfType<HUD>();
        string line;
        while (hud.message.text == "" && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            for (int n = 0; n < words.Length; n++) {
                foreach (char key in words[n]) {
                    if (Buttons.ContainsKey(key)) Rewired.ReInput.players.GetPlayer(n).Press(Buttons[key]);
                    Engine.Step(Frame);
                }
            }
            Run(1);
            Print();
        }
    }

    static void Run(float seconds) {
        for (float t = 0; t < seconds; t += Frame) {
            Engine.Step(Frame);
        }
    }

    public static void BuildTitle() {
        new GameObject("Main Camera").AddComponent<Camera>();
        GameObject title = new GameObject("title");
        title.SetActive(false);
        TitleMenu menu = title.AddComponent<TitleMenu>();
        menu.instructions = new GameObject("instructions").AddComponent<Image>();
        foreach (string s in Instructions) {
            GameObject text = new GameObject("instruction");
            text.transform.parent = menu.instructions.transform;
            text.AddComponent<Text>().text = s;
        }
        menu.pressAnyKey = new GameObject("press any key").AddComponent<Text>();
        menu.pressAnyKey.text = "Press any key (Enter) to start.";
        menu.sonarLoooooop = new AudioClip { name = "sonar loop" };
        title.SetActive(true);
    }

    /// <summary>
    /// '#' a wall, '.' floor, 'S' a switch for every 'D' door (closed), 'P' a player, 'M' a monster.
    /// Tiles and the monster start dark.
    /// </summary>
    public static void BuildLevel(string[] map) {
        new GameObject("Main Camera").AddComponent<Camera>();
        GameObject mapObject = new GameObject("grid map");
        mapObject.SetActive(false);
        GridMap gridMap = mapObject.AddComponent<GridMap>();
        gridMap.width = map[0].Length;
        gridMap.height = map.Length;
        mapObject.SetActive(true);
        GameObject turns = new GameObject("turn manager");
        turns.AddComponent<TurnManager>().uiCountdown = turns.AddComponent<Text>();
        GameObject hud = new GameObject("HUD");
        hud.AddComponent<HUD>().message = hud.AddComponent<Text>();

        GameObject ping = Engine.Prefab("ping");
        ping.tag = "Ping";
        ping.AddComponent<SpriteRenderer>();
        ping.AddComponent<Collider2D>().radius = 0.6f;
        GameObject burst = Engine.Prefab("ping burst");
        burst.AddComponent<SpriteRenderer>();
        GameObject thrown = Engine.Prefab("thrown ping");
        thrown.tag = "Ping";
        thrown.AddComponent<SpriteRenderer>();
        thrown.AddComponent<Collider2D>().radius = 0.1f;
        PingThrown pingThrown = thrown.AddComponent<PingThrown>();
        pingThrown.speed = 3;
        pingThrown.ping = burst;
        pingThrown.pingHitSFX = new AudioClip { name = "ping hit" };

        List<Door> doors = new List<Door>();
        int players = 0;
        for (int y = 0; y < map.Length; y++) {
            for (int x = 0; x < map[y].Length; x++) {
                char c = map[y][x];
                if (c == '.') continue;
                GameObject thing = new GameObject(c.ToString());
                thing.transform.position = new Vector2(x * 0.32f, -y * 0.32f);
                SpriteRenderer sprite = thing.AddComponent<SpriteRenderer>();
                if (c != 'P') sprite.color = Color.black;
                if (c == 'P' || c == 'M') {
                    thing.AddComponent<Animator>();
                    thing.AddComponent<Collider2D>().radius = 0.1f;
                    thing.AddComponent<YSortDynamic>();
                } else {
                    thing.AddComponent<YSort>();
                }

                if (c == '#') {
                    thing.AddComponent<Wall>();
                } else if (c == 'D') {
                    Door door = thing.AddComponent<Door>();
                    door.open_sprite = new Sprite();
                    door.closed_sprite = new Sprite();
                    doors.Add(door);
                } else if (c == 'S') {
                    Switch s = thing.AddComponent<Switch>();
                    s.on_sprite = new Sprite();
                    s.off_sprite = new Sprite();
                    s.switchSFX = new AudioClip { name = "switch" };
                    s.doors = doors;
                } else if (c == 'M') {
                    thing.AddComponent<Hunter>();
                } else if (c == 'P') {
                    thing.tag = "Player";
                    Player player = thing.AddComponent<Player>();
                    player.playerNumber = players++;
                    player.arrow_sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
                    player.invalidMove = new AudioClip { name = "invalid move" };
                    player.pingRadialSFX = new AudioClip { name = "radial ping" };
                    player.pingThrowSFX = new AudioClip { name = "throw ping" };
                    player.ping = ping;
                    player.pingThrown = pingThrown;
                    GameObject arrow = new GameObject("move arrow");
                    arrow.transform.parent = thing.transform;
                    arrow.AddComponent<SpriteRenderer>();
                }
            }
        }
    }

    /// <summary>
    /// Lit tiles by their kind, players by number, the monster while it is lit; dark is blank.
    /// </summary>
    static void Print() {
        GridMap gridMap = Object.FindObjectOfType<GridMap>();
        char[,] board = new char[gridMap.width, gridMap.height];
        foreach (GridTile tile in gridMap.tiles) {
            if (tile == null || tile.GetComponent<SpriteRenderer>().color.r == 0) continue;
            int[] grid = gridMap.PositionToGrid(tile.transform.position);
            board[grid[0], grid[1]] = tile is Wall ? '#' : tile is Switch ? 'S' : tile.IsObstacle() ? 'D' : '/';
        }
        foreach (Monster m in TurnManager.singleton.monsters) {
            int[] grid = gridMap.PositionToGrid(m.transform.position);
            if (m.GetComponent<SpriteRenderer>().color.r > 0) board[grid[0], grid[1]] = 'M';
        }
        foreach (Player p in TurnManager.singleton.players) {
            if (p.gameObject.activeSelf) board[p.x, p.y] = (char)('0' + p.playerNumber);
        }
        for (int y = 0; y < gridMap.height; y++) {
            string row = "";
            for (int x = 0; x < gridMap.width; x++) {
                row += board[x, y] == 0 ? ' ' : board[x, y];
            }
            Console.WriteLine(row);
        }
        Console.WriteLine("turn ends in " + TurnManager.singleton.uiCountdown.text);
        Console.WriteLine(Object.FindObjectOfType<HUD>().message.text);
    }
}
