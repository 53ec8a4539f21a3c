/*
 * Runs one level of a turn-based board game on a 9 by 9 hex grid. The player clicks to step the
 * hen to a neighbouring cell, picking up loose small chickens that then trail her, and walks them
 * into the nest while eagles and an optional fox step toward the chicks. Each cell's Circle holds
 * an integer code that SetMapCount rebuilds from the object lists, and every move, spawn and
 * capture rule reads those codes through GetCount. A hen move turns input off, and ObjectMove runs
 * FoxMove at once on each hen step while a fox exists. Once her steps for the turn are spent, the
 * round advances and fox or eagle moves are scheduled with Invoke, which normally end by
 * scheduling SetChickenMove; that method resolves captures, checks for a win or loss and turns
 * input back on. The item buttons toggle placement modes or freeze the hunters, paying with stock
 * first and GameData gold second.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour
{

    /// <summary>
    /// 石头一样的东西。
    /// </summary>
    public GameObject m_PreCircle;
    /// <summary>
    /// 空白地图。
    /// </summary>
    public GameObject m_Map;
    /// <summary>
    /// 鸡
    /// </summary>
    public GameObject m_PreChicken;
    /// <summary>
    /// 老鹰
    /// </summary>
    public GameObject m_PreEagle;
    /// <summary>
    /// 道具石头
    /// </summary>
    public GameObject m_PreHinder;
    /// <summary>
    /// 小鸡
    /// </summary>
    public GameObject m_PreSmallChicken;
    /// <summary>
    /// 小窝
    /// </summary>
    public GameObject m_PreWo;
    /// <summary>
    /// 金币
    /// </summary>
    public GameObject m_PreGold;
    /// <summary>
    /// 夹子
    /// </summary>
    public GameObject m_PreClip;
    /// <summary>
    /// 狐狸
    /// </summary>
    public GameObject m_PreFox;
    /// <summary>
    /// 是否有狐狸
    /// </summary>
    private bool IsFox = false;
    /// <summary>
    /// 是否可以吃
    /// </summary>
    private bool IsFoxEat = false;
    /// <summary>
    /// 是否有狐狸的回合；
    /// </summary>
    private int FoxRound = 2;


    /// <summary>
    ///  清除石头按钮数量
    /// </summary>
    public Num m_NumClearHinder;
    /// <summary>
    /// 添加石头按钮数量
    /// </summary>
    public Num m_NumHinder;
    /// <summary>
    /// 移动2格按钮数量
    /// </summary>
    public Num m_NumFast;
    /// <summary>
    /// 道具钳子
    /// </summary>
    public Num m_NumClip;
    /// <summary>
    ///  道具闪电数量；
    /// </summary>
    public Num m_NumLightning;
    /// <summary>
    /// 提示鹰要来了
    /// </summary>
    public UnityEngine.UI.Image m_Coming;
    /// <summary>
    /// 显示第几关的
    /// </summary>
    public Num2 m_Num2Level;
    /// <summary>
    /// 显示小鸡数量的
    /// </summary>
    public Num3 m_Num3;
    /// <summary>
    /// 游戏UI
    /// </summary>
    public GameObject m_GameScreen;
    /// <summary>
    /// 游戏脚本
    /// </summary>
    private GameScreen gameScreen;
    /// <summary>
    /// 2步
    /// </summary>
    public UnityEngine.UI.Image m_ImgBuffFast;
    /// <summary>
    /// 第几步
    /// </summary>
    public UnityEngine.UI.Image m_ImgRound1;
    /// <summary>
    ///  第几步
    /// </summary>
    public UnityEngine.UI.Image m_ImgRound2;
    /// <summary>
    /// 是否胜利
    /// </summary>
    private bool IsWin = false;
    /// <summary>
    /// 鸡
    /// </summary>
    private Chicken _Chicken;


    /// <summary>
    /// 地图数组
    /// </summary>
    private Circle[,] GameMap;
    /// <summary>
    /// 鹰列表
    /// </summary>
    private ArrayList _EagleList;
    /// <summary>
    /// 小鸡列表
    /// </summary>
    private ArrayList _SmallChickenList;
    /// <summary>
    /// 障碍物集合
    /// </summary>
    private ArrayList _HinderList;
    /// <summary>
    /// 夹子集合
    /// </summary>
    private ArrayList _ClipList;
    /// <summary>
    /// 小窝
    /// </summary>
    private IdleObject _Wo;
    /// <summary>
    /// 金币
    /// </summary>
    private Gold _Gold;
    /// <summary>
    /// 狐狸
    /// </summary>
    private Fox _Fox;


    /// <summary>
    /// 当前是第几回合
    /// </summary>
    private int round = 0; //回合数
    /// <summary>
    /// 帮助计数
    /// </summary>
    private int HelpCount = 0;
    /// <summary>
    /// At most one of these three mode flags is set at a time. Each toggle method first closes the
    /// other two and returns their reserved item to stock. While a flag is set, the next board
    /// click in Update places a trap or stone, or removes something, instead of moving the hen.
    /// </summary>
    private bool addHinder = false; //开启添加石头模式
    private bool clearHinder = false; //开启清除石头模式
    private bool addClip = false; //开启添加钳子模式


    /// <summary>
    /// 状态回合数；
    /// </summary>
    private int FoxMoveCount = -1;
    /// <summary>
    /// 是否在移动小鸡
    /// </summary>
    private bool IsChickenMove = true;
    /// <summary>
    /// 是否属于移动2格的状态。
    /// </summary>
    private bool IsFast = false;


    /// <summary>
    /// 地图的宽度
    /// </summary>
    private int maxW = 9;
    /// <summary>
    /// 地图的长度
    /// </summary>
    private int maxH = 9;
    /// <summary>
    /// 单元格的宽度和高度应该是一样的
    /// </summary>
    private float circleWidth = 0.64f;
    /// <summary>
    /// This is the row spacing in world units. Start multiplies it by MyScale on a 1.5 aspect
    /// screen, which gives 0.768. A cell centre's y is mh + row * circleHeight, and creatures are
    /// drawn a quarter of this higher.
    /// </summary>
    private float circleHeight = 0.64f;

    /// <summary>
    /// 左下角开始的
    /// </summary>
    private float mw = -2.71f;
    /// <summary>
    /// This is the world y of row 0's centre, and Start always replaces it. Most screens get -3.2.
    /// A 1.5 aspect screen gets -2.5 * 1.2 - 0.8 = -3.8. GetClickPoint subtracts it to turn a click
    /// back into a row.
    /// </summary>
    private float mh = -2.5f;


    /// <summary>
    /// 从第几回合开始创建鹰
    /// </summary>
    private int createEagleRound = 5;
    /// <summary>
    /// 鹰出现的回合数
    /// </summary>
    private int jgCreateEagleRound = 5;


    /// <summary>
    /// 每一关帮助小鸡数量
    /// </summary>
    private int HelpSmallChickenCount = 5;
    /// <summary>
    /// 石头数量
    /// </summary>
    private int HinderCount = 8;
    /// <summary>
    /// 小鸡数量
    /// </summary>
    private int SmallChickenCount = 10;
    /// <summary>
    /// 保证计数准确
    /// </summary>
    private int OldHelpSmallChickenCount = 5; //保证计数准确

    /// <summary>
    /// 当前石头数量
    /// </summary>
    private int addHinderCount = 8; //当前石头数量
    /// <summary>
    /// 可使用清除石头功能数量
    /// </summary>
    private int clearHinderCount = 1; //可使用清除石头功能数量
    /// <summary>
    /// 2步数量
    /// </summary>
    private int fastCount = 0;
    /// <summary>
    /// 钳子道具的数量
    /// </summary>
    private int addClipCount = 0;
    /// <summary>
    ///  闪电道具数量
    /// </summary>
    private int lightningCount = 0;


    /// <summary>
    /// 每走一步的时间
    /// </summary>
    private float ChickenMoveTime = 0.2f;
    private bool IsEagleMove = true;
    /// <summary>
    /// 老鹰每走一步的时间
    /// </summary>
    private float EagleMoveTime = 0.2f;
    /// <summary>
    /// 重置整个游戏
    /// </summary>
    /// <param name="helpSmallChickenCount"></param>
    /// <param name="hinderCount"></param>
    /// <param name="smallChickenCount"></param>
    public void ResetGame(int helpSmallChickenCount, int hinderCount, int smallChickenCount)
    {
        // IsWin is cleared here, because ShowGameWinScreen only acts while it is false.
        IsWin = false;
        this.HelpSmallChickenCount = helpSmallChickenCount;
        this.HinderCount = hinderCount;
        this.SmallChickenCount = smallChickenCount;
        // The lists and the map must exist before CreateGame runs, because it fills GameMap and
        // appends to these lists. The three counts decide how many stones and chicks CreateGame
        // places. HelpSmallChickenCount then counts down as chicks reach the nest.
        _SmallChickenList = new ArrayList();
        _EagleList = new ArrayList();
        _HinderList = new ArrayList();
        _ClipList = new ArrayList();
        GameMap = new Circle[maxW, maxH];

        CreateGame();
    }


    /// <summary>
    /// 初始进行
    /// </summary>
    private void Start()
    {
        // Camera.pixelHeight and pixelWidth are ints, so the height is cast to float before the
        // division; a 2:3 screen such as 640x960 gives "1.5".
        if (((float)Camera.main.pixelHeight / Camera.main.pixelWidth).ToString("0.0") == "1.5")
        {
            // MyScale is copied into every spawned object's localScale, as well as into the grid
            // metrics below, so cells and sprites grow together.
            MyScale = 1.2f;

            circleHeight *= MyScale;
            circleWidth *= MyScale;
            mw *= MyScale;
            mh *= MyScale;

            // This offset is applied after scaling, so mh goes from -2.5 to -3.0 to -3.8.
            mh -= 0.8f;
        }
        else
        {
            // Other screens keep MyScale at 1 and the default cell size. Only row 0 moves, down to
            // -3.2.
            mh = -3.2f;
        }


        // IsShowFox reads GameData.Level, so the saved level is loaded into GameData first.
        if (PlayerPrefs.HasKey("Level"))
        {
            GameData.Level = PlayerPrefs.GetInt("Level");
        }
        this.gameScreen = this.m_GameScreen.GetComponent<GameScreen>();
        // IsShowFox must run before ResetGame, so that IsFox and FoxRound are decided before the
        // first turn can reach the fox round.
        IsShowFox();
        IsFast = false;
        // OldHelpSmallChickenCount keeps the level's starting requirement, while
        // HelpSmallChickenCount is reduced as chicks are delivered. The rescue counter and the win
        // screen both read the starting value.
        OldHelpSmallChickenCount = GameData.GetHelpSmallChickenCount();
        this.ResetGame(GameData.GetHelpSmallChickenCount(), GameData.GetHinderCount(), GameData.GetSmallChickenCount());
        // The eagle timing is read only after ResetGame. CreateGame does not use it, and the first
        // round check happens later, in Update.
        createEagleRound = GameData.round;
        jgCreateEagleRound = GameData.round2;
        m_ImgBuffFast.enabled = false;
        m_ImgRound1.enabled = false;

        //等待初始数据设置完毕
        Invoke("SetButtonNums", 0.01f);
    }

    /// <summary>
    /// 更新按钮状态数据
    /// </summary>
    void SetButtonNums()
    {
        // The trap, double-move and lightning stocks come from GameData. The stone and clear
        // counts are fields of this instance, starting at 8 and 1, and they are never loaded or
        // saved. Each label shows "X" followed by the stock, or "G" followed by the gold price
        // once the stock is zero. For example, no traps left shows "G" and GameData.ClipPrice.
        addClipCount = GameData.ClipCount;
        fastCount = GameData.FastCount;
        lightningCount = GameData.LightningCount;
 
        m_NumClearHinder.SetText("X" + clearHinderCount.ToString());
        m_NumHinder.SetText("X" + addHinderCount.ToString());
        if (fastCount > 0)
        {
            m_NumFast.SetText("X" + fastCount);
        }
        else
        {
            m_NumFast.SetText("G" + GameData.FastPrice);
        }
        if (addClipCount > 0)
        {
            m_NumClip.SetText("X" + addClipCount);
        }
        else
        {
            m_NumClip.SetText("G" + GameData.ClipPrice);
        }

        if (lightningCount > 0)
        {
            m_NumLightning.SetText("X" + lightningCount);
        }
        else
        {
            m_NumLightning.SetText("G" + GameData.LightningPrice);
        }
        //右下角关卡数
        m_Num2Level.SetText2(GameData.Level.ToString());
        //左下角数量数
        m_Num3.SetText2(HelpCount.ToString() + "/" + OldHelpSmallChickenCount.ToString());
    }

    /// <summary>
    /// Toggles stone-placing mode. Opening it reserves one stone by taking it from stock. If the
    /// stock is empty it costs one gold instead. If gold is also zero, it opens the buy screen and
    /// leaves the mode shut. Closing the mode without placing returns the reserved stone. Update
    /// clears addHinder after placing without touching the count, so the reserved stone is the one
    /// used.
    /// </summary>
    public void AddHinder()
    {
        if (clearHinder) //如果已经打开了清除石头的功能需要关闭，变个数值
        {
            clearHinder = false;
            clearHinderCount++;
            m_NumClearHinder.SetText("X" + clearHinderCount);
        }
        if (addClip) //同上一条，钳子的
        {
            addClip = false;
            addClipCount++;
            m_NumClip.SetText("X" + addClipCount);
            GameData.ClipCount = addClipCount;
            PlayerPrefs.SetInt("ClipCount", GameData.ClipCount);
            PlayerPrefs.Save();
        }
        if (addHinder)
        {
            addHinder = false;
            addHinderCount++;
            m_NumHinder.SetText("X" + addHinderCount.ToString());
        }
        else
        {
            if (addHinderCount > 0)
            {
                addHinderCount--;
                addHinder = true;
            }
            else if (GameData.gold > 0)
            {
                // Two stones for the coin: one is held by the open mode, one stays in stock.
                addHinderCount++;
                addHinder = true;
                GameData.MinusGold(1);
                this.gameScreen.MinusGold();
            }
            else
            {
                this.gameScreen.ShowBuyScreen();
                this.gameScreen.Hinder();
            }
            // For example, after the last stone is reserved the count is 0 and the button shows
            // "G1", the one-gold price charged above.
            if (addHinderCount <= 0)
            {
                m_NumHinder.SetText("G" + "1");
            }
            else
            {
                m_NumHinder.SetText("X" + addHinderCount.ToString());
            }
        }

    }

    /// <summary>
    /// Toggles removal mode; in Update, the next click removes a stone or holds an eagle or the
    /// fox. A free use comes from clearHinderCount, which starts at 1 for each Game instance;
    /// otherwise the use costs GameData.ClearHinderPrice. Closing the mode unused adds one to
    /// clearHinderCount. So a use bought with gold and then cancelled stays as stock: starting from
    /// 0, buy then cancel, and the count is 1.
    /// </summary>
    public void ClearHinder()
    {
        if (addHinder) //如果已经添加石头模式打开，需要关闭
        {
            addHinder = false;
            addHinderCount++;
            m_NumHinder.SetText("X" + addHinderCount);
        }
        if (addClip) //同上一条，钳子的
        {
            addClip = false;
            addClipCount++;
            m_NumClip.SetText("X" + addClipCount);
            GameData.ClipCount = addClipCount;
            PlayerPrefs.SetInt("ClipCount", GameData.ClipCount);
            PlayerPrefs.Save();
        }
        if (clearHinder)
        {
            clearHinderCount++;
            clearHinder = false;
            m_NumClearHinder.SetText("X" + clearHinderCount.ToString());
        }
        else
        {
            if (clearHinderCount > 0)
            {
                clearHinderCount--;
                clearHinder = true;
            }
            else if (GameData.gold >= GameData.ClearHinderPrice)
            {
                clearHinder = true;
                GameData.MinusGold(GameData.ClearHinderPrice);
                this.gameScreen.MinusGold();
            }
            else
            {
                this.gameScreen.ShowBuyScreen();
                this.gameScreen.ClearHinder();
            }
            if (clearHinderCount <= 0)
            {
                m_NumClearHinder.SetText("G" + GameData.ClearHinderPrice);
            }
            else
            {
                m_NumClearHinder.SetText("X" + clearHinderCount.ToString());
            }
        }
    }

    /// <summary>
    /// Follows the same toggle pattern, for the trap. Unlike the stone and clear counts, the trap
    /// stock is mirrored into GameData.ClipCount and saved to PlayerPrefs at the end of every call.
    /// A reservation made here is therefore saved as spent, and cancelling adds it back and saves
    /// again.
    /// </summary>
    public void AddClip()
    {
        if (addHinder) //如果已经添加石头模式打开，需要关闭
        {
            addHinder = false;
            addHinderCount++;
            m_NumHinder.SetText("X" + addHinderCount);
        }
        if (clearHinder) //如果已经是清除石头模式，关闭
        {
            clearHinder = false;
            clearHinderCount++;
            m_NumClearHinder.SetText("X" + clearHinderCount);
        }
        if (addClip)
        {
            addClipCount++;
            addClip = false;
            m_NumClip.SetText("X" + addClipCount.ToString());
        }
        else
        {
            if (addClipCount > 0)
            {
                addClipCount--;
                addClip = true;
            }
            else if (GameData.gold >= GameData.ClipPrice)
            {
                addClip = true;
                GameData.MinusGold(GameData.ClipPrice);
                this.gameScreen.MinusGold();
            }
            else
            {
                this.gameScreen.ShowBuyScreen();
                this.gameScreen.Clip();
            }
            if (addClipCount <= 0)
            {
                m_NumClip.SetText("G" + GameData.ClipPrice);
            }
            else
            {
                m_NumClip.SetText("X" + addClipCount.ToString());
            }
        }
        GameData.ClipCount = addClipCount;
        PlayerPrefs.SetInt("ClipCount", GameData.ClipCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Lightning acts at once instead of opening a mode. Every eagle, and the fox if one exists,
    /// that is not already held gets a hold count of 3. EagleMove and FoxMove spend that count one
    /// turn at a time instead of moving. A hold that is still running is left as it is, so an eagle
    /// at 1 stays at 1. Stock is used first, then GameData.LightningPrice in gold. With neither,
    /// only the buy screen opens.
    /// </summary>
    public void HitEagle()
    {
        if (lightningCount > 0)
        {
            GameData.DJSD++;
            lightningCount--;
            for (int i = 0; i < _EagleList.Count; i++)
            {
                Eagle eag = _EagleList[i] as Eagle;
                if (eag.GetHoldCount() <= 0)
                {
                    eag.SetHoldCount(3);
                }
            }

            if (_Fox != null)
            {
                if (_Fox.GetHoldCount() <= 0)
                {
                    _Fox.SetHoldCount(3);
                }
            }
        }
        else if (GameData.gold >= GameData.LightningPrice)
        {
            GameData.MinusGold(GameData.LightningPrice);
            this.gameScreen.MinusGold();
            GameData.DJSD++;
            for (int i = 0; i < _EagleList.Count; i++)
            {
                Eagle eag = _EagleList[i] as Eagle;
                if (eag.GetHoldCount() <= 0)
                {
                    eag.SetHoldCount(3);
                }
            }
            if (_Fox != null)
            {
                if (_Fox.GetHoldCount() <= 0)
                {
                    _Fox.SetHoldCount(3);
                }
            }
        }
        else
        {
            this.gameScreen.ShowBuyScreen();
        }
        // The label and the saved stock are rewritten on every path, including the buy-screen path
        // where nothing changed.
        if (lightningCount > 0)
        {
            m_NumLightning.SetText("X" + lightningCount);
        }
        else
        {
            m_NumLightning.SetText("G" + GameData.LightningPrice);
        }

        GameData.LightningCount = lightningCount;
        PlayerPrefs.SetInt("LightningCount", GameData.LightningCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Arms the double-move item for the hen's next move. IsFast widens her legal targets to cells
    /// coded below 2, so she may step onto a stone. It does not change how many steps the hen takes
    /// per turn.
    /// </summary>
    public void ClickFast()
    {
        // Stock is spent first, then gold. GameData.DJCB is incremented only when the item is
        // actually armed.
        if (fastCount > 0)
        {
            fastCount--;
            this.IsFast = true;
            GameData.DJCB++;
        }
        else if (GameData.gold >= GameData.FastPrice)
        {
            GameData.MinusGold(GameData.FastPrice);
            this.gameScreen.MinusGold();
            this.IsFast = true;
            GameData.DJCB++;
        }
        else
        {
            this.gameScreen.ShowBuyScreen();
            this.gameScreen.OverFast();
        }
        if (fastCount > 0)
        {
            m_NumFast.SetText("X" + fastCount);
        }
        else
        {
            m_NumFast.SetText("G" + GameData.FastPrice);
        }

        GameData.FastCount = fastCount;
        PlayerPrefs.SetInt("FastCount", GameData.FastCount);
        PlayerPrefs.Save();
        // The fast indicator is switched on here and off by the move that spends the item.
        if (this.IsFast)
        {
            m_ImgBuffFast.enabled = true;
        }
    }
    void Update()
    {
        // Clicks are handled only when GameData.State is 1, and only while IsChickenMove is true.
        // Each branch that moves the hen clears IsChickenMove; SetChickenMove or the end of the
        // turn turns it back on.
        if (GameData.State != 1)
        {
            return;
        }

        if (IsChickenMove && Input.GetMouseButtonDown(0))
        {
            Vector2 clickPoint;
            // GetClickPoint returns (row, column), so this swap leaves clickPoint.x as the column
            // and clickPoint.y as the row. That is the (x, y) order used by GetCount, the object
            // lists and the move lists.
            clickPoint = new Vector2(GetClickPoint().y, GetClickPoint().x); // 获取点击的方位
            // The modes are checked in the order trap, stone, removal, so each click does one
            // thing. In trap or stone mode, a click on a cell whose code is not 0 leaves the mode
            // open. This includes off-board clicks, which GetCount reports as 10000.
            if (addClip) //如果已经是添加钳子状态
            {
                if (GetCount((int)clickPoint.x, (int)clickPoint.y) == 0)
                {
                    this.gameScreen.Clip();
                    CreateClip((int)clickPoint.x, (int)clickPoint.y); //那么在点击的地方添加一个钳子
                    addClip = false;
                    // SetMapCount rebuilds every code from the object lists, which now include the
                    // new trap, before any later rule reads the map.
                    SetMapCount();
                    GameData.DJJZ++;
                }
            }
            else if (addHinder) //是否可以添加石头
            {
                // Placing a stone also needs code 0, so a stone cannot cover a chick, an item, a
                // creature or the nest. GameData.DJST is incremented once per placed stone.
                if (GetCount((int)clickPoint.x, (int)clickPoint.y) == 0)
                {
                    GameData.DJST++;
                    this.gameScreen.Hinder();
                    CreateHinder((int)clickPoint.x, (int)clickPoint.y);
                    addHinder = false;
                    SetMapCount();
                }
            }
            else if (clearHinder) //清除石头
            {
                // Removal mode tests stones, then eagles, then the fox at the clicked cell. A
                // stone is taken out of _HinderList and destroyed. An eagle or the fox is not
                // removed; it is held for 2 turns unless a hold is already running. A click that
                // hits none of these leaves the mode open and costs nothing.
                for (int i = 0; i < _HinderList.Count; i++)
                {
                    Hinder hin = _HinderList[i] as Hinder;
                    if (hin.GetX() == clickPoint.x && hin.GetY() == clickPoint.y)
                    {
                        this.gameScreen.ClearHinder();
                        _HinderList.RemoveAt(i);
                        Destroy(hin.gameObject);
                        clearHinder = false;
                        GameData.DJCZ++;

                        SetMapCount();
                        break;
                    }

                }
                for (int i = 0; i < _EagleList.Count; i++)
                { 
                    Eagle eag = _EagleList[i] as Eagle;
                    if (eag.GetX() == clickPoint.x && eag.GetY() == clickPoint.y) //清除老鹰
                    {
                        this.gameScreen.ClearHinder();

                        if (eag.GetHoldCount() <= 0)
                        {
                            eag.SetHoldCount(2);
                        }
                        clearHinder = false;
                        GameData.DJCZ++;

                        break;
                    }

                }
                if (_Fox != null)
                {
                    if (_Fox.GetX() == clickPoint.x && _Fox.GetY() == clickPoint.y) //清除狐狸
                    {
                        this.gameScreen.ClearHinder();

                        if (_Fox.GetHoldCount() <= 0)
                        {
                            _Fox.SetHoldCount(2);
                        }
                        clearHinder = false;
                        GameData.DJCZ++;
                    }
                }
            }
            else if (GetChickenMovePoint(_Chicken).IndexOf(clickPoint) != -1) //是否是可以点击的地方,就是判断是不是周围6个或者4个点
            {
                if (GameMap[(int)clickPoint.y, (int)clickPoint.x].GetCount() == -1) //是否是小鸡
                {
                    // When the hen takes two steps per turn, collecting a chick spends one of them
                    // and switches the indicator from m_ImgRound2 to m_ImgRound1.
                    if (_Chicken.MoveCount == 2)
                    {
                        _Chicken.ChickenMoveCount--;
                        m_ImgRound2.enabled = false;
                        m_ImgRound1.enabled = true;
                    }
                    SmallChicken sm = null;
                    for (int i = 0; i < _SmallChickenList.Count; i++)
                    {
                        SmallChicken chick = _SmallChickenList[i] as SmallChicken;
                        if (chick.GetX() == (int)clickPoint.x && chick.GetY() == (int)clickPoint.y)
                        {
                            sm = chick;
                            break;
                        }
                    }
                    // SetMapCount codes following chicks 2 and loose ones -1, so the chick found
                    // on a -1 cell is a loose one. The hen and the chick swap places: the chick
                    // goes to the hen's old cell and joins her list through AddSmallChicken.
                    if (sm != null)
                    {
                        if (!sm.IsFollow)
                        {
                            sm.SetIsFollow(true);
                            sm.SetOrientation(_Chicken.GetX(), _Chicken.GetY());// 小鸡会调转头来，朝着大鸡走来
                            // The chick is moved onto the hen's cell first. For that moment both
                            // share the cell, and SetMapCount codes it 2 because chicks are
                            // checked after the hen. The hen's ObjectMove then rebuilds the map
                            // again and, if a fox exists, runs FoxMove at once.
                            this.ObjectMove(sm, _Chicken.GetX(), _Chicken.GetY(), ChickenMoveTime, -1);
                            _Chicken.SetOrientation((int)clickPoint.x, (int)clickPoint.y);
                            this.ObjectMove(_Chicken, clickPoint.x, clickPoint.y, ChickenMoveTime, _Chicken.GetCount());
                            _Chicken.AddSmallChicken(sm);
                            IsChickenMove = false;
                            if (_Chicken.ChickenMoveCount <= 0)
                            {
                                _Chicken.ChickenMoveCount = _Chicken.MoveCount;
                                // round counts completed turns. The end of a turn runs in this
                                // order: fox spawn, then eagle spawn and eagle move. When either
                                // one is scheduled, isNextStep is set false, because FoxMove and
                                // EagleMove schedule SetChickenMove themselves.
                                round++;
                                bool isNextStep = true;
                                // The fox spawns only once, when round equals the pre-rolled
                                // FoxRound.
                                if (IsFox && round == FoxRound)
                                {
                                    CreateFox();
                                    isNextStep = false;
                                    Invoke("FoxMove", ChickenMoveTime);
                                }
                                if (round >= createEagleRound)
                                {
                                    isNextStep = false;
                                    // Eagles move on every round from createEagleRound on, but a
                                    // new eagle spawns only every jgCreateEagleRound rounds. With
                                    // both at 5, eagles spawn at rounds 5, 10 and 15, and
                                    // EagleMove runs on rounds 5, 6, 7 and onward.
                                    if ((round - createEagleRound) % jgCreateEagleRound == 0)
                                    {
                                        CreateEagle();
                                    }
                                    Invoke("EagleMove", ChickenMoveTime);
                                }
                                if (isNextStep)
                                {
                                    Invoke("SetChickenMove", EagleMoveTime);
                                }
                            }
                            else
                            {
                                Invoke("SetChickenMove", EagleMoveTime);
                            }
                        }
                    }
                }
                else
                {
                    // A plain move onto an empty cell, gold, a trap, the nest, or a stone (when
                    // fast).
                    _Chicken.Move(); //该控鸡走了，主要是要扣掉能走的步数.
                    _Chicken.SetOrientation((int)clickPoint.x, (int)clickPoint.y);
                    this.ObjectMove(_Chicken, clickPoint.x, clickPoint.y, ChickenMoveTime, _Chicken.GetCount()); //移动鸡到点击的地方
                    // ChickenMoveCount is spent one per step and reset from MoveCount when it
                    // reaches zero. With MoveCount 2, the first step leaves 1 and schedules
                    // SetChickenMove for another step; the second step ends the turn.
                    _Chicken.ChickenMoveCount--;
                    m_ImgRound2.enabled = false;
                    m_ImgRound1.enabled = true;
                    IsChickenMove = false;
                    // An armed fast item is spent by this move.
                    if (IsFast)
                    {
                        IsFast = false;
                        m_ImgBuffFast.enabled = false;
                        this.gameScreen.OverFast();
                    }
                    // The destination is read after ObjectMove's SetMapCount has run. That rebuild
                    // writes gold, traps, the nest and stones after the hen, so the cell still
                    // shows the item she stepped onto, not her own code.
                    if (GameMap[(int)clickPoint.y, (int)clickPoint.x].GetCount() == -3) //移动到了金币的位置
                    {
                        // Picking up gold removes it for good: CreateGold runs only once, as the
                        // level is built.
                        Destroy(this._Gold.gameObject, 0); //移除掉金币
                        this._Gold = null;
                        GameData.AddGold(1);
                        this.gameScreen.MinusGold();

                        SetMapCount(); //重新设置地图数据
                        // The gold branch does not increment round, so no fox or eagle can spawn
                        // at the end of this turn. Eagles already on the board still move.
                        if (_Chicken.ChickenMoveCount <= 0) //本回合可移动的步数已用完
                        {
                            _Chicken.ChickenMoveCount = _Chicken.MoveCount;
                            if (_EagleList.Count > 0)
                            {
                                Debug.Log("老鹰移动");
                                Invoke("EagleMove", ChickenMoveTime);
                            }
                            else
                            {
                                IsChickenMove = true;
                            }
                        }
                        else
                        {
                            Invoke("SetChickenMove", EagleMoveTime);
                        }
                    }
                    else if (GameMap[(int)clickPoint.y, (int)clickPoint.x].GetCount() == -4) //移动到了夹子上，dead
                    {
                        Debug.Log("啊啊啊，夹死我了");
                        // The hen dies one move time later, and the trap's GameObject is destroyed
                        // at once. The turn is not continued, so input stays off.
                        Invoke("ChickenDie", ChickenMoveTime);
                        foreach (Clip cl in _ClipList) //遍历所有的夹子
                        {
                            if (cl.GetX() == (int)clickPoint.x && cl.GetY() == (int)clickPoint.y)
                            {
                                Destroy(cl.gameObject);
                            }
                        }
                    }
                    else if (GameMap[(int)clickPoint.y, (int)clickPoint.x].GetCount() == (int)CircleEnum.O)
                    {
                        //chicken 到家了！！！！ 
                        if (_Chicken.SmallChickenList.Count > 0)
                        {
                            // HelpSmallChickenCount is the number still required: with 5 required
                            // and 3 delivered it drops to 2. PlayGoHomeMovie(false) animates the
                            // delivery and empties the hen's list.
                            HelpSmallChickenCount -= _Chicken.SmallChickenList.Count;
                            PlayGoHomeMovie(false);
                        }

                        // If any loose chick remains, the turn continues the same way as in the
                        // gold branch, and the method returns. Otherwise the level can end here.
                        for (int i = 0; i < _SmallChickenList.Count; i++)
                        {
                            SmallChicken sm = _SmallChickenList[i] as SmallChicken;
                            if (!sm.IsFollow)
                            {
                                Debug.Log("还有没有救的小鸡");
                                if (_Chicken.ChickenMoveCount <= 0)
                                {
                                    _Chicken.ChickenMoveCount = _Chicken.MoveCount;
                                    if (_EagleList.Count > 0)
                                    {
                                        Debug.Log("老鹰移动");
                                        Invoke("EagleMove", ChickenMoveTime);
                                    }
                                    else
                                    {
                                        IsChickenMove = true;
                                    }
                                }
                                else
                                {
                                    Invoke("SetChickenMove", EagleMoveTime);
                                }
                                return;
                            }
                        }
                        // The hen's list was emptied by PlayGoHomeMovie, so this compares the
                        // requirement with 0. With 5 required and 5 delivered,
                        // HelpSmallChickenCount is 0, and the win path schedules
                        // ShowGameWinScreen.
                        if (HelpSmallChickenCount <= _Chicken.SmallChickenList.Count)
                        {
                            PlayGoHomeMovie(true);
                        }
                    }
                    else
                    {
                        // An ordinary step onto an empty cell, or onto a stone when fast, ends
                        // like a collecting step. When her steps are spent, round advances and the
                        // fox and eagles get their turn; otherwise she moves again.
                        if (_Chicken.ChickenMoveCount <= 0)
                        {
                            _Chicken.ChickenMoveCount = _Chicken.MoveCount;
                            round++;
                            bool isNextStep = true;
                            if (IsFox && round == FoxRound)
                            {
                                CreateFox();
                                isNextStep = false;
                                Invoke("FoxMove", ChickenMoveTime);
                            }
                            if (round >= createEagleRound)
                            {
                                isNextStep = false;
                                if ((round - createEagleRound) % jgCreateEagleRound == 0)
                                {
                                    CreateEagle();
                                }
                                Invoke("EagleMove", ChickenMoveTime);
                            }
                            if (isNextStep)
                            {
                                Invoke("SetChickenMove", EagleMoveTime);
                            }
                        }
                        else
                        {
                            Invoke("SetChickenMove", EagleMoveTime);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 小鸡到家的动画
    /// </summary>
    /// <param name="win"></param>
    private void PlayGoHomeMovie(bool win = true)
    {
        // Adds the carried chicks to HelpCount, walks the hen and each chick to the nest, and
        // removes the chicks from both lists. Chick i, counted from 0, gets a tween of (i + 1)
        // move times, so they arrive one after another. At 0.2 s, three chicks arrive at 0.2, 0.4
        // and 0.6 s, and sm.Remove is passed 0.4, 0.6 and 0.8 s.
        HelpCount += _Chicken.SmallChickenList.Count;
        m_Num3.SetText2(HelpCount.ToString() + "/" + OldHelpSmallChickenCount.ToString());
        _Chicken.SetOrientation(_Wo.GetX(), _Wo.GetY());
        this.ObjectMove(_Chicken, _Wo.GetX(), _Wo.GetY(), ChickenMoveTime);
        for (int i = 0; i < _Chicken.SmallChickenList.Count; i++)
        {
            SmallChicken sm = _Chicken.SmallChickenList[i] as SmallChicken;
            sm.SetOrientation(_Wo.GetX(), _Wo.GetY());
            this.ObjectMove(sm, _Wo.GetX(), _Wo.GetY(), ChickenMoveTime * (i + 1));
            sm.Remove(ChickenMoveTime * (i + 2));
            _SmallChickenList.Remove(sm);
        }
        _Chicken.SmallChickenList.Clear();
        if (win)
        {
            // The hen's list was cleared just above, so this delay is always 2 * ChickenMoveTime,
            // which is 0.4 s.
            Invoke("ShowGameWinScreen", (_Chicken.SmallChickenList.Count + 2) * ChickenMoveTime);
        }

        // Once the requirement has been met while loose chicks are still on the board, the pause
        // screen is shown.
        if (HelpCount >= OldHelpSmallChickenCount)
        {
            if (_SmallChickenList.Count > 0)
            {
                this.gameScreen.ShowPause();
            }
        }
    }
    /// <summary>
    /// IsWin makes this run only once per level, even though both the nest branch and
    /// SetChickenMove can call it. The first argument is the number delivered: with 5 required,
    /// delivering 6 leaves HelpSmallChickenCount at -1, and 5 - (-1) gives 6. The level is advanced
    /// and saved before the screen opens.
    /// </summary>
    public void ShowGameWinScreen()
    {
        if (!IsWin)
        {
            IsWin = true;
            GameData.Level++;
            PlayerPrefs.SetInt("Level", GameData.Level);
            PlayerPrefs.Save();
            GameData.SetMaxScore(GameData.Level);
            this.gameScreen.ShowWinScreen( -HelpSmallChickenCount + OldHelpSmallChickenCount, OldHelpSmallChickenCount);
        }
    }
    /// <summary>
    /// ShowOverScreen is passed 2 for a trap death. SetChickenMove passes 1 when the hen has no
    /// usable move, and 0 when too few chicks remain.
    /// </summary>
    private void ChickenDie()
    {
        this.gameScreen.ShowOverScreen(2);
        _Chicken.Remove();
    }
    private void ChickenHide()
    {
        _Chicken.gameObject.SetActive(false);
    }
    /// <summary>
    /// 马上开始进行游戏
    /// </summary>
    void CreateGame()
    {
        // Cell i maps to column i % maxW and row i / maxW, so i = 20 is row 2, column 2. Even rows
        // are shifted right by half a cell. That is why the neighbour tests use x + 1 for the
        // diagonals on even rows and x - 1 on odd rows.
        for (int i = 0; i < maxW * maxH; i++)
        {
            int mx = i % maxW;
            int my = i / maxW;
            float cw = circleWidth / 2;
            if (my % 2 == 1)
            {
                cw = 0;
            }
            Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight, 0);
            GameObject go = Instantiate(m_PreCircle, v3, Quaternion.identity);
            go.name = "" + my + "," + mx; //给这个石头命名
            Vector3 scale = new Vector3(MyScale, MyScale, 0);
            go.transform.localScale = scale;
            go.transform.parent = m_Map.transform;
            Circle cir = go.GetComponent<Circle>();
            GameMap[my, mx] = cir; //将石头放入到地图数属性中，GameMap
        }
        // The spawn order matters. The nest and the hen take their cells first; then stones,
        // chicks and gold each pick a cell whose code is still 0, so nothing overlaps. SetMapCount
        // then rebuilds every code from the objects, replacing the temporary codes written during
        // spawning.
        CreateWo();
        CreateChicken();
        // Each random placement loop retries until it finds a cell coded 0. The 81-cell board must
        // therefore keep more free cells than the stones, chicks and gold together, or a loop
        // never ends.
        for (int i = 0; i < HinderCount; i++) //障碍物数量
        {
            CreateHinder();
        }
        for (int i = 0; i < SmallChickenCount; i++)
        {
            _SmallChickenList.Add(CreateSmallChicken());
        }
        CreateGold();
        SetMapCount(); //设置每个点的数据
        // This draws the first highlights. Input is already allowed, because IsChickenMove starts
        // true.
        ShowChickenMovePoint(true);
    }
    /// <summary>
    /// 创建小窝
    /// </summary>
    void CreateWo()
    { 
        // The nest always occupies the top-right cell, column 8 and row 8. The -100 written here
        // only keeps spawns away from that cell until SetMapCount replaces it with CircleEnum.O.
        int mx = maxW - 1;
        int my = maxH - 1;
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight, -2);
        GameObject go = Instantiate(m_PreWo, v3, Quaternion.identity);
        go.name = "Wo";
        go.transform.parent = transform;
        _Wo = go.GetComponent<IdleObject>();
        _Wo.SetXY(mx, my);
        GameMap[my, mx].SetCount(-100);
    }
    void CreateChicken()
    {
        int mx = UnityEngine.Random.Range(0, maxW); //随机生成小鸡的位置
        int my = UnityEngine.Random.Range(0, maxH);
        while (GetCount(mx, my) != 0)//在该地图点数据为0时代表允许被重置
        {
            mx = UnityEngine.Random.Range(0, maxW);
            my = UnityEngine.Random.Range(0, maxH);
        }

        // The hen starts on the nest's cell, column 8 and row 8. Her code P written here is
        // replaced by SetMapCount, which writes the nest after the hen, so the start cell reads as
        // the nest.
        mx = maxW - 1;
        my = maxH - 1;
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 4, -4);
        GameObject go = Instantiate(m_PreChicken, v3, Quaternion.identity);
        go.name = "Chicken";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        _Chicken = go.GetComponent<Chicken>();
        _Chicken.SetXY(mx, my);
        GameMap[my, mx].SetCount((int)CircleEnum.P); //10 是大鸡啊  数字与数字大小代表是什么生物，大鸡10 鹰3
    }
    SmallChicken CreateSmallChicken()
    {

        // Above level 10, rows from widthMax (4) upward only get columns 0 to 4, because
        // Random.Range's upper bound, maxW - 4 = 5, is exclusive. Rows 0 to 3 stay full width. At
        // level 10 or below, widthMax is 9; no row reaches it, so chicks can be placed anywhere.
        int widthMax = maxW;
        if (GameData.Level > 10)
        {
            widthMax = 4;
        }

        int my = UnityEngine.Random.Range(0, maxH);

        int reduces = 0;
        if (my >= widthMax)
        {
            reduces = 4;
        }
        int mx = UnityEngine.Random.Range(0, maxW - reduces); //这边控制小鸡的位置.
        // Each new draw sets reduces again for its own row.
        while (GetCount(mx, my) != 0) //在该地图点数据为0时代表允许被重置， 控制生成的位置的数量一定是等于count 的值。
        {
            my = UnityEngine.Random.Range(0, maxH); //这边控制小鸡的位置.
            reduces = 0;
            if (my >= widthMax)
            {
                reduces = 4;
            }
            mx = UnityEngine.Random.Range(0, maxW - reduces); //行数
        }


        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 4, -3);
        GameObject go = Instantiate(m_PreSmallChicken, v3, Quaternion.identity);
        go.name = "SmallChicken";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        SmallChicken sm = go.GetComponent<SmallChicken>();
        sm.SetXY(mx, my);
        // The cell gets CircleEnum.X at once so that later placements skip it. SetMapCount later
        // recodes it -1, as a loose chick.
        sm.SetCount(-1);
        GameMap[my, mx].SetCount((int)CircleEnum.X); //1是石头，这个小鸡被设置为石头

          

        return sm;
    }

    void CreateFox()
    {
        // Spawns the fox on an edge cell picked the same way as an eagle's, and hides m_Coming.
        // Every loose chick then gets a 10% chance to step to a random empty neighbour. _Fox is a
        // single slot, unlike the eagle list.
        m_Coming.enabled = false;
        Vector2 point = GetEaglePoint();
        int mx = (int)point.x;
        int my = (int)point.y;
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 4, -5);
        GameObject go = Instantiate(m_PreFox, v3, Quaternion.identity);
        go.name = "Fox";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        _Fox = go.GetComponent<Fox>();
        _Fox.SetXY(mx, my);
        // The fox's cell gets CircleEnum.N, the same code as an eagle, so the move and spawn rules
        // treat the two alike.
        GameMap[my, mx].SetCount((int)CircleEnum.N);

        foreach (SmallChicken sm in this._SmallChickenList)
        {
            if (!sm.IsFollow)
            {
                SmallChickenMove(sm);
            }
        }
    }
    /// <summary>
    /// 创建一个老鹰
    /// </summary>
    void CreateEagle()
    {
        // Works like CreateFox, except that the eagle is added to _EagleList. Several eagles can
        // therefore exist, and EagleMove steps each one in list order.
        m_Coming.enabled = false;
        Vector2 point = GetEaglePoint();
        int mx = (int)point.x;
        int my = (int)point.y;
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 4, -5);
        GameObject go = Instantiate(m_PreEagle, v3, Quaternion.identity);
        go.name = "Eagle";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        Eagle eag = go.GetComponent<Eagle>();
        eag.SetXY(mx, my);
        _EagleList.Add(eag);
        GameMap[my, mx].SetCount((int)CircleEnum.N);

        foreach (SmallChicken sm in this._SmallChickenList)
        {
            if (!sm.IsFollow)
            {
                SmallChickenMove(sm);
            }
        }
    }

    
    /// <summary>
    /// Draws edge cells until TestPoint accepts one. If no edge cell qualifies, it never returns.
    /// </summary>
    Vector2 GetEaglePoint()
    {
        Vector2 point;
        point = GetTestPoint(); // 获取点击的方位
        while (!TestPoint(point))
        {
            point = GetTestPoint();
        }
        return point;
    }

    bool TestPoint(Vector2 vec)
    {
        // A cell is accepted only if its own code is 0, no neighbour has a negative code (a loose
        // chick at -1, gold at -3 or a trap at -4), and no neighbour holds the hen. Off-board
        // neighbours read 10000 and pass both checks, so edge cells are judged only by their
        // on-board neighbours.
        if (GetCount((int)vec.x, (int)vec.y) != 0)
        {
            return false;
        }
        if (!GetEagleMovePoint(vec))
        {
            return false;
        }
        if (!GetEagleMovePoint2(vec))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 些位置不适合放鹰，因为附近全是障碍
    /// </summary>
    /// <param name="vec"></param>
    /// <returns></returns>
    bool GetEagleMovePoint(Vector2 vec)
    {
        // The six neighbours tested are the same hex pattern as in GetChickenMovePoint: left,
        // right, up and down, plus two diagonals on the side the row is shifted toward.
        int count = 0;
        if (GetCount((int)vec.x + 1, (int)vec.y) < count)
        {
            return false;
        }
        if (GetCount((int)vec.x, (int)vec.y + 1) < count)
        {
            return false;
        }
        if (GetCount((int)vec.x - 1, (int)vec.y) < count)
        {
            return false;
        }
        if (GetCount((int)vec.x, (int)vec.y - 1) < count)
        {
            return false;
        }
        if ((int)vec.y % 2 < 1)
        {
            if (GetCount((int)vec.x + 1, (int)vec.y + 1) < count)
            {
                return false;
            }
            if (GetCount((int)vec.x + 1, (int)vec.y - 1) < count)
            {
                return false;
            }

        }
        else
        {
            if (GetCount((int)vec.x - 1, (int)vec.y - 1) < count)
            {
                return false;
            }
            if (GetCount((int)vec.x - 1, (int)vec.y + 1) < count)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 些位置不适合放鹰，因为附近全是小鸡
    /// </summary>
    /// <param name="vec"></param>
    /// <returns></returns>
    bool GetEagleMovePoint2(Vector2 vec)
    {
        // P is the hen's code, so this rejects spawn cells next to the hen.
        int count = (int)CircleEnum.P;
        if (GetCount((int)vec.x + 1, (int)vec.y) == count)
        {
            return false;
        }
        if (GetCount((int)vec.x, (int)vec.y + 1) == count)
        {
            return false;
        }
        if (GetCount((int)vec.x - 1, (int)vec.y) == count)
        {
            return false;
        }
        if (GetCount((int)vec.x, (int)vec.y - 1) == count)
        {
            return false;
        }
        if ((int)vec.y % 2 < 1)
        {
            if (GetCount((int)vec.x + 1, (int)vec.y + 1) == count)
            {
                return false;
            }
            if (GetCount((int)vec.x + 1, (int)vec.y - 1) == count)
            {
                return false;
            }

        }
        else
        {
            if (GetCount((int)vec.x - 1, (int)vec.y - 1) == count)
            {
                return false;
            }
            if (GetCount((int)vec.x - 1, (int)vec.y + 1) == count)
            {
                return false;
            }
        }
        return true;
    }


    Vector2 GetTestPoint()
    {
        Vector2 point;
        point = new Vector2();
        int vx = -1;
        int vy = -1;
        // One draw picks the side, and a second draw picks the position along it. (0, 0.25) gives
        // the right column, [0.25, 0.5) the top row, [0.5, 0.75) the bottom row, and 0.75 or more
        // the left column. A draw of exactly 0 matches no branch and yields (-1, -1). GetCount
        // reports that as 10000, so TestPoint rejects it and GetEaglePoint draws again.
        float rd = UnityEngine.Random.value;
        if (rd > 0 && rd < 0.25f)
        {
            vx = maxW - 1;
        }
        if (rd >= 0.75f)
        {
            vx = 0;
        }
        if (rd >= 0.25f && rd < 0.5f)
        {
            // The top row's index is taken from maxW - 1, so it is the top row only while maxW
            // equals maxH.
            vy = maxW - 1;
        }
        if (rd >= 0.5f && rd < 0.75f)
        {
            vy = 0;
        }
        if (vx == 0 || vx == maxW - 1)
        {
            vy = UnityEngine.Random.Range(0, maxH);
        }
        if (vy == 0 || vy == maxH - 1)
        {
            vx = UnityEngine.Random.Range(0, maxW);
        }
        point.x = vx;
        point.y = vy;
        return point;
    }

    /// <summary>
    /// 创建障碍物
    /// </summary>
    void CreateHinder()
    {
        // Places a random stone during level setup. The overload below places a stone at a given
        // cell and relies on its caller having checked that the cell's code is 0.
        int mx = UnityEngine.Random.Range(0, maxW);
        int my = UnityEngine.Random.Range(0, maxH);
        while (GetCount(mx, my) != 0)//在该地图点数据为0时代表允许被重置
        {
            mx = UnityEngine.Random.Range(0, maxW);
            my = UnityEngine.Random.Range(0, maxH);
        }

        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight, -2);
        GameObject go = Instantiate(m_PreHinder, v3, Quaternion.identity);
        go.name = "Hinder";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;

        Hinder hin = go.GetComponent<Hinder>();
        hin.SetXY(mx, my);
        _HinderList.Add(hin);
        GameMap[my, mx].SetCount((int)CircleEnum.X);
    }
    void CreateHinder(int mx, int my)
    {


        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {

            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight, -2);
        GameObject go = Instantiate(m_PreHinder, v3, Quaternion.identity);
        go.name = "Hinder";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;

        Hinder hin = go.GetComponent<Hinder>();
        hin.SetXY(mx, my);
        _HinderList.Add(hin);
        GameMap[my, mx].SetCount((int)CircleEnum.X);
    }

    /// <summary>
    /// Places a trap at a cell that Update has checked to be empty, and codes it -4. The hen dies
    /// on a trap. An eagle or the fox that steps onto one is removed together with the trap.
    /// </summary>
    void CreateClip(int mx, int my)
    {
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight, -2);
        GameObject go = Instantiate(m_PreClip, v3, Quaternion.identity);
        go.name = "Clip";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        Clip cl = go.GetComponent<Clip>();
        cl.SetXY(mx, my);
        _ClipList.Add(cl);
        GameMap[my, mx].SetCount(-4);
    }
    /// <summary>
    /// 创建金币
    /// </summary>
    void CreateGold()
    {
        // Only one gold is placed per level. It sits a fifth of a cell above the cell centre and
        // keeps code -3 until the hen picks it up.
        int mx = UnityEngine.Random.Range(0, maxW);
        int my = UnityEngine.Random.Range(0, maxH);
        while (GetCount(mx, my) != 0)//在该地图点数据为0时代表允许被重置
        {
            mx = UnityEngine.Random.Range(0, maxW);
            my = UnityEngine.Random.Range(0, maxH);
        }
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 5, -1);
        GameObject go = Instantiate(m_PreGold, v3, Quaternion.identity);
        go.name = "Gold";
        Vector3 scale = new Vector3(MyScale, MyScale, 0);
        go.transform.localScale = scale;
        go.transform.parent = transform;
        _Gold = go.GetComponent<Gold>();
        _Gold.SetXY(mx, my);
        GameMap[my, mx].SetCount(-3);
    }
    /// <summary>
    /// 地图初始为0，发放所有道具并将，石头属性设置为1，金币等设置为负数，随后可被重写为0
    /// </summary>
    void SetMapCount()
    {
        // Rebuilds every cell's code from scratch; a cell with nothing on it gets 0. Later checks
        // overwrite earlier ones on a shared cell, so from lowest to highest priority the order is
        // hen, small chick, nest, gold, fox, trap, stone, eagle. An eagle standing on a chick
        // therefore reads as the eagle. The hen's cell reads as any item under her, and Update
        // relies on this after a move.
        for (int x = 0; x < maxW; x++)
        {
            for (int y = 0; y < maxH; y++)
            {
                int count = 0;
                if (x == _Chicken.GetX() && y == _Chicken.GetY()) //鸡的位置为10，如果为他就是10
                {
                    count = (int)CircleEnum.P;
                }
                for (int i = 0; i < _SmallChickenList.Count; i++) //小鸡的位置设置为-1
                {
                    SmallChicken sm = _SmallChickenList[i] as SmallChicken;
                    if (x == sm.GetX() && y == sm.GetY())
                    {
                        // A following chick is coded 2, which is not below the hen's limit of 1,
                        // or of 2 when fast. She can never step onto her own trail, while a loose
                        // chick at -1 is a legal target.
                        count = -1;
                        if (sm.IsFollow)
                        {
                            count = 2;
                        }
                    }
                }
                if (x == _Wo.GetX() && y == _Wo.GetY()) //小窝子的位置设置为-5
                {
                    count = (int)CircleEnum.O;
                }
                if (_Gold != null && x == _Gold.GetX() && y == _Gold.GetY()) //金币的位置设置为-3
                {
                    count = -3;
                }
                if (_Fox != null && x == _Fox.GetX() && y == _Fox.GetY()) //狐狸的位置设置为3
                {
                    count = (int)CircleEnum.N;
                }
                for (int i = 0; i < _ClipList.Count; i++) //夹子的位置设置为-4
                {
                    Clip cl = _ClipList[i] as Clip;
                    if (x == cl.GetX() && y == cl.GetY())
                    {
                        count = -4;
                    }
                }

                for (int i = 0; i < _HinderList.Count; i++) //石头的位置设置为1
                {
                    Hinder hin = _HinderList[i] as Hinder;
                    if (x == hin.GetX() && y == hin.GetY())
                    {
                        count = (int)CircleEnum.X;
                    }
                }
                for (int i = 0; i < _EagleList.Count; i++) //老鹰的位置设置为3
                {
                    Eagle eag = _EagleList[i] as Eagle;
                    if (x == eag.GetX() && y == eag.GetY())
                    {
                        count = (int)CircleEnum.N;
                    }
                }
                GameMap[y, x].SetCount(count);
            }
        }

    }


    /// <summary>
    /// 狐狸的行为方式
    /// </summary>
    void FoxMove()
    {
        // Every chick's path is refreshed with UpdatePath before the fox chooses. A held fox
        // spends one hold turn instead of moving. A fox that has not yet eaten steps toward the
        // chick with the smallest move count; once IsFoxEat is set, it follows its own path, and a
        // step of -1 means it has no way on. Every outcome schedules SetChickenMove except the
        // too-few-chicks outcome, which shows the loss screen instead.
        for (int i = 0; i < _SmallChickenList.Count; i++) //统一更新每只小鸡的路线
        {
            SmallChicken sm = _SmallChickenList[i] as SmallChicken;
            sm.UpdatePath();
        }
        int holdCount = _Fox.GetHoldCount();
        if (holdCount > 0)
        {
            holdCount--;
            _Fox.SetHoldCount(holdCount);
            Invoke("SetChickenMove", 0f);
            this.FoxMoveCount = 2;
        }
        else
        {
            ArrayList moveList = GetChickenMovePoint(_Fox); //狐狸可选的移动位置；
            if (moveList.Count <= 0)
            {
                Invoke("SetChickenMove", 0f);
                return;
            }

            Vector2 vec;
            vec = new Vector2();
            // The level is lost once no chicks are left, or fewer remain than are still required.
            // For example, 7 left with 2 required goes on, and 1 left with 2 required ends.
            if (_SmallChickenList.Count < 1 || _SmallChickenList.Count < HelpSmallChickenCount)
            {
                // IsWin stops the loss screen from replacing a win that has already been shown.
                if (!IsWin)
                {
                    this.gameScreen.HidePause();
                    this.gameScreen.ShowOverScreen(0);
                }
            }
            else
            {
                if (!IsFoxEat)
                {
                    // minCount starts at 100, so a target step is taken only from a chick whose
                    // count is below 100. When several chicks share the lowest count, the first in
                    // the list wins, because the test is strict.
                    int minCount = 100;
                    for (int i = 0; i < _SmallChickenList.Count; i++) //找最小的路线
                    {
                        SmallChicken sm = _SmallChickenList[i] as SmallChicken;
                        Vector2 newVec = sm.GetMoveVector2(_Fox.GetX(), _Fox.GetY(), GameMap);
                        if (minCount > sm.GetMoveCount(newVec))
                        {
                            minCount = sm.GetMoveCount(newVec);
                            vec = newVec;
                        }
                    }
                }
                else
                {
                    _Fox.UpdatePath();
                    vec = _Fox.GetMoveVector2(_Fox.GetX(), _Fox.GetY(), GameMap);
                    if (vec.x == -1 || vec.y == -1) //死路
                    {
                        Invoke("SetChickenMove", 0f);
                        return;
                    }
                }

                // If the step lands on a trap, the fox is removed after 0.2 s and the trap is
                // taken out of _ClipList and destroyed. The loop breaks right after the removal,
                // because continuing a foreach over an ArrayList after it has been changed throws.
                if (GameMap[(int)vec.y, (int)vec.x].GetCount() == -4) //吃到陷阱
                {
                    //不再保留这个夹子
                    foreach (Clip cl in _ClipList)
                    {
                        if (cl.GetX() == vec.x && cl.GetY() == vec.y)
                        {
                            //直接删除
                            _Fox.Remove(0.2f, false);
                            _ClipList.Remove(cl);
                            Destroy(cl.gameObject, 0.2f);
                            break;
                        }
                    }
                }

                GameMap[(int)vec.y, (int)vec.x].SetCount((int)CircleEnum.N); //把该点算成狐狸
                this.ObjectMove(this._Fox, vec.x, vec.y, EagleMoveTime);
                Invoke("SetChickenMove", EagleMoveTime);
            }
        }
    }

    /// <summary>
    /// 老鹰的行为方式
    /// </summary>
    void EagleMove()
    {

        // Each eagle, in list order, spends a hold turn if it is held, is skipped if it has no
        // free neighbour, and otherwise steps toward the chick with the smallest move count.
        // indexMax counts the eagles that stepped. Each of those schedules SetChickenMove after
        // EagleMoveTime; if none stepped, it is scheduled at once. So SetChickenMove is always
        // scheduled at least once.
        for (int i = 0; i < _SmallChickenList.Count; i++) //统一更新每只小鸡的路线
        {
            SmallChicken sm = _SmallChickenList[i] as SmallChicken;
            sm.UpdatePath();
        }
        int indexMax = 0;
        for (int i = 0; i < _EagleList.Count; i++) //老鹰移动
        {
            Eagle eag = _EagleList[i] as Eagle;
            int holdCount = eag.GetHoldCount(); //如果老鹰这个属性值大于0就意味着他被定住了
            if (holdCount > 0)
            {
                holdCount--;
                eag.SetHoldCount(holdCount);
            }
            else
            {
                ArrayList moveList = GetChickenMovePoint(eag); //获取老鹰能走的位置
                if (moveList.Count <= 0) //是0，没路可走了，下一个老鹰
                {
                    continue;
                }

                Vector2 vec;
                vec = new Vector2();
                if (_SmallChickenList.Count < 1 || _SmallChickenList.Count < HelpSmallChickenCount)
                {
                    if (!IsWin)
                    {
                        this.gameScreen.HidePause();
                        this.gameScreen.ShowOverScreen(0);
                    }
                }
                else
                {
                    int minCount = 100;
                    for (int j = 0; j < _SmallChickenList.Count; j++) //找最小的路线
                    {
                        SmallChicken sm = _SmallChickenList[j] as SmallChicken;
                        Vector2 newVec = sm.GetMoveVector2(eag.GetX(), eag.GetY(), GameMap);
                        if (minCount > sm.GetMoveCount(newVec))
                        {
                            minCount = sm.GetMoveCount(newVec);
                            vec = newVec;
                        }
                    } 
                    // A step onto a trap removes the eagle from _EagleList and the trap from
                    // _ClipList. The i-- keeps the outer loop from skipping the eagle that shifts
                    // into this index. The break ends the foreach before it can see the changed
                    // list.
                    if (GameMap[(int)vec.y, (int)vec.x].GetCount() == -4) //吃到陷阱，移除数组里的这个老鹰
                    {
                        foreach (Clip cl in _ClipList)
                        {
                            if (vec.x == cl.GetX() && vec.y == cl.GetY())
                            {
                                _EagleList.Remove(eag);
                                eag.Remove(0.2f);
                                _ClipList.Remove(cl);
                                Destroy(cl.gameObject, 0);
                                i--;
                                break;
                            }
                        }
                    }
                    indexMax++;
                    GameMap[(int)vec.y, (int)vec.x].SetCount((int)CircleEnum.N); //老鹰去到的先赋值为3;
                    this.ObjectMove(eag, vec.x, vec.y, EagleMoveTime);
                    Invoke("SetChickenMove", EagleMoveTime);
                }
            }
        }
        if (indexMax < 1)
        {
            Invoke("SetChickenMove", 0f);
        }
    }
    void SetChickenMove()
    {
        // Checks whether the hen is stuck before input is given back. The codes of every cell she
        // could enter with the double-move item are joined into one string and searched by
        // substring. For example, neighbours coded -4, 1 and -3 give "-41-3", which has no "0",
        // "-1" or "-5", so she has no ordinary move.
        bool _IsFast = IsFast;
        IsFast = true; //先装作被加速，因为鸡的移动计算会受玩家道具加速的影响
        string codes = string.Empty;
        for (int i = 0; i < GetChickenMovePoint(_Chicken).Count; i++) //获取鸡可移动的点
        {
            Vector2 vec = (Vector2)GetChickenMovePoint(_Chicken)[i];
            codes += GameMap[(int)vec.y, (int)vec.x].GetCount();
        }

        bool isCan = true;  
        if (codes.IndexOf("0") == -1 && codes.IndexOf("-1") == -1 && codes.IndexOf("-5") == -1)
        {
            // If stones are among the blocked cells, play goes on only while she can still get
            // past one: the double-move item is armed, a clear use is in stock or its mode is
            // open, or there is gold for the double-move item. Otherwise, including when no stone
            // is among them, loss screen 1 is shown and input stays off.
            if (codes.IndexOf("1") != -1)
            {
                if (_IsFast)
                {
                    isCan = false;
                }
                if (clearHinderCount > 0 || clearHinder || GameData.gold >= GameData.FastPrice)
                {
                    isCan = false;
                }
            }
            if (isCan)
            {
                this.gameScreen.ShowOverScreen(1);
                return;
            }
        }

        IsFast = _IsFast; //算完可移动的点以后恢复原来的值

        // The hen's legal cells are highlighted again now that input is about to return; her last
        // ObjectMove cleared them.
        ShowChickenMovePoint(true);
        // Eagle captures are checked after the eagles have moved. An eagle on the hen's cell
        // destroys her, and input stays off. An eagle on a chick removes it from the board and the
        // list; a following chick is also passed to KillSmallChicken.
        for (int i = 0; i < _EagleList.Count; i++)
        {
            Eagle eag = _EagleList[i] as Eagle;
            if (eag.GetX() == _Chicken.GetX() && eag.GetY() == _Chicken.GetY()) //鸡被老鹰碰到
            {
                Destroy(_Chicken.gameObject);
                IsChickenMove = false;
            }
            for (int a = 0; a < _SmallChickenList.Count; a++) //找到老鹰碰到小鸡的方法
            {
                SmallChicken sm = _SmallChickenList[a] as SmallChicken;
                if (eag.GetX() == sm.GetX() && eag.GetY() == sm.GetY())
                {
                    // Losing a chick while more than one remains shows one-time tips, first the
                    // one flagged by IsUseCZ and then the one flagged by IsUseClip. The flags are
                    // saved to PlayerPrefs, so each tip appears only once.
                    if (_SmallChickenList.Count > 1)
                    {
                        if (GameData.IsUseCZ == 0)
                        {
                            GameData.IsUseCZ = 1;
                            PlayerPrefs.SetInt("IsUseCZ", GameData.IsUseCZ);
                            PlayerPrefs.Save();
                            this.gameScreen.ShowUseCZ(sm.transform.position); //第一次清除石头的小提示
                        }
                        else if (GameData.IsUseClip == 0)
                        {
                            GameData.IsUseClip = 1;
                            PlayerPrefs.SetInt("IsUseClip", GameData.IsUseClip);
                            PlayerPrefs.Save();
                            this.gameScreen.ShowUseClip(sm.transform.position); //第一次夹东西
                        }
                    }
                    if (sm.IsFollow)
                    {
                        _Chicken.KillSmallChicken(sm); //计算看还能不能继续下去
                    }

                    _SmallChickenList.Remove(sm);
                    SetMapCount(); //重写鹰的位置数据
                    sm.Remove(0);
                }
            }
        }
        // Fox captures work the same way. Eating sets IsFoxEat, so later FoxMove calls follow the
        // fox's own path, and a fox standing on an edge cell is removed at once.
        if (_Fox != null) //狐狸存在的情况
        {
            for (int a = 0; a < _SmallChickenList.Count; a++) //找到狐狸吃掉小鸡
            {
                SmallChicken sm = _SmallChickenList[a] as SmallChicken;
                if (_Fox.GetX() == sm.GetX() && _Fox.GetY() == sm.GetY())
                {
                    if (sm.IsFollow)
                    {
                        _Chicken.KillSmallChicken(sm);
                    }
                    _SmallChickenList.Remove(sm);
                    IsFoxEat = true;
                    if (_Fox.GetX() == 0 || _Fox.GetY() == 0 || _Fox.GetX() == maxW - 1 || _Fox.GetY() == maxH - 1)
                    {
                        _Fox.Remove(0f, true);
                    }
                    SetMapCount();
                    sm.Remove(0);
                }
            }
        }

        // This is the same end test used in the fox and eagle routines. With no chicks left, or
        // too few for what is still required, input stays off: the level is won if nothing more is
        // required, otherwise it is lost with code 0. Otherwise input returns, and with two steps
        // left the m_ImgRound2 indicator is shown.
        if (_SmallChickenList.Count < 1||_SmallChickenList.Count < HelpSmallChickenCount)
        {
            IsChickenMove = false;
            this.gameScreen.HidePause();
            if (HelpSmallChickenCount <= 0)
            {
                this.ShowGameWinScreen();
            }
            else
            {
                if (!IsWin)
                {
                    this.gameScreen.ShowOverScreen(0);
                }
            }
        }
        else
        {
            IsChickenMove = true;
            if (_Chicken.ChickenMoveCount == 2)
            {
                m_ImgRound2.enabled = true;
                m_ImgRound1.enabled = false;
            }
        }
    }

    /// <summary>
    /// Out-of-range coordinates and empty slots read 10000. That is above the hen's move limits of
    /// 1 and 2 and is not 0, so off-board cells are never move or spawn targets. Callers pass the
    /// column first and the row second, while the array is indexed row first.
    /// </summary>
    int GetCount(int mx, int my)
    {
        if (mx < 0 || my < 0 || mx >= maxW || my >= maxH) //传进来的数量不在允许范围内
        {
            return 10000;
        }
        if (GameMap == null)
        {
            Application.LoadLevel("Game");
        }
        if (GameMap[my, mx] == null) //把该点的数据级别调整到1以上（且不允许为0，小鸡级别是-1），避免生成石头
        {
            return 10000;
        }
        return GameMap[my, mx].GetCount();
    }
    /// <summary>
    /// Sets the object's logical cell at once, then starts an iTween.moveTo of moveTime seconds,
    /// with no delay, to the cell centre raised a quarter cell, keeping the object's z. The map is
    /// then rebuilt, so the rules see the new position while the sprite is still travelling. The
    /// outcome also depends on the GameObject name set at spawn. "Eagle" hides the round
    /// indicators. "Chicken" clears the highlights and runs FoxMove at once if a fox exists. "Fox"
    /// is removed on reaching an edge after it has eaten.
    /// </summary>
    void ObjectMove(BaseObject obj, float mx, float my, float moveTime, int count = 0)
    {

        if (obj.name == "Eagle")
        {
            m_ImgRound1.enabled = false;
            m_ImgRound2.enabled = false;
        }
        obj.SetXY((int)mx, (int)my);
        float cw = circleWidth / 2;
        if (my % 2 == 1)
        {
            cw = 0;
        }
        Vector3 v3 = new Vector3(mw + mx * circleWidth + cw, mh + my * circleHeight + circleHeight / 4, obj.transform.position.z);
        iTween.moveTo(obj.gameObject, moveTime, 0f, v3);
        SetMapCount();
        if (obj.name == "Chicken")
        {
            ShowChickenMovePoint();
            if (_Fox != null)
            {
                FoxMove();
            }
        }
        if (obj.name == "Fox" && IsFoxEat)
        {
            if (mx == 0 || my == 0 || mx == maxW - 1 || my == maxH - 1)
            {
                _Fox.Remove(0f, true);
                _Fox = null;
            }
        }
    }

    /// <summary>
    /// 小鸡随机移动动作
    /// </summary>
    /// <param name="sm"></param>
    void SmallChickenMove(SmallChicken sm)
    {
        // This runs for each loose chick when an eagle or the fox spawns. With a 10% chance, the
        // chick steps to a random neighbour coded exactly 0, so it never enters the hen's cell, an
        // item's cell or another creature's cell.
        ArrayList moveList = GetSmallChickenMovePoint(sm); //获取小鸡可以移动的点
        float rd = UnityEngine.Random.value;
        if (rd < 0.1) //10%几率移动
        {
            if (moveList.Count > 0) 
            {
                Vector2 vec = (Vector2)moveList[UnityEngine.Random.Range(0, moveList.Count)];
                this.ObjectMove(sm, vec.x, vec.y, ChickenMoveTime);
            }
        }

    }

    /// <summary>
    /// 获取鸡下一步能走的位置
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    ArrayList GetChickenMovePoint(BaseObject obj)
    {
        int count = 1; //代表大于0的正常石头是不能被选中
        if (IsFast)
        {
            count = 2;  //加速的状态
        }
        // This is used for the hen, and also for eagles and the fox, so the current IsFast limit
        // applies to them too. The neighbours are right, up, left and down, plus the two diagonals
        // on the side the row is shifted toward. From (3, 2), an even row, the diagonals are (4,
        // 3) and (4, 1); from (3, 1), an odd row, they are (2, 0) and (2, 2). Update finds a click
        // in this list with IndexOf, so the order does not matter.
        ArrayList moveList = new ArrayList();
        if (GetCount(obj.GetX() + 1, obj.GetY()) < count) //如果右邻位置的数量小于允许的最大值
        {
            Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY());
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX(), obj.GetY() + 1) < count) //上临位置同上
        {
            Vector2 newVec = new Vector2(obj.GetX(), obj.GetY() + 1);
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX() - 1, obj.GetY()) < count) //左临位置同上
        {
            Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY());
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX(), obj.GetY() - 1) < count) //下临位置同上
        {
            Vector2 newVec = new Vector2(obj.GetX(), obj.GetY() - 1);
            moveList.Add(newVec);
        }
        if (obj.GetY() % 2 < 1) //偶数行
        {
            if (GetCount(obj.GetX() + 1, obj.GetY() + 1) < count) //if里的判断方法是一样的，右上角
            {
                Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY() + 1);
                moveList.Add(newVec);
            }
            if (GetCount(obj.GetX() + 1, obj.GetY() - 1) < count) //右下角
            {
                Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY() - 1);
                moveList.Add(newVec);
            }

        }
        else
        {
            if (GetCount(obj.GetX() - 1, obj.GetY() - 1) < count) //左下角
            {
                Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY() - 1);
                moveList.Add(newVec);
            }
            if (GetCount(obj.GetX() - 1, obj.GetY() + 1) < count)//左上角
            {
                Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY() + 1);
                moveList.Add(newVec);
            }
        }
        return moveList; //返回能走的位置
    }

    /// <summary>
    /// 可走点颜色  
    /// </summary>
    /// <param name="move"></param>
    void ShowChickenMovePoint(bool move = false)
    {
        // Uses the same six-neighbour test and limit as GetChickenMovePoint, so the two must
        // change together. Every cell is first uncoloured, then the hen's legal cells get
        // SetColor(move). With move false, as ObjectMove passes it, no cell ends up coloured. A
        // negative GameData.ShowCircleColor skips all of this.
        if (GameData.ShowCircleColor < 0)
        {
            return;
        }

        for (int i = 0; i < maxW; i++)
        {
            for (int j = 0; j < maxH; j++)
            {
                GameMap[i, j].SetColor(false);
            }
        }

        int count = 1;
        if (IsFast)
        {
            count = 2;
        }
        if (GetCount(_Chicken.GetX() + 1, _Chicken.GetY()) < count)
        {
            GameMap[_Chicken.GetY(), _Chicken.GetX() + 1].SetColor(move);
        }
        if (GetCount(_Chicken.GetX(), _Chicken.GetY() + 1) < count)
        {
            GameMap[_Chicken.GetY() + 1, _Chicken.GetX()].SetColor(move);
        }
        if (GetCount(_Chicken.GetX() - 1, _Chicken.GetY()) < count)
        {
            GameMap[_Chicken.GetY(), _Chicken.GetX() - 1].SetColor(move);
        }
        if (GetCount(_Chicken.GetX(), _Chicken.GetY() - 1) < count)
        {
            GameMap[_Chicken.GetY() - 1, _Chicken.GetX()].SetColor(move);
        }
        if (_Chicken.GetY() % 2 < 1)
        {
            if (GetCount(_Chicken.GetX() + 1, _Chicken.GetY() + 1) < count)
            {
                GameMap[_Chicken.GetY() + 1, _Chicken.GetX() + 1].SetColor(move);
            }
            if (GetCount(_Chicken.GetX() + 1, _Chicken.GetY() - 1) < count)
            {
                GameMap[_Chicken.GetY() - 1, _Chicken.GetX() + 1].SetColor(move);
            }

        }
        else
        {
            if (GetCount(_Chicken.GetX() - 1, _Chicken.GetY() - 1) < count)
            {
                GameMap[_Chicken.GetY() - 1, _Chicken.GetX() - 1].SetColor(move);
            }
            if (GetCount(_Chicken.GetX() - 1, _Chicken.GetY() + 1) < count)
            {
                GameMap[_Chicken.GetY() + 1, _Chicken.GetX() - 1].SetColor(move);
            }
        }


    }


    /// <summary>
    /// 点击游戏屏幕内获取可走数据.
    /// </summary>
    /// <returns></returns>
    Vector2 GetClickPoint()
    {
        // The + 0.5 rounds rows to the nearest centre. Columns add 0.5 only on odd rows, because
        // even rows are shifted half a cell right. For example, at scale 1 with mh -3.2, the world
        // point (-0.47, -1.92) gives row floor(2 + 0.5) = 2, which is even, and column
        // floor((-0.47 + 2.71) / 0.64) = floor(3.5) = 3. The result is (row, column), which Update
        // swaps back. Clicks off the board give indices outside 0 to 8.
        Vector2 result;
        Vector3 clickPoint = Input.mousePosition;
        clickPoint = Camera.allCameras[0].ScreenToWorldPoint(clickPoint);
        int y = (int)Mathf.Floor((clickPoint.y - mh) / circleHeight + 0.5f);
        float cw = 0.5f;
        if (y % 2 == 0)
        {
            cw = 0;
        }
        int x = (int)Mathf.Floor((clickPoint.x - mw) / circleWidth + cw);
        result = new Vector2(y, x);
        return result;
    }

    /// <summary>
    /// 获取小鸡能走的位置
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    ArrayList GetSmallChickenMovePoint(BaseObject obj)
    {
        // Uses the same neighbour pattern as GetChickenMovePoint, but accepts only cells coded
        // exactly 0.
        int count = 0; //只有空位可以被选中
        ArrayList moveList = new ArrayList();
        if (GetCount(obj.GetX() + 1, obj.GetY()) == count)
        {
            Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY());
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX(), obj.GetY() + 1) == count)
        {
            Vector2 newVec = new Vector2(obj.GetX(), obj.GetY() + 1);
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX() - 1, obj.GetY()) == count)
        {
            Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY());
            moveList.Add(newVec);
        }
        if (GetCount(obj.GetX(), obj.GetY() - 1) == count)
        {
            Vector2 newVec = new Vector2(obj.GetX(), obj.GetY() - 1);
            moveList.Add(newVec);
        }
        if (obj.GetY() % 2 < 1)
        {
            if (GetCount(obj.GetX() + 1, obj.GetY() + 1) == count)
            {
                Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY() + 1);
                moveList.Add(newVec);
            }
            if (GetCount(obj.GetX() + 1, obj.GetY() - 1) == count)
            {
                Vector2 newVec = new Vector2(obj.GetX() + 1, obj.GetY() - 1);
                moveList.Add(newVec);
            }
        }
        else
        {
            if (GetCount(obj.GetX() - 1, obj.GetY() - 1) == count)
            {
                Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY() - 1);
                moveList.Add(newVec);
            }
            if (GetCount(obj.GetX() - 1, obj.GetY() + 1) == count)
            {
                Vector2 newVec = new Vector2(obj.GetX() - 1, obj.GetY() + 1);
                moveList.Add(newVec);
            }
        }
        return moveList;
    }

    /// <summary>
    /// From level 8 on, a fox may appear in the level, with chance 0.3, rising to 0.5 from level
    /// 20, 0.7 from level 30 and certainty from level 40. Random.Range with int arguments excludes
    /// its upper bound, so FoxRound falls between 2 and 9. For example, at level 25 a draw of 0.42
    /// is within 0.5 and sets a fox for, say, round 6. Below level 8, IsFox stays false.
    /// </summary>
    void IsShowFox()
    {
        if (GameData.Level >= 8)
        {
            float rd = 0.3f;
            if (GameData.Level >= 20)
            {
                rd = 0.5f;
            }
            if (GameData.Level >= 30)
            {
                rd = 0.7f;
            }
            if (GameData.Level >= 40)
            {
                rd = 1f;
            }
            float value = UnityEngine.Random.value;
            if (value <= rd)
            {
                this.IsFox = true;
                this.FoxRound = UnityEngine.Random.Range(2, 10);
            }
        }
    }

    /// <summary>
    ///  Touch to continue 续费和游戏的内置计算
    /// </summary>
    public void OverAddFast()
    {
        // Buys one double-move straight into stock without arming it. GameData.FastCount is
        // updated first and fastCount copies it. Without enough gold, only the buy screen opens.
        // The label and the saved count are refreshed either way.
        if (GameData.gold >= GameData.FastPrice)
        {
            GameData.MinusGold(GameData.FastPrice);
            this.gameScreen.MinusGold();
            GameData.FastCount++;
            fastCount = GameData.FastCount;
        }
        else
        {
            this.gameScreen.ShowBuyScreen();
        }
        if (GameData.FastCount > 0)
        {
            m_NumFast.SetText("X" + GameData.FastCount);
        }
        else
        {
            m_NumFast.SetText("G" + GameData.FastPrice);
        }

        PlayerPrefs.SetInt("FastCount", GameData.FastCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Buys one trap for GameData.ClipCount, and the trap button's own count follows it.
    /// </summary>
    public void OverAddClip()
    {
        if (GameData.gold >= GameData.ClipPrice)
        {
            GameData.ClipCount++;
            addClipCount = GameData.ClipCount;
            GameData.MinusGold(GameData.ClipPrice);
            this.gameScreen.MinusGold();
        }
        else
        {
            this.gameScreen.ShowBuyScreen();
        }
        if (GameData.ClipCount <= 0)
        {
            m_NumClip.SetText("G" + GameData.ClipPrice);
        }
        else
        {
            m_NumClip.SetText("X" + GameData.ClipCount.ToString());
        }

        PlayerPrefs.SetInt("ClipCount", GameData.ClipCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Buys one lightning for GameData.LightningCount, and the lightning button's own count follows
    /// it.
    /// </summary>
    public void OverAddLightning()
    {
        if (GameData.gold >= GameData.LightningPrice)
        {
            GameData.MinusGold(GameData.LightningPrice);
            this.gameScreen.MinusGold();
            GameData.LightningCount++;
            lightningCount = GameData.LightningCount;
        }
        else
        {
            this.gameScreen.ShowBuyScreen();
        }
        if (GameData.LightningCount > 0)
        {
            m_NumLightning.SetText("X" + GameData.LightningCount);
        }
        else
        {
            m_NumLightning.SetText("G" + GameData.LightningPrice);
        }

        PlayerPrefs.SetInt("LightningCount", GameData.LightningCount);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Scale factor for the grid and sprites: 1, unless Start finds a 1.5 aspect screen and sets it
    /// to 1.2. It must be set before CreateGame runs, because every spawn copies it into
    /// localScale, with z set to 0.
    /// </summary>
    float MyScale = 1f;
}
