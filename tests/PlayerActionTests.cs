/*
 * Drives the game through Play: each test opens a seeded level, gives the commands a player would,
 * and checks the pieces, cell codes, counters, panels and PlayerPrefs that follow. Each Do runs 2
 * s of frames, so moves and tweens have finished before the next assertion. Cells are written x,y,
 * with x the column and y the row of the board drawn below. The counters read through
 * GameScene.Shown use X for a held count and G for a gold price, as the purchases below show.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each thing the player can do, through the example's scene. Seed 1 opens
/// this board (H on N):
/// <code>
/// 8   c . # # . . . c HN
/// 7  c c c . . . . c *
/// 6   c . . . # . c . .
/// 5  # . # . . . # . .
/// 4   . . . . c . . . .
/// 3  . . . . . # $ . .
/// 2   # . . . . . . . .
/// 1  . . . c . . . . .
/// 0   . . . . . . . . .
/// </code></summary>
public class PlayerActionTests
{
    /// <summary>
    /// A panel counts as shown while its GameObject is active.
    /// </summary>
    static bool Up(GameObject panel) => panel.activeSelf;

    static GameScreen Screen => GameScene.Screen;

    /// <summary>
    /// Seed 1 at level 1 gives the drawn board: hen and home on 8,8, 8 stones, 10 loose chicks, one
    /// gold and only the hen's two neighbours lit. The counters read 8 stones, 1 clear, the trap,
    /// lightning and fast prices, level 1, 0 of 5 chicks home and 0 gold.
    /// </summary>
    [Fact]
    public void ALevelOpensWithItsBoardCountersAndTheSavedLevel()
    {
        Open(1);
        Run(1);
        Assert.Equal("8,8", Cell(Hen));
        // The exact type check leaves out subclasses of IdleObject, which would otherwise match
        // too.
        Assert.Equal("8,8", Cell(All<IdleObject>().Single(p => p.GetType() == typeof(IdleObject))));
        Assert.Equal(8, All<Hinder>().Length);
        Assert.Equal(10, All<SmallChicken>().Count(c => !c.IsFollow));
        Assert.Single(All<Gold>());
        // Index i runs over the board row by row, with x = i % 9 and y = i / 9, so 8,7 (i = 71)
        // comes before 7,8 (i = 79).
        var lit = Enumerable.Range(0, 81).Where(i => GameScene.Lit(i % 9, i / 9)).Select(i => i % 9 + "," + i / 9);
        Assert.Equal(new[] { "8,7", "7,8" }, lit);
        Assert.Equal("X8 X1 G2 G3 G2 1 0/5 0", string.Join(" ", new[] { "stone", "clear", "trap", "lightning", "fast", "level", "chicks", "gold" }.Select(GameScene.Shown)));

        // Level 11 raises the goal to 6 chicks and puts 11 chicks on the board.
        Open(1, 11);
        Run(1);
        Assert.Equal("11", GameScene.Shown("level"));
        Assert.Equal("0/6", GameScene.Shown("chicks"));
        Assert.Equal(11, All<SmallChicken>().Length);
    }

    /// <summary>
    /// A tap on 0,0, which is not lit, leaves the hen where she is. After she moves to 8,7, her
    /// neighbours 8,6 and 7,6 are lit and her own cell is not.
    /// </summary>
    [Fact]
    public void TheHenMovesToALitNeighbourOnly()
    {
        Open(1);
        Do("tap 0 0");
        Assert.Equal("8,8", Cell(Hen));
        Do("tap 8 7");
        Assert.Equal("8,7", Cell(Hen));
        Assert.True(GameScene.Lit(8, 6) && GameScene.Lit(7, 6) && !GameScene.Lit(8, 7));
        // The first tap on 8,6 places the stone picked by the stone command, and the second tries
        // to move the hen onto it.
        Do("stone");
        Do("tap 8 6");
        Do("tap 8 6");
        Assert.Equal("8,7", Cell(Hen));
    }

    [Fact]
    public void APickedUpChickFollowsAndTheLineTrailsTheHen()
    {
        Open(1);
        SmallChicken first = At<SmallChicken>(7, 8), second = At<SmallChicken>(7, 7);
        // Stepping onto a chick's cell picks the chick up, and the chick takes the cell the hen
        // left.
        Do("tap 7 8");
        Assert.Equal("7,8", Cell(Hen));
        Assert.True(first.IsFollow);
        Assert.Equal("8,8", Cell(first));
        Do("tap 7 7");
        // The newest chick comes first in the hen's list.
        Assert.Equal(new[] { second, first }, Hen.SmallChickenList.Cast<SmallChicken>());
        Vector3 henWas = Hen.transform.position;
        // Each follower moves into the cell of the one ahead: second takes the hen's old 7,7 and
        // first takes second's old 7,8. The transform check shows the tween ended on the hen's
        // former world position.
        Do("tap 8 7");
        Assert.Equal("8,7 7,7 7,8", string.Join(" ", new BaseObject[] { Hen, second, first }.Select(Cell)));
        Assert.Equal((henWas.x, henWas.y), (second.transform.position.x, second.transform.position.y));
    }

    [Fact]
    public void ChicksBroughtHomeCountThenTheWinAdvancesTheLevelAndPaysOut()
    {
        Open(1);
        // Four chicks are moved beside the route with cell code -1, so the six taps collect them
        // plus the two at 7,7 and 7,8. Each tapped cell neighbours the one before; for example 7,7
        // is on an odd row, so its up-left neighbour is 6,8.
        Put(At<SmallChicken>(0, 8), 8, 7, -1);
        Put(At<SmallChicken>(0, 7), 8, 6, -1);
        Put(At<SmallChicken>(1, 7), 7, 6, -1);
        Put(At<SmallChicken>(2, 7), 6, 8, -1);
        foreach (string cell in new[] { "8 7", "8 6", "7 6", "7 7", "6 8", "7 8" })
        {
            Do("tap " + cell);
        }
        Assert.Equal(6, Hen.SmallChickenList.Count);
        // Entering home at 8,8 delivers all six, so the counter reads 6/5 and 10 - 6 = 4 loose
        // chicks remain.
        Do("tap 8 8");
        Assert.Equal("6/5", GameScene.Shown("chicks"));
        Assert.Equal(4, All<SmallChicken>().Length);
        // Meeting the goal opens the pause screen; continue closes it and leaves GameData.State at
        // 1.
        Assert.True(Up(Screen.m_PauseScreen));
        Do("continue");
        Assert.False(Up(Screen.m_PauseScreen));
        Assert.Equal(1, GameData.State);

        // next shows the win screen with 6/5 rescued and one gold paid, saves level 2, MaxScore 2
        // and Gold 1, and leaves one item across the three item counts, which all started at 0.
        Do("next");
        Assert.True(Up(Screen.m_WinScreen.gameObject));
        Assert.Equal("6/5 X1 1", GameScene.Shown("win: rescued") + " " + GameScene.Shown("win: gold") + " " + GameScene.Shown("gold"));
        Assert.Equal((2, 2, 1), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("MaxScore"), PlayerPrefs.GetInt("Gold")));
        Assert.Equal(1, GameData.ClipCount + GameData.FastCount + GameData.LightningCount);

        // restart reopens at the saved level 2 with the chick counter back at 0/5.
        Do("restart");
        Assert.Equal("2 0/5", GameScene.Shown("level") + " " + GameScene.Shown("chicks"));
        Assert.False(Up(Screen.m_WinScreen.gameObject));
    }

    /// <summary>
    /// Eagles arrive on the step whose round equals eagleRound, 5 by default: none after four
    /// steps, one after the fifth.
    /// </summary>
    [Fact]
    public void EaglesComeOnRoundFiveHuntTheChicksAndTooFewLeftEndsTheLevel()
    {
        Open(1);
        for (int round = 1; round < 5; round++)
        {
            Step();
        }
        Assert.Empty(All<Eagle>());
        Step();
        Eagle eagle = All<Eagle>().Single();
        string was = Cell(eagle);
        // The next step moves the eagle to another cell.
        Step();
        Assert.NotEqual(was, Cell(eagle));
        // Up to 60 more steps are taken until the first over screen opens. At that point fewer
        // than 5 chicks are left, State 2 marks the game as over, and IsUseCZ is saved as 1.
        for (int i = 0; i < 60 && !Up(Screen.m_OverScreens[0]); i++)
        {
            Step();
        }
        Assert.True(Up(Screen.m_OverScreens[0]));
        Assert.True(All<SmallChicken>().Length < 5);
        Assert.Equal(2, GameData.State);
        Assert.Equal(1, PlayerPrefs.GetInt("IsUseCZ"));
    }

    /// <summary>
    /// eagleRound 100 keeps eagles away, so the fox is the only hunter; with seed 3 at level 40 it
    /// appears within nine steps.
    /// </summary>
    [Fact]
    public void TheFoxComesHuntsAndLeavesByTheEdgeOrIsTrapped()
    {
        Open(3, 40, eagleRound: 100);
        for (int i = 0; i < 9 && All<Fox>().Length == 0; i++)
        {
            Step();
        }
        Fox fox = All<Fox>().Single();
        int chicks = All<SmallChicken>().Length;
        // fox != null uses the operator that makes a destroyed object equal null, so the loop
        // stops when the fox is removed. Its coordinates can still be read and lie on row or
        // column 0 or 8, and one chick is gone.
        for (int i = 0; i < 40 && fox != null; i++)
        {
            Step();
        }
        Assert.True(fox == null);
        Assert.Equal(chicks - 1, All<SmallChicken>().Length);
        Assert.True(new[] { fox.GetX(), fox.GetY() }.Any(c => c == 0 || c == 8), Cell(fox));

        // The same seed and level are reopened with 6 of each item, and the checks below reuse
        // chicks from the first run as the loose-chick count.
        Open(3, 40, eagleRound: 100, items: 6);
        for (int i = 0; i < 9 && All<Fox>().Length == 0; i++)
        {
            Step();
        }
        fox = All<Fox>().Single();
        // A trap goes on every neighbour of the fox that holds no piece. One step later the fox is
        // gone, one trap is spent and no chick is lost.
        foreach (Vector2 v in fox.GetPoints(fox.GetX(), fox.GetY()))
        {
            // All skips Circle tiles, so only pieces count as filling a cell.
            if (!All<BaseObject>().Any(p => p.GetX() == (int)v.x && p.GetY() == (int)v.y))
            {
                Do("trap");
                Do("tap " + v.x + " " + v.y);
            }
        }
        int traps = All<Clip>().Length;
        Step();
        Assert.True(fox == null);
        Assert.Equal(traps - 1, All<Clip>().Length);
        Assert.Equal(chicks, All<SmallChicken>().Length);
    }

    /// <summary>
    /// Stones go only on empty cells, and once the held ones run out, one gold buys two.
    /// </summary>
    [Fact]
    public void StonesArePlacedOnEmptyCellsAndBoughtTwoForOneGold()
    {
        Open(1, gold: 1);
        // The stone command opens the selection. 7,7 holds a chick, so no stone is placed there;
        // empty 8,7 takes the stone, and the selection closes.
        Do("stone");
        Assert.True(Up(Screen.m_HinderSelect));
        Do("tap 7 7");
        Assert.Null(At<Hinder>(7, 7));
        Do("tap 8 7");
        Assert.NotNull(At<Hinder>(8, 7));
        Assert.False(Up(Screen.m_HinderSelect));
        // Seven more stones on row 0 use up the 8 held, so the counter switches to the price G1.
        for (int x = 1; x < 8; x++)
        {
            Do("stone");
            Do("tap " + x + " 0");
        }
        Assert.Equal("G1", GameScene.Shown("stone"));
        // With 1 gold the next command buys stones: gold drops to 0 and the counter shows X1. Two
        // stones are then placed, and 8 initial + 8 + 2 = 18 confirms that the purchase gave two.
        Do("stone");
        Assert.Equal("X1 0", GameScene.Shown("stone") + " " + GameScene.Shown("gold"));
        Do("tap 8 0");
        Do("stone");
        Do("tap 8 6");
        Assert.Equal(8 + 10, All<Hinder>().Length);
        // With no stones and no gold, the command opens the buy screen instead of the selection.
        Do("stone");
        Assert.Equal("G1", GameScene.Shown("stone"));
        Assert.True(Up(Screen.m_BuyScreen));
        Assert.False(Up(Screen.m_HinderSelect));
    }

    [Fact]
    public void ClearRemovesAStoneThenPaidForStunsAnEagle()
    {
        Open(1, gold: 1, eagleRound: 1);
        // The one held clear removes the stone at 2,8. The counter then shows the price G1, and
        // the selection closes.
        Do("clear");
        Do("tap 2 8");
        Assert.Null(At<Hinder>(2, 8));
        Assert.Equal("G1", GameScene.Shown("clear"));
        Assert.False(Up(Screen.m_ClearHinderSelect));
        Step();
        Eagle eagle = All<Eagle>().Single();
        // A paid clear takes the gold as soon as the command is given, before a target is tapped.
        // Tapping the eagle instead of a stone stuns it for 2 turns.
        Do("clear");
        Assert.Equal(0, GameData.gold);
        Do("tap " + eagle.GetX() + " " + eagle.GetY());
        Assert.Equal(2, eagle.GetHoldCount());
        // A third clear with no gold opens the buy screen.
        Do("clear");
        Assert.True(Up(Screen.m_BuyScreen));
    }

    [Fact]
    public void TrapsTakeAnEagleAndEndTheGameUnderTheHen()
    {
        // With seed 7 and eagleRound 1, an eagle comes on the first step. A trap goes on each of
        // its empty neighbours, and ClipCount is saved as 6 less one per trap placed.
        Open(7, eagleRound: 1, items: 6);
        Step();
        Eagle eagle = All<Eagle>().Single();
        foreach (Vector2 v in eagle.GetPoints(eagle.GetX(), eagle.GetY()))
        {
            if (!All<BaseObject>().Any(p => p.GetX() == (int)v.x && p.GetY() == (int)v.y))
            {
                Do("trap");
                Do("tap " + v.x + " " + v.y);
            }
        }
        int traps = All<Clip>().Length;
        Assert.Equal(6 - traps, PlayerPrefs.GetInt("ClipCount"));
        // After the next step the eagle is gone and exactly one trap is spent.
        Step();
        Assert.Empty(All<Eagle>());
        Assert.Equal(traps - 1, All<Clip>().Length);

        // A trap set on the cell below the hen, then a tap on that cell, moves the hen onto her
        // own trap: the third over screen opens and the hen is removed.
        Do("trap");
        Do("tap " + Hen.GetX() + " " + (Hen.GetY() - 1));
        Do("tap " + Hen.GetX() + " " + (Hen.GetY() - 1));
        Assert.True(Up(Screen.m_OverScreens[2]));
        Assert.Empty(All<Chicken>());
    }

    [Fact]
    public void LightningStunsEveryHunterForThreeTurns()
    {
        Open(1, eagleRound: 1, items: 1);
        Step();
        Eagle eagle = All<Eagle>().Single();
        // Lightning stuns the eagle for 3 turns, spends the one held item and switches the counter
        // to the price G3. LightningCount is saved as 0; the -1 default would show the key was
        // never written.
        Do("lightning");
        Assert.Equal(3, eagle.GetHoldCount());
        Assert.Equal("G3", GameScene.Shown("lightning"));
        Assert.Equal(0, PlayerPrefs.GetInt("LightningCount", -1));
        string at = Cell(eagle);
        // A step counts the stun down to 2, and the eagle stays on its cell.
        Step();
        Assert.Equal((2, at), (eagle.GetHoldCount(), Cell(eagle)));
        // With no gold, a second lightning opens the buy screen.
        Do("lightning");
        Assert.True(Up(Screen.m_BuyScreen));
    }

    [Fact]
    public void FastLetsTheHenStepOntoAStone()
    {
        Open(1, items: 1);
        // A stone on 8,7 stops the first move there.
        Do("stone");
        Do("tap 8 7");
        Do("tap 8 7");
        Assert.Equal("8,8", Cell(Hen));
        // Fast shows its buff image and saves FastCount 0, and the hen can then step onto the
        // stone.
        Do("fast");
        Assert.True(GameScene.Game.m_ImgBuffFast.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("FastCount", -1));
        Do("tap 8 7");
        Assert.Equal("8,7", Cell(Hen));
        // The buff lasts one move: the image is off, and a later stone at 8,6 blocks her again.
        Assert.False(GameScene.Game.m_ImgBuffFast.enabled || Up(Screen.m_FastSelect));
        Do("stone");
        Do("tap 8 6");
        Do("tap 8 6");
        Assert.Equal("8,7", Cell(Hen));
        Assert.Equal("G2", GameScene.Shown("fast"));
        Do("fast");
        Assert.True(Up(Screen.m_BuyScreen));
    }

    [Fact]
    public void GoldOnTheBoardIsPickedUpWithoutARound()
    {
        Open(1, eagleRound: 1);
        // Gold moved beside the hen with cell code -3 is taken by stepping on it, and the shown
        // and saved gold become 1. Even with eagleRound 1 no eagle comes, so that move is not
        // counted as a round; the following step is.
        Put(All<Gold>().Single(), 8, 7, -3);
        Do("tap 8 7");
        Assert.Empty(All<Gold>());
        Assert.Equal("1", GameScene.Shown("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gold"));
        Assert.Empty(All<Eagle>());
        Step();
        Assert.Single(All<Eagle>());
    }

    [Fact]
    public void AHenWithNoMoveLeftEndsTheGame()
    {
        Open(1);
        // After clearing 2,8, the hen picks up the chick at 7,8 and goes to 8,7. Stones on 7,6 and
        // 8,5 then leave 8,7 as the only other neighbour of 8,6, and the chick follows into it.
        // Moving to 8,6 therefore leaves no move and opens the second over screen.
        Do("clear");
        Do("tap 2 8");
        Do("tap 7 8");
        Do("tap 8 7");
        Do("stone");
        Do("tap 7 6");
        Do("stone");
        Do("tap 8 5");
        Assert.False(Up(Screen.m_OverScreens[1]));
        Do("tap 8 6");
        Assert.True(Up(Screen.m_OverScreens[1]));
        Assert.Equal(2, GameData.State);
    }

    [Fact]
    public void TheOverScreenSellsItemsForGold()
    {
        // The prices shown are fast 2, lightning 3 and trap 2, so 7 gold buys one of each: 7 - 2 =
        // 5 after fast, and 0 after all three.
        Open(1, gold: 7);
        Do("buy fast");
        Assert.Equal("X1 5", GameScene.Shown("fast") + " " + GameScene.Shown("gold"));
        Do("buy lightning");
        Do("buy trap");
        Assert.Equal("X1 X1 X1 0", string.Join(" ", new[] { "fast", "trap", "lightning", "gold" }.Select(GameScene.Shown)));
        Assert.Equal((1, 1, 1, 0), (PlayerPrefs.GetInt("FastCount"), PlayerPrefs.GetInt("ClipCount"), PlayerPrefs.GetInt("LightningCount"), PlayerPrefs.GetInt("Gold")));
        // Using each bought item returns its counter to the price and saves FastCount and
        // LightningCount as 0.
        Do("fast");
        Do("trap");
        Do("lightning");
        Assert.Equal("G2 G2 G3 0", string.Join(" ", new[] { "fast", "trap", "lightning", "gold" }.Select(GameScene.Shown)));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("FastCount"), PlayerPrefs.GetInt("LightningCount")));
        Assert.False(Up(Screen.m_BuyScreen));
        // Buying with no gold opens the buy screen, and close hides it.
        Do("buy fast");
        Assert.True(Up(Screen.m_BuyScreen));
        Do("close");
        Assert.False(Up(Screen.m_BuyScreen));
    }

    [Fact]
    public void MusicPlaysAndPausesAndTheSparklePlaysOnce()
    {
        Open(1);
        EffectAnimation sparkle = GameScene.Sparkle;
        var frames = new System.Collections.Generic.List<string>();
        // The sparkle is sampled every 0.02 s, at most 50 times, until it is destroyed. Its
        // distinct sprite names must run tx1 to tx15 in order, so it plays through exactly once.
        for (int i = 0; i < 50 && sparkle != null; i++)
        {
            frames.Add(sparkle.GetComponent<SpriteRenderer>().sprite.name);
            Run(0.02f);
        }
        Assert.Equal(Enumerable.Range(1, 15).Select(i => "Animal/tx" + i), frames.Distinct());
        Assert.True(sparkle == null);
        Assert.True(GameScene.Music.m_Music.isPlaying);
        Do("music off");
        Assert.False(GameScene.Music.m_Music.isPlaying);
        Do("music on");
        Assert.True(GameScene.Music.m_Music.isPlaying);
    }
}
