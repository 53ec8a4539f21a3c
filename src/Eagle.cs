using UnityEngine;

/// <summary>
/// 老鹰: hunts the chicks; while its hold count is above 0 it is stunned and skips its turn.
/// </summary>
public class Eagle : BaseObject
{
    private int m_HoldCount = 0;

    /// <summary>
    /// 得到当前眩晕值
    /// </summary>
    public int GetHoldCount()
    {
        return m_HoldCount;
    }

    /// <summary>
    /// 设置眩晕值
    /// </summary>
    public void SetHoldCount(int h)
    {
        m_HoldCount = h;
    }

    /// <summary>
    /// 移除老鹰
    /// </summary>
    public void Remove(float time)
    {
        Destroy(gameObject, time);
    }
}
