using System.Collections;
using UnityEngine;

/// <summary>
/// The hen. The chicks that follow her are kept in SmallChickenList, nearest first.
/// </summary>
public class Chicken : BaseObject
{
    /// <summary>
    /// 每回合可走的步数
    /// </summary>
    public int MoveCount = 1;
    /// <summary>
    /// 本回合还能走的步数
    /// </summary>
    public int ChickenMoveCount = 1;
    /// <summary>
    /// 跟着走的小鸡
    /// </summary>
    public ArrayList SmallChickenList = new ArrayList();

    private float m_MoveTime = 0.2f;

    /// <summary>
    /// Called before the hen moves: each follower steps into the cell and position that the piece
    /// ahead of it held, the first one into the hen's. The line is walked from its end, so each
    /// follower reads the cell ahead before that piece leaves it.
    /// </summary>
    public void Move()
    {
        for (int i = SmallChickenList.Count - 1; i >= 0; i--)
        {
            BaseObject ahead = this;
            if (i > 0)
            {
                ahead = SmallChickenList[i - 1] as BaseObject;
            }
            SmallChicken sm = SmallChickenList[i] as SmallChicken;
            sm.SetXY(ahead.GetX(), ahead.GetY());
            Vector3 pos = new Vector3(ahead.transform.position.x, ahead.transform.position.y, sm.transform.position.z);
            iTween.moveTo(sm.gameObject, m_MoveTime, 0f, pos);
        }
    }

    /// <summary>
    /// The chick has just taken the hen's old cell, so it goes to the front of the line.
    /// </summary>
    public void AddSmallChicken(SmallChicken sm)
    {
        SmallChickenList.Insert(0, sm);
    }

    public void KillSmallChicken(SmallChicken sm)
    {
        SmallChickenList.Remove(sm);
    }

    /// <summary>
    /// Faces the sprite toward column mx: flipped when it lies to the right.
    /// </summary>
    public void SetOrientation(int mx, int my)
    {
        if (mx != GetX())
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = mx > GetX();
        }
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
}
