using System.Linq;
using UnityEngine;

/// <summary>Plays the example's scene as a player would: commands, taps and frames.</summary>
static class Play
{
    static Play()
    {
        GameScene.Register();
    }

    /// <summary>
    /// A new game at that level with nothing else saved, that many of each bought item, and eagles
    /// from round eagleRound.
    /// </summary>
    public static void Open(int seed, int level = 1, int gold = 0, int eagleRound = 5, int items = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level", level);
        GameData.Level = 1;
        GameData.gold = gold;
        GameData.ClipCount = items;
        GameData.FastCount = items;
        GameData.LightningCount = items;
        GameData.IsUseCZ = 0;
        GameData.IsUseClip = 0;
        GameData.round = eagleRound;
        UnityEngine.Random.InitState(seed);
        Application.LoadLevel("Game");
        Run(0.04f);
    }

    public static void Run(float seconds)
    {
        for (int i = (int)System.Math.Round(seconds / 0.02f); i > 0; i--)
        {
            Engine.Frame(0.02f);
        }
    }

    /// <summary>A command of the start, such as "tap 7 8" or "stone", then 2 s of frames.</summary>
    public static void Do(string command)
    {
        Xunit.Assert.True(Program.Do(command.Split(' ')), command);
        Run(2);
    }

    public static T[] All<T>() where T : BaseObject
    {
        return Object.FindObjectsOfType<T>().Where(p => !(p is Circle)).ToArray();
    }

    public static T At<T>(int x, int y) where T : BaseObject
    {
        return All<T>().FirstOrDefault(p => p.GetX() == x && p.GetY() == y);
    }

    public static string Cell(BaseObject p)
    {
        return p.GetX() + "," + p.GetY();
    }

    public static Chicken Hen => All<Chicken>().Single();

    /// <summary>Sets a piece down on another cell, with the cell codes that Game keeps.</summary>
    public static void Put(BaseObject piece, int x, int y, int code)
    {
        GameScene.Tile(piece.GetX(), piece.GetY()).GetComponent<Circle>().SetCount(0);
        piece.SetXY(x, y);
        GameScene.Tile(x, y).GetComponent<Circle>().SetCount(code);
    }

    public static int Code(int x, int y)
    {
        return GameScene.Tile(x, y).GetComponent<Circle>().GetCount();
    }

    /// <summary>Moves the hen to her first empty neighbour.</summary>
    public static void Step()
    {
        Vector2 cell = Hen.GetPoints(Hen.GetX(), Hen.GetY()).Cast<Vector2>().First(v => Code((int)v.x, (int)v.y) == 0);
        Do("tap " + cell.x + " " + cell.y);
    }
}
