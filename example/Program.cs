/*
 * Runs the scene from typed commands: each accepted line is applied to the current Game or
 * GameScreen, followed by 2 s of frames and a printout, while an unknown line reprints the command
 * list.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the "Game" scene from typed commands, one a line; after each, 2 s of frames and the screen.
/// The optional first argument is a seed for the random numbers.
/// </summary>
public static class Program
{
    const string Commands = "commands: tap X Y | stone | clear | trap | fast | lightning | buy fast|trap|lightning | continue | next | close | restart | music off|on | quit";

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // The same seed replays the same random choices.
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        GameScene.Register();
        Application.LoadLevel("Game");
        // The first frames run every Start before the first board is printed.
        Run();
        Console.WriteLine(Commands);
        string line;
        // Stops at end of input or at "quit".
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // An empty line splits to no words and matches nothing, so it reprints the list.
            if (Do(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Run();
            }
            else
            {
                Console.WriteLine(Commands);
            }
        }
    }

    static void Run()
    {
        // 100 frames of 0.02 s make 2 s, longer than the 0.01 s gold Invoke and the 0.2 s moves.
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame(0.02f);
        }
        Console.Write(GameScene.Print());
    }

    /// <summary>Does what the button or tap of that command does; false when there is no such command.</summary>
    public static bool Do(string[] words)
    {
        string command = string.Join(" ", words);
        // Read on each call, because a restart replaces these objects.
        Game game = GameScene.Game;
        GameScreen screen = GameScene.Screen;
        switch (command)
        {
            // The highlight is flipped before Game opens the mode, as the button would do.
            case "stone": screen.Hinder(); game.AddHinder(); return true;
            case "clear": screen.ClearHinder(); game.ClearHinder(); return true;
            case "trap": screen.Clip(); game.AddClip(); return true;
            case "fast": screen.OverFast(); game.ClickFast(); return true;
            case "lightning": game.HitEagle(); return true;
            case "buy fast": game.OverAddFast(); return true;
            case "buy trap": game.OverAddClip(); return true;
            case "buy lightning": game.OverAddLightning(); return true;
            case "continue": screen.HidePause(); return true;
            case "next": game.ShowGameWinScreen(); return true;
            case "close": screen.m_BuyScreen.SetActive(false); return true;
            case "restart": Application.LoadLevel("Game"); return true;
            case "music off": GameScene.Music.StopSound(); return true;
            case "music on": GameScene.Music.PlaySound(); return true;
        }
        // Both coordinates must be from 0 to 8, as in "tap 3 5".
        if (words.Length == 3 && words[0] == "tap" && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y) && x >= 0 && y >= 0 && x < 9 && y < 9)
        {
            // Only the next frame sees this press, and Run supplies those frames.
            Input.Click(GameScene.TilePoint(x, y));
            return true;
        }
        return false;
    }
}
