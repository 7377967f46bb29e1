// The three scenes, built in code as their scene files would be in the Unity editor.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Must run before Engine.Load. Registering a name again replaces its earlier builder, so a
    /// second call changes nothing.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Main", BuildMain);
        Engine.AddScene("Death", BuildDeath);
    }

    static void BuildMenu()
    {
        // The MainMenu is made before its button, so that StartGame can be bound to this instance.
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        MakeButton("Start", menu.StartGame);
        // Each title carries both a Renderer and a MenuPulse; Program's Status reads the
        // Renderer's alpha on every object with a MenuPulse.
        foreach (string title in new[] { "Title", "Subtitle", "PressSpace" })
        {
            GameObject item = new GameObject(title);
            item.AddComponent<Renderer>();
            item.AddComponent<MenuPulse>();
        }
    }

    // A loop of twelve spaces two units apart, clockwise from Space0, and Space12 beside it:
    // the board forks at Space3 into Space4 or Space12, and both lead on to Space5.
    static void BuildMain()
    {
        BoardManager board = new GameObject("Board").AddComponent<BoardManager>();
        // Space i stands at (xs[i], 0, zs[i]), so the two arrays must stay the same length. For
        // example, Space4 at (6,0,2) and Space12 at (8,0,2) both lie between Space3 at (6,0,0) and
        // Space5 at (6,0,4).
        int[] xs = { 0, 2, 4, 6, 6, 6, 6, 4, 2, 0, 0, 0, 8 };
        int[] zs = { 0, 0, 0, 0, 2, 4, 6, 6, 6, 6, 4, 2, 2 };
        for (int i = 0; i < xs.Length; i++)
        {
            BoardLocation space = Make("Space" + i, new Vector3(xs[i], 0, zs[i])).AddComponent<BoardLocation>();
            // Every space starts in this exact colour, which the tests use as the sign that a
            // highlight has been cleared.
            space.gameObject.AddComponent<Renderer>().material.color = new Color(0.5f, 0.6f, 0.95f);
            board.boardSpaces.Add(space);
        }
        // The modulo closes the loop, so Space11 links on to Space0; Space12 stays out of the
        // loop.
        for (int i = 0; i < 12; i++)
        {
            Link(board.boardSpaces[i], board.boardSpaces[(i + 1) % 12]);
        }
        // After these two links, Space3 has two neighbours (Space4 and Space12), and Space5 has
        // two previous spaces.
        Link(board.boardSpaces[3], board.boardSpaces[12]);
        Link(board.boardSpaces[12], board.boardSpaces[5]);

        GameObject mainCamera = Make("Main Camera", new Vector3(3, 12, -6));
        mainCamera.AddComponent<CameraShake>();
        // The token stands one unit above Space0; the tests expect the same offset above a space
        // when a walk ends.
        Player player = Make("PlayerTolken", board.boardSpaces[0].transform.position + Vector3.up).AddComponent<Player>();
        player.currentBoardLocation = board.boardSpaces[0];
        player.mainCam = mainCamera;
        player.lifeSlider = Make("LifeSlider", new Vector3()).AddComponent<Slider>();
        player.lifeSlider.value = 1f;
        // The sprite is made a child so that GetComponentInChildren on the player finds its
        // Animator and SpriteRenderer.
        GameObject sprite = Make("PlayerSprite", new Vector3());
        sprite.transform.parent = player.transform;
        sprite.AddComponent<Animator>();
        sprite.AddComponent<SpriteRenderer>();
        board.PlayerTolken = player.gameObject;

        board.rollButton = MakeButton("Roll", board.RollDicePress);
        board.diceOneButton = MakeButton("DiceOne", () => board.SelectDiceRoll(1));
        board.diceTwoButton = MakeButton("DiceTwo", () => board.SelectDiceRoll(2));
        // Both dice buttons start off; the tests expect them to turn on only after a roll.
        board.diceOneButton.interactable = false;
        board.diceTwoButton.interactable = false;
        // Makes Dice1 and Dice2 with diceNumber 1 and 2 and one spawn point each;
        // numberOfDiceToWaitFor is set below to the same count of two.
        for (int i = 1; i <= 2; i++)
        {
            Dice dice = Make("Dice" + i, new Vector3(2 * i, 0, -3)).AddComponent<Dice>();
            dice.diceNumber = i;
            dice.boardManager = board;
            board.diceList.Add(dice.gameObject);
            board.diceSpawnList.Add(Make("DiceSpawn" + i, new Vector3(1 + i, 3, 3)));
        }
        board.numberOfDiceToWaitFor = 2;

        // Components added after Prefab returns still land on the prefab, and Instantiate later
        // copies them into each clone.
        board.orbPrefab = Prefab("Orb");
        board.orbPrefab.AddComponent<Orb>();
        // The numbers are attack strength and orbs to kill: Bunny, for example, hits for 7 and
        // takes 1 orb.
        board.smallEnemyPrefab = EnemyPrefab("Bunny", 7, 1);
        board.denialEnemyPrefab = EnemyPrefab("Denial", 10, 2);
        board.angerEnemyPrefab = EnemyPrefab("Anger", 8, 2);
        board.barganingEnemyPrefab = EnemyPrefab("Bargaining", 12, 2);
        board.depressionEnemyPrefab = EnemyPrefab("Depression", 15, 3);
        board.shatteredSphere = Prefab("ShatteredSphere");
        board.RockPile1 = Make("RockPile1", new Vector3(8, 0, 6));
        board.RockPile2 = Make("RockPile2", new Vector3(8, 0, 7));
        board.RockPile3 = Make("RockPile3", new Vector3(8, 0, 8));
        board.orbsNeededToStartBosses = 2;
    }

    static void BuildDeath()
    {
        DeathScene death = new GameObject("DeathScene").AddComponent<DeathScene>();
        // Restart is bound to the DeathScene instance created just above.
        MakeButton("Restart", death.Restart);
    }

    static GameObject Make(string name, Vector3 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        return gameObject;
    }

    // Prefabs are kept out of the scene; Instantiate puts copies of them in.
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Removing the prefab from Engine.Objects means Wake, Frame and GameObject.Find never see
        // it, while Instantiate can still copy its components.
        Engine.Objects.Remove(prefab);
        return prefab;
    }

    static GameObject EnemyPrefab(string name, float attackStrength, float orbsToKill)
    {
        GameObject prefab = Prefab(name);
        Enemy enemy = prefab.AddComponent<Enemy>();
        enemy.attackStrength = attackStrength;
        enemy.orbsToKill = orbsToKill;
        // Each enemy gets a clip and an AudioSource; the tests read the clone's isPlaying after it
        // moves.
        enemy.moveSound = new AudioClip();
        prefab.AddComponent<AudioSource>();
        return prefab;
    }

    /// <summary>
    /// The label is a child, so GetComponentInChildren&lt;Text&gt; on the button finds it. It
    /// starts out showing the button's own name.
    /// </summary>
    static Button MakeButton(string name, UnityAction onClick)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        Text label = new GameObject(name + "Text").AddComponent<Text>();
        label.transform.parent = button.transform;
        label.text = name;
        return button;
    }

    /// <summary>
    /// Links both ways, so each space knows where it leads and where it can be entered from. The
    /// gizmo pass draws both lists.
    /// </summary>
    static void Link(BoardLocation from, BoardLocation to)
    {
        from.boardLocationNeighbours.Add(to);
        to.boardLocationPrevious.Add(from);
    }
}
