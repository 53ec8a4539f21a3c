using System.Collections;
using UnityEngine;

/// <summary>
/// A piece on the 9x9 board: its cell (column x, row y) and its cell code.
/// </summary>
public class BaseObject : MonoBehaviour
{
    private int m_X;
    private int m_Y;
    private int m_Count;
    private int m_MaxW = 9;
    private int m_MaxH = 9;

    public int GetX()
    {
        return m_X;
    }

    public int GetY()
    {
        return m_Y;
    }

    public void SetXY(int x, int y)
    {
        m_X = x;
        m_Y = y;
    }

    public int GetCount()
    {
        return m_Count;
    }

    public void SetCount(int c)
    {
        m_Count = c;
    }

    /// <summary>
    /// The in-board hex neighbours of (x, y) as Vector2(column, row), in the order of
    /// Game.GetChickenMovePoint: right, up, left, down, then (x+1, y+1) and (x+1, y-1) on even rows,
    /// (x-1, y-1) and (x-1, y+1) on odd rows.
    /// </summary>
    public ArrayList GetPoints(int x, int y)
    {
        int side = 1;
        if (y % 2 == 1)
        {
            side = -1;
        }
        int[,] steps = new int[,] { { 1, 0 }, { 0, 1 }, { -1, 0 }, { 0, -1 }, { side, side }, { side, -side } };
        ArrayList points = new ArrayList();
        for (int i = 0; i < steps.GetLength(0); i++)
        {
            int px = x + steps[i, 0];
            int py = y + steps[i, 1];
            if (px >= 0 && py >= 0 && px < m_MaxW && py < m_MaxH)
            {
                points.Add(new Vector2(px, py));
            }
        }
        return points;
    }
}
