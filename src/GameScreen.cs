using UnityEngine;

/// <summary>
/// The level's UI: the pause, over, win and buy panels, the first-time tips, the item buttons'
/// highlights and the gold shown. It sets GameData.State: 1 while playing, 0 paused, 2 over.
/// </summary>
public class GameScreen : MonoBehaviour
{
    public GameObject m_PauseScreen;
    /// <summary>
    /// One per over reason: 0 too few chicks left, 1 no move left, 2 caught in a trap.
    /// </summary>
    public GameObject[] m_OverScreens = new GameObject[3];
    public WinScreen m_WinScreen;
    public GameObject m_BuyScreen;
    /// <summary>
    /// 第一次清除石头的小提示
    /// </summary>
    public GameObject m_UseCZ;
    /// <summary>
    /// 第一次夹子的小提示
    /// </summary>
    public GameObject m_UseClip;
    /// <summary>
    /// The item buttons' highlights. A button's press flips its own, and Game flips it back when the
    /// mode ends or fails to open.
    /// </summary>
    public GameObject m_HinderSelect;
    public GameObject m_ClearHinderSelect;
    public GameObject m_ClipSelect;
    public GameObject m_FastSelect;
    public Num m_NumGold;

    void Start()
    {
        GameData.State = 1;
        //等待数字初始化完毕
        Invoke("MinusGold", 0.01f);
    }

    /// <summary>
    /// Shows the gold that GameData holds now.
    /// </summary>
    public void MinusGold()
    {
        m_NumGold.SetText(GameData.gold.ToString());
    }

    public void ShowBuyScreen()
    {
        m_BuyScreen.SetActive(true);
    }

    public void Hinder()
    {
        Flip(m_HinderSelect);
    }

    public void ClearHinder()
    {
        Flip(m_ClearHinderSelect);
    }

    public void Clip()
    {
        Flip(m_ClipSelect);
    }

    public void OverFast()
    {
        Flip(m_FastSelect);
    }

    void Flip(GameObject select)
    {
        select.SetActive(!select.activeSelf);
    }

    public void ShowPause()
    {
        m_PauseScreen.SetActive(true);
        GameData.State = 0;
    }

    public void HidePause()
    {
        m_PauseScreen.SetActive(false);
        GameData.State = 1;
    }

    public void ShowOverScreen(int type)
    {
        m_OverScreens[type].SetActive(true);
        GameData.State = 2;
    }

    /// <summary>
    /// Shows "rescued/target", spins the item roulette and adds the gold it shows, rescued minus
    /// target.
    /// </summary>
    public void ShowWinScreen(int helpCount, int count)
    {
        GameData.State = 2;
        m_WinScreen.gameObject.SetActive(true);
        m_WinScreen.SetHelpNum(helpCount, count);
        m_WinScreen.SetImageSelect();
        GameData.AddGold(helpCount - count);
        MinusGold();
    }

    public void ShowUseCZ(Vector3 pos)
    {
        m_UseCZ.transform.position = pos;
        m_UseCZ.SetActive(true);
    }

    public void ShowUseClip(Vector3 pos)
    {
        m_UseClip.transform.position = pos;
        m_UseClip.SetActive(true);
    }
}
