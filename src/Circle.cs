using UnityEngine;

/// <summary>
/// A board tile: its cell code, and a highlight for the cells the hen may move to.
/// </summary>
public class Circle : BaseObject
{
    /// <summary>
    /// Lights the tile when move is true and makes it plain when false. The renderer is looked up on
    /// each call, because Game calls this before the tile's Start runs.
    /// </summary>
    public void SetColor(bool move)
    {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (move)
        {
            sprite.color = new Color(0.6f, 1f, 0.6f, 1f);
        }
        else
        {
            sprite.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
