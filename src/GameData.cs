using UnityEngine;

/// <summary>
/// The data that lasts across levels: the level, the items and gold kept in PlayerPrefs (each under
/// its own name, as Game saves them; 0 when absent), the prices, and how often each item was used.
/// </summary>
public static class GameData
{
    /// <summary>
    /// 当前关卡
    /// </summary>
    public static int Level = 1;
    /// <summary>
    /// 1 while a level is played, 0 while paused, 2 once it is over.
    /// </summary>
    public static int State = 1;
    /// <summary>
    /// 从第几回合开始出现老鹰
    /// </summary>
    public static int round = 5;
    /// <summary>
    /// 每隔几回合出现一只老鹰
    /// </summary>
    public static int round2 = 5;

    public static int gold = PlayerPrefs.GetInt("Gold", 0);
    public static int ClipCount = PlayerPrefs.GetInt("ClipCount", 0);
    public static int FastCount = PlayerPrefs.GetInt("FastCount", 0);
    public static int LightningCount = PlayerPrefs.GetInt("LightningCount", 0);
    /// <summary>
    /// 1 once the clear-stone tip has been shown.
    /// </summary>
    public static int IsUseCZ = PlayerPrefs.GetInt("IsUseCZ", 0);
    /// <summary>
    /// 1 once the trap tip has been shown.
    /// </summary>
    public static int IsUseClip = PlayerPrefs.GetInt("IsUseClip", 0);
    /// <summary>
    /// A negative value turns the move highlights off.
    /// </summary>
    public static int ShowCircleColor = 1;

    public static int FastPrice = 2;
    public static int ClipPrice = 2;
    public static int LightningPrice = 3;
    public static int ClearHinderPrice = 1;

    /// <summary>
    /// 道具使用次数: lightning, fast, trap, stone, clear-stone.
    /// </summary>
    public static int DJSD = 0;
    public static int DJCB = 0;
    public static int DJJZ = 0;
    public static int DJST = 0;
    public static int DJCZ = 0;

    /// <summary>
    /// The chicks to bring home: 5, and one more every 10 levels, at most 8.
    /// </summary>
    public static int GetHelpSmallChickenCount()
    {
        int count = 5 + (Level - 1) / 10;
        if (count > 8)
        {
            count = 8;
        }
        return count;
    }

    public static int GetSmallChickenCount()
    {
        return GetHelpSmallChickenCount() + 5;
    }

    public static int GetHinderCount()
    {
        return 8;
    }

    public static void AddGold(int n)
    {
        gold += n;
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.Save();
    }

    public static void MinusGold(int n)
    {
        AddGold(-n);
    }

    /// <summary>
    /// Keeps the highest level reached.
    /// </summary>
    public static void SetMaxScore(int level)
    {
        if (level > PlayerPrefs.GetInt("MaxScore", 0))
        {
            PlayerPrefs.SetInt("MaxScore", level);
            PlayerPrefs.Save();
        }
    }
}
