using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scene and TurnManager.singleton are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene the way the start program does, presses buttons and steps frames.
/// </summary>
public class GameTests {
    const float Frame = 0.02f;
    readonly StringWriter log = new StringWriter();

    public GameTests() {
        System.Console.SetOut(log);
    }

    static void Run(float seconds) {
        for (int i = 0; i < Mathf.RoundToInt(seconds / Frame); i++) {
            Engine.Step(Frame);
        }
    }

    static void Level(params string[] map) {
        Engine.Clear();
        Program.BuildLevel(map);
        Engine.Step(Frame);
    }

    static void Press(int player, params string[] actions) {
        foreach (string action in actions) {
            Rewired.ReInput.players.GetPlayer(player).Press(action);
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// Player 0 chooses, and the next frame ends the turn if everyone is ready.
    /// </summary>
    static void Turn(params string[] actions) {
        Press(0, actions);
        Engine.Step(Frame);
    }

    static Player PlayerNumber(int n) => TurnManager.singleton.players[n];
    static GridMap Map => Object.FindObjectOfType<GridMap>();
    static GridTile Tile(int x, int y) => Map.tiles[x, y];
    static bool Lit(int x, int y) => Tile(x, y).GetComponent<SpriteRenderer>().color.r == 1;
    static Monster TheMonster => TurnManager.singleton.monsters[0];

    static void AssertAt(int x, int y, Player p) {
        Assert.Equal((x, y), (p.x, p.y));
        Assert.Equal((x * 0.32f, -y * 0.32f), (p.transform.position.x, p.transform.position.y));
    }

    [Fact]
    public void TitleFadesInThenAKeyLoadsTheNextScene() {
        Engine.scenes[0] = Program.BuildTitle;
        Engine.scenes[1] = () => { };
        Engine.Load(0);
        TitleMenu title = Object.FindObjectOfType<TitleMenu>();
        Text line = title.instructions.GetComponentsInChildren<Text>()[0];

        Engine.PressKey();
        Run(4.9f);
        Assert.Equal(0, title.instructions.color.a);
        Assert.Equal(0, line.color.a);
        Run(1.6f);
        Assert.Equal(0.5f, line.color.a, 0.02f);
        Run(2f);
        Assert.Equal(1, title.instructions.color.a, 0.01f);
        Assert.Equal(0.5f, title.pressAnyKey.color.a, 0.05f);
        Run(0.6f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Engine.PressKey();
        Engine.Step(Frame);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Object.FindObjectOfType<TitleMenu>());
    }

    [Fact]
    public void InvalidActionsAreRefusedAndTurningClearsTheChosenOne() {
        Level("P#",
              "..",
              "P.");
        Press(0, "move");
        Press(0, "right", "move");
        Press(0, "interact");
        Assert.False(PlayerNumber(0).readyForTurnEnd);
        Assert.Equal(3, log.ToString().Split("sound: invalid move").Length - 1);

        Press(0, "down", "move");
        Assert.True(PlayerNumber(0).readyForTurnEnd);
        Press(0, "right");
        Press(1, "move");
        Run(10);
        AssertAt(0, 0, PlayerNumber(0));
        AssertAt(0, 1, PlayerNumber(1));
    }

    [Fact]
    public void TurnEndsWhenAllAreReadyOrTheCountdownRunsOut() {
        Level("P..",
              "...",
              "P..");
        Press(0, "right", "move");
        Run(9.8f);
        AssertAt(0, 0, PlayerNumber(0));
        Run(0.3f);
        AssertAt(1, 0, PlayerNumber(0));

        Press(0, "down", "move");
        Press(1, "move");
        Engine.Step(Frame);
        AssertAt(1, 1, PlayerNumber(0));
        AssertAt(0, 1, PlayerNumber(1));
    }

    [Fact]
    public void SwitchOpensAndClosesItsDoors() {
        Level("PSD.");
        Switch lever = (Switch)Tile(1, 0);
        Door door = (Door)Tile(2, 0);
        Turn("right", "move");
        Press(0, "move");
        Assert.False(PlayerNumber(0).readyForTurnEnd);

        Turn("interact");
        Assert.Same(lever.on_sprite, lever.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(door.open_sprite, door.GetComponent<SpriteRenderer>().sprite);
        Assert.False(door.IsObstacle());
        Turn("interact");
        Assert.Same(lever.off_sprite, lever.GetComponent<SpriteRenderer>().sprite);
        Assert.True(door.IsObstacle());

        Turn("interact");
        Turn("move");
        AssertAt(2, 0, PlayerNumber(0));
    }

    [Fact]
    public void RadialPingLightsTwoStepsAndTheMonsterFades() {
        Level("P.#",
              "#..",
              "M#.");
        Turn("ping360");
        Assert.True(Lit(2, 0));
        Assert.True(Lit(0, 1));
        Assert.False(Lit(1, 2));
        Assert.Equal(1, TheMonster.GetComponent<SpriteRenderer>().color.r);

        List<float> fade = new List<float>();
        for (int turn = 0; turn < 5; turn++) {
            Run(3.1f);
            fade.Add(TheMonster.GetComponent<SpriteRenderer>().color.r);
        }
        Assert.Equal(new[] { 1, 0.75f, 0.5f, 0.25f, 0 }, fade);
    }

    [Fact]
    public void ThrownPingBurstsOnTheTileBeforeAWall() {
        Level("P...#",
              "...##");
        Turn("right", "throw ping");
        Run(1);
        Assert.Null(Object.FindObjectOfType<PingThrown>());
        Assert.True(Lit(4, 0));
        Assert.True(Lit(3, 1));
        Assert.False(Lit(4, 1));
    }

    [Fact]
    public void ThrownPingBurstsOnAMonsterInItsWay() {
        Level("P..M..#");
        Turn("right", "throw ping");
        Run(0.3f);
        Assert.Null(Object.FindObjectOfType<PingThrown>());
        Assert.Contains("sound: ping hit", log.ToString());
        Assert.Equal(1, TheMonster.GetComponent<SpriteRenderer>().color.r);
        Assert.False(Lit(6, 0));
    }

    [Fact]
    public void MonsterHuntsTheCloserPlayerAroundAWallAndEatsIt() {
        Level("P#M...",
              ".#....",
              "......",
              "......",
              ".....P");
        List<(int, int)> steps = new List<(int, int)>();
        Run(10.1f);
        for (int turn = 0; turn < 5; turn++) {
            int[] cell = Map.PositionToGrid(TheMonster.transform.position);
            steps.Add((cell[0], cell[1]));
            Run(3.1f);
        }
        Assert.Equal(new[] { (2, 1), (2, 2), (1, 2), (0, 2), (0, 1) }, steps);
        Assert.NotEqual("", Object.FindObjectOfType<HUD>().message.text);
        Assert.False(PlayerNumber(0).gameObject.activeSelf);
        Assert.True(PlayerNumber(1).gameObject.activeSelf);
    }

    [Fact]
    public void PathRunsFromStartToGoalAndIsNullWhenWalledOff() {
        Level("..#",
              ".#.",
              "..#");
        Assert.Equal(new[] { new Point(1, 2), new Point(0, 2), new Point(0, 1), new Point(0, 0) },
            Pathing.AStarPath(new Point(1, 2), new Point(0, 0), Map));
        Assert.Equal(new[] { new Point(1, 2) }, Pathing.AStarPath(new Point(1, 2), new Point(1, 2), Map));
        Assert.Null(Pathing.AStarPath(new Point(1, 2), new Point(2, 1), Map));

        new GameObject("pathing").AddComponent<Pathing>();
        Assert.Equal(8, log.ToString().Split("\n   ").Length - 1);
    }

    [Fact]
    public void YSortOrdersOnceAndYSortDynamicFollows() {
        Engine.Clear();
        GameObject still = new GameObject("still");
        still.transform.position = new Vector2(0, -0.64f);
        SpriteRenderer stillSprite = still.AddComponent<SpriteRenderer>();
        stillSprite.sortingOrder = 5;
        still.AddComponent<YSort>();
        GameObject moving = new GameObject("moving");
        SpriteRenderer movingSprite = moving.AddComponent<SpriteRenderer>();
        movingSprite.sortingOrder = 5;
        moving.AddComponent<YSortDynamic>();
        Engine.Step(Frame);
        Assert.Equal(69, stillSprite.sortingOrder);
        Assert.Equal(5, movingSprite.sortingOrder);

        still.transform.position = moving.transform.position = new Vector2(0, -0.32f);
        Engine.Step(Frame);
        Assert.Equal(69, stillSprite.sortingOrder);
        Assert.Equal(37, movingSprite.sortingOrder);
    }
}
