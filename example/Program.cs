// The start: does Unity's part. Registers and loads the scenes, then plays them from commands read
// one a line from standard input (key K, click NAME, frames N, gizmos), printing a status line after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads commands until standard input ends. An accepted command runs its frames and then
    /// prints Status; a failed one prints a message and skips both.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // A seed in the first argument makes the Random sequence, and with it the dice rolls,
            // repeat from run to run. A non-number there throws before any scene loads.
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scenes.Register();
        Engine.Load("Menu");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits at the first space only, so everything after the command word stays one
            // argument.
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            // One frame is the default for key and click; the frames branch overwrites it through
            // TryParse.
            int frames = 1;
            if (words.Length == 0)
            {
                continue;
            }
            else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
            {
                Engine.Press(key);
            }
            else if (words[0] == "click" && !Engine.Click(argument))
            {
                Console.WriteLine("no button named '" + argument + "'");
                continue;
            }
            else if (words[0] == "frames" && !int.TryParse(argument, out frames))
            {
                Console.WriteLine("frames takes a number");
                continue;
            }
            else if (words[0] == "gizmos")
            {
                // With zero frames, drawing gizmos does not advance the game.
                frames = 0;
                Engine.DrawGizmos().ForEach(l => Console.WriteLine($"gizmo {l.color} {l.from} -> {l.to}"));
            }
            else if (words[0] != "click" && words[0] != "frames")
            {
                Console.WriteLine("unknown command: " + line.Trim());
                continue;
            }
            // Keys pressed above are seen by the scripts during the first of these frames.
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// In the menu, lists each pulsing title's alpha; in Main, dumps the board on one line; in any
    /// other scene, gives only the scene's name.
    /// </summary>
    static string Status()
    {
        if (Engine.SceneName == "Menu")
        {
            // The implicit bool on Object keeps only the objects that have a MenuPulse.
            IEnumerable<Renderer> titles = Engine.Objects.Where(g => g.GetComponent<MenuPulse>()).Select(g => g.GetComponent<Renderer>());
            return "Menu alpha=" + string.Join(" ", titles.Select(r => r.material.color.a.ToString("0.00")));
        }
        if (Engine.SceneName != "Main")
        {
            return Engine.SceneName;
        }
        BoardManager board = GameObject.Find("Board").GetComponent<BoardManager>();
        Player player = board.PlayerTolken.GetComponent<Player>();
        GameObject boss = board.currentBoss;
        // The red list holds the spaces whose material colour equals pure red exactly.
        return $"Main state={board.gameState} life={player.life} space={player.currentBoardLocation.gameObject.name}"
            + $" walking={player.GetComponentInChildren<Animator>().GetBool("Walking")}"
            + $" roll={Clickable(board.rollButton)} dice=[{DiceButton(board.diceOneButton)} {DiceButton(board.diceTwoButton)}]"
            + $" enemies={Names(board.enemyList.Select(e => e.GetComponent<Enemy>().currentBoardLocation))}"
            + $" orbs={Names(board.boardSpaces.Where(s => s.orb))}"
            + $" boss={(boss ? boss.name + "@" + boss.GetComponent<Enemy>().currentBoardLocation.gameObject.name : "none")}"
            + $" red={Names(board.boardSpaces.Where(s => s.GetComponent<Renderer>().material.color.Equals(Color.red)))}"
            + $" cam={GameObject.Find("Main Camera").transform.position}";
    }

    static string Clickable(Button button) => button.interactable ? "on" : "off";
    static string DiceButton(Button button) => $"'{button.GetComponentInChildren<Text>().text}' {Clickable(button)}";
    static string Names(IEnumerable<BoardLocation> spaces) => "[" + string.Join(" ", spaces.Select(s => s.gameObject.name)) + "]";
}
