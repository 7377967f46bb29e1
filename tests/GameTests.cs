// One test per job the game offers, then the rules they rest on, played through the example's
// scenes with the stand-in's frames, keys and clicks. One class: the engine is shared, so they run in turn.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Both fields are set by LoadMain and point into the freshly built scene, so every test that
    /// uses them must call LoadMain first.
    /// </summary>
    BoardManager board;
    Player player;

    static void Load(string scene, int seed = 1)
    {
        // Seeding before the scene is built makes each later Random call, such as the dice rolls,
        // repeat for a given seed.
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.Load(scene);
        // One frame sends Start to the new scene's scripts before any step of the test runs.
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    void LoadMain(int seed = 1)
    {
        Load("Main", seed);
        board = GameObject.Find("Board").GetComponent<BoardManager>();
        player = board.PlayerTolken.GetComponent<Player>();
    }

    BoardLocation Space(int index) => board.boardSpaces[index];

    // Setups the dice won't give on their own, made through the scripts' own fields and public methods.
    void Walk(int steps)
    {
        // Setting the first die's value and selecting it walks exactly steps spaces. The 600
        // frames that follow are ten seconds at 1/60 s each, long enough for the move and what
        // follows it to settle.
        board.diceOneValue = steps;
        board.SelectDiceRoll(1);
        Frames(600);
    }

    void PutOrb(BoardLocation space)
    {
        // SpawnOrb runs only when no orb exists; then the first space holding an orb hands it to
        // space. Only the spaces' orb fields change, and the orb's GameObject keeps its position.
        if (!board.boardSpaces.Any(s => s.orb))
        {
            board.SpawnOrb();
        }
        BoardLocation from = board.boardSpaces.First(s => s.orb);
        GameObject orb = from.orb;
        from.orb = null;
        space.orb = orb;
    }

    GameObject PutEnemy(BoardLocation space)
    {
        // Instantiate wakes the clone. Adding it to enemyList puts it in the list that Status and
        // the spawn test read.
        GameObject enemy = UnityEngine.Object.Instantiate(board.smallEnemyPrefab, space.transform.position + Vector3.up, Quaternion.identity);
        enemy.GetComponent<Enemy>().currentBoardLocation = space;
        board.enemyList.Add(enemy);
        return enemy;
    }

    Enemy BringBoss(KeyCode cheatKey, BoardLocation space)
    {
        // The cheat key brings the boss during the next frame. The boss is then placed by its
        // currentBoardLocation alone, and its transform stays where it spawned.
        Engine.Press(cheatKey);
        Frames(1);
        Enemy boss = board.currentBoss.GetComponent<Enemy>();
        boss.currentBoardLocation = space;
        return boss;
    }

    string BossName() => board.currentBoss ? board.currentBoss.name : "none";
    static string Text(Button button) => button.GetComponentInChildren<Text>().text;

    [Fact]
    public void SpaceOrStartLeavesTheMenuForMain()
    {
        Load("Menu");
        Assert.Equal("Menu", Engine.SceneName);
        Engine.Press(KeyCode.Space);
        Frames(1);
        Assert.Equal("Main", Engine.SceneName);

        Load("Menu");
        Assert.True(Engine.Click("Start"));
        Frames(1);
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void MenuTitlesPulseBetweenMinAndMaxBrightness()
    {
        Load("Menu");
        MenuPulse pulse = GameObject.Find("Title").GetComponent<MenuPulse>();
        // Samples 1200 frames, which is twenty seconds of frame time. Every alpha must stay within
        // the pulse's range, with a little slack for float error, rise above the first value at
        // some point and fall at some step.
        float[] alphas = Enumerable.Range(0, 1200).Select(i => { Frames(1); return pulse.GetComponent<Renderer>().material.color.a; }).ToArray();
        Assert.All(alphas, a => Assert.InRange(a, pulse.minBrightness, pulse.maxBrightness + 0.0001f));
        Assert.Contains(alphas.Skip(1), a => a > alphas[0]);
        Assert.True(alphas.Zip(alphas.Skip(1), (a, b) => b < a).Any());
    }

    [Fact]
    public void RollShowsBothDiceAndOnlyThenMakesThemClickable()
    {
        LoadMain();
        Engine.Click("DiceOne");
        Frames(1);
        // A dice click made before any roll leaves the board waiting.
        Assert.Equal(BoardManager.state.waiting, board.gameState);

        Engine.Click("Roll");
        // Right after the click, before any frame has run, all three buttons are off and both dice
        // labels are empty.
        Assert.False(board.rollButton.interactable || board.diceOneButton.interactable || board.diceTwoButton.interactable);
        Assert.Equal("", Text(board.diceOneButton) + Text(board.diceTwoButton));
        // Two frames are enough for both dice to report their values and for the dice buttons to
        // turn on.
        Frames(2);
        Assert.True(board.diceOneButton.interactable && board.diceTwoButton.interactable);
        Assert.InRange(board.diceOneValue, 1, 6);
        Assert.InRange(board.diceTwoValue, 1, 6);
        Assert.Equal(board.diceOneValue + " " + board.diceTwoValue, Text(board.diceOneButton) + " " + Text(board.diceTwoButton));

        // Clicking Roll again changes nothing: the board stays waiting for a dice selection.
        Engine.Click("Roll");
        Frames(1);
        Assert.Equal(BoardManager.state.waitingforselection, board.gameState);
    }

    [Fact]
    public void DiceClickWalksThatManySpacesShowingTheEnds()
    {
        // ends[n] holds the spaces n steps from Space0, and index 0 is unused. Four steps reach
        // either branch of the fork, so both Space4 and Space12 are ends; five and six join again
        // at Space5 and Space6.
        string[][] ends = { null, new[] { "Space1" }, new[] { "Space2" }, new[] { "Space3" }, new[] { "Space4", "Space12" }, new[] { "Space5" }, new[] { "Space6" } };
        LoadMain();
        Engine.Click("Roll");
        Frames(2);
        int rolled = board.diceOneValue;
        Engine.Click("DiceOne");
        Frames(1);
        Color[] colours = board.boardSpaces.Select(s => s.GetComponent<Renderer>().material.color).ToArray();
        // The colours were captured first, so the red ones are matched to spaces by their index in
        // the list.
        Assert.Equal(ends[rolled], board.boardSpaces.Where((s, i) => colours[i].Equals(Color.red)).Select(s => s.gameObject.name));
        Assert.True(player.GetComponentInChildren<Animator>().GetBool("Walking"));
        Assert.True(player.GetComponentInChildren<SpriteRenderer>().flipX);

        Frames(600);
        Assert.Contains(player.currentBoardLocation.gameObject.name, ends[rolled]);
        // The token finishes one unit above its end space, the offset set in Scenes, within 0.03.
        Assert.True(Vector3.Distance(player.currentBoardLocation.transform.position + Vector3.up, player.transform.position) < 0.03f);
        Assert.All(board.boardSpaces, s => Assert.Equal(new Color(0.5f, 0.6f, 0.95f), s.GetComponent<Renderer>().material.color));
        Assert.False(player.GetComponentInChildren<Animator>().GetBool("Walking"));
        Assert.Equal(BoardManager.state.waiting, board.gameState);
    }

    [Fact]
    public void EnemyStepsOntoThePlayerAndHurtsThenOneSpawnComes()
    {
        LoadMain();
        GameObject bunny = PutEnemy(Space(0));
        Walk(1);
        Assert.Equal(Space(1), bunny.GetComponent<Enemy>().currentBoardLocation);
        Assert.True(bunny.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(100 - bunny.GetComponent<Enemy>().attackStrength, player.life);
        // The sum of 2 is the placed bunny plus exactly one new spawn, whether that spawn is an
        // orb or an enemy.
        Assert.Equal(2, board.enemyList.Count + board.boardSpaces.Count(s => s.orb));
    }

    [Fact]
    public void OrbsHealRemoveABunnyAndAfterEnoughShatterTheSphereForDenial()
    {
        LoadMain();
        // Life starts at 80 so the orb's heal to 90 can be seen; a heal from full life is capped
        // at 100.
        player.life = 80;
        GameObject bunny = PutEnemy(Space(6));
        PutOrb(Space(1));
        Walk(1);
        Assert.Equal(90, player.life);
        Assert.Null(Space(1).orb);
        Assert.True(bunny == null);
        Assert.Equal(1, board.killedBunnies);

        // With orbsNeededToStartBosses at 2, this picks up orbs on Space2 and Space3, each one
        // step on from the last. No boss appears until the last of these orbs is taken.
        for (int i = 2; i <= board.orbsNeededToStartBosses + 1; i++)
        {
            Assert.Equal("none", BossName());
            PutOrb(Space(i));
            Walk(1);
        }
        Assert.Equal("Denial(Clone)", BossName());
        Assert.NotNull(GameObject.Find("ShatteredSphere(Clone)"));
        Assert.True(board.currentBoss.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void DenialWalksThreeBackAndHurtsWhenItEndsOnThePlayer()
    {
        LoadMain();
        // From Space4, three steps back go through Space3 and Space2 to Space1, where the player
        // stands after walking one step from Space0.
        Enemy denial = BringBoss(KeyCode.Q, Space(4));
        Walk(1);
        Assert.Equal(Space(1), denial.currentBoardLocation);
        Assert.Equal(100 - denial.attackStrength, player.life);
        Assert.True(denial.GetComponent<AudioSource>().isPlaying);
        Assert.True(board.rollButton.interactable);
    }

    [Fact]
    public void AngerHurtsThePlayerOnTheWayPast()
    {
        LoadMain();
        // Anger moves forward from Space11 through Space0 and Space1, where the walked player
        // stands, and ends on Space2 or Space3.
        Enemy anger = BringBoss(KeyCode.W, Space(11));
        Walk(1);
        Assert.Contains(anger.currentBoardLocation, new[] { Space(2), Space(3) });
        Assert.Equal(100 - anger.attackStrength, player.life);
    }

    [Fact]
    public void BossesComeInOrderClearingRockPilesUntilTheWin()
    {
        StringWriter output = new StringWriter();
        // Console output is captured so the win message can be found; it is restored to standard
        // output after the loop.
        Console.SetOut(output);
        LoadMain();
        // Life this high keeps the bosses' hits from sending the run to the Death scene.
        player.maxlife = player.life = 10000;
        GameObject[] rockPiles = { board.RockPile1, board.RockPile2, board.RockPile3 };
        var seen = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 12; i++)
        {
            // Each round puts the player back on Space0 with an orb on Space1, so every Walk(1)
            // collects one orb.
            player.currentBoardLocation = Space(0);
            PutOrb(Space(1));
            Walk(1);
            string now = BossName() + " " + string.Concat(rockPiles.Select(r => r.activeSelf ? "1" : "0"));
            // Only changes are recorded, so the list gives the order of bosses and rock piles
            // however many rounds each one lasts.
            if (seen.LastOrDefault() != now)
            {
                seen.Add(now);
            }
        }
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // Each boss after Denial comes with one more rock pile inactive, and after Depression no
        // boss remains.
        Assert.Equal(new[] { "none 111", "Denial(Clone) 111", "Anger(Clone) 011", "Bargaining(Clone) 001", "Depression(Clone) 000", "none 000" }, seen);
        Assert.Contains("you're Winner", output.ToString());
        Assert.Equal(BoardManager.state.waiting, board.gameState);
    }

    [Fact]
    public void SpawnsKeepToTwoOrbsAndThreeEnemiesOffThePlayer()
    {
        LoadMain();
        // SpawnOrb is called far more often than the limits allow, so the counts below test the
        // caps rather than chance.
        for (int i = 0; i < 10; i++)
        {
            board.SpawnOrb();
        }
        Assert.Equal(2, board.boardSpaces.Count(s => s.orb));
        BoardLocation[] enemySpaces = board.enemyList.Select(e => e.GetComponent<Enemy>().currentBoardLocation).ToArray();
        Assert.Equal(3, enemySpaces.Distinct().Count());
        Assert.DoesNotContain(player.currentBoardLocation, enemySpaces);
    }

    [Fact]
    public void DamageShakesTheCameraHealingIsCappedAndNoLifeMeansDeath()
    {
        LoadMain();
        Transform cam = GameObject.Find("Main Camera").transform;
        Vector3 standing = cam.position;
        // A 10-point hit from full life leaves 90 of 100, so the slider reads 0.9.
        player.GiveTakeLife(-10);
        Assert.Equal(0.9f, player.lifeSlider.value);
        Frames(1);
        Assert.NotEqual(standing, cam.position);
        // Sixty frames, one second, are enough for the shake to end and the camera to return
        // exactly to where it stood.
        Frames(60);
        Assert.Equal(standing, cam.position);

        // Healing 50 from 90 stops at 100 and causes no shake.
        player.GiveTakeLife(50);
        Frames(1);
        Assert.Equal(100, player.life);
        Assert.Equal(1f, player.lifeSlider.value);
        Assert.Equal(standing, cam.position);

        // A 100-point hit takes life to zero or below. The scene change lands at the end of the
        // next frame.
        player.GiveTakeLife(-100);
        Frames(1);
        Assert.Equal("Death", Engine.SceneName);
    }

    [Fact]
    public void RestartOrSpaceOnDeathGoesToTheMenuAndANewGameIsFresh()
    {
        Load("Death");
        Engine.Press(KeyCode.Space);
        Frames(1);
        Assert.Equal("Menu", Engine.SceneName);

        LoadMain();
        // This enemy, placed before death, must not carry over into the new game's enemyList.
        PutEnemy(Space(3));
        player.GiveTakeLife(-100);
        Frames(1);
        Assert.True(Engine.Click("Restart"));
        Frames(1);
        Assert.Equal("Menu", Engine.SceneName);
        Engine.Click("Start");
        Frames(1);
        BoardManager fresh = GameObject.Find("Board").GetComponent<BoardManager>();
        Assert.Empty(fresh.enemyList);
        Assert.Equal(100, fresh.PlayerTolken.GetComponent<Player>().life);
    }

    [Fact]
    public void CheatKeysBringEachBossAndAnOrb()
    {
        LoadMain();
        // Each key, pressed in turn, makes the named boss the current one.
        foreach ((KeyCode key, string boss) in new[] { (KeyCode.Q, "Denial"), (KeyCode.W, "Anger"), (KeyCode.E, "Bargaining"), (KeyCode.R, "Depression") })
        {
            Engine.Press(key);
            Frames(1);
            Assert.Equal(boss + "(Clone)", BossName());
        }
        Engine.Press(KeyCode.T);
        Frames(1);
        // After T, exactly one space holds an orb.
        Assert.Single(board.boardSpaces, s => s.orb);
    }

    [Fact]
    public void GizmosDrawBlueHalfWayToNextAndYellowHalfWayToPrevious()
    {
        LoadMain();
        var drawn = Engine.DrawGizmos().ToList();
        // Each link draws a line from a space to the midpoint of the link: for Space0 at (0,0,0)
        // and Space1 at (2,0,0), the blue line ends at (1,0,0). The order must match the draw
        // order, space by space, neighbours before previous spaces.
        var expected = board.boardSpaces.SelectMany(s =>
            s.boardLocationNeighbours.Select(n => (Color.blue, s.transform.position, (s.transform.position + n.transform.position) * 0.5f))
            .Concat(s.boardLocationPrevious.Select(p => (Color.yellow, s.transform.position, (s.transform.position + p.transform.position) * 0.5f))));
        Assert.Equal(expected, drawn);
    }
}
