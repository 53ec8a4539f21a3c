/*
 * Animates a small chicken sprite and works out step counts across a maxW by maxH grid to pick its
 * next move. Start loads two looping two-frame sets. Update plays one set while IsFollow is true
 * and the other while it is false. UpdatePath fills GamePath with counts spreading out from the
 * cell given by GetX and GetY. GetMoveVector2 then reads those counts to choose among the points
 * GetPoints returns.
 */
using System.Collections;
using UnityEngine;
using System;
public class SmallChicken : BaseObject
{
    private SpriteRenderer m_sprite;
    private int kqIndex=0;
    private int gsIndex=0;
    public bool IsFollow=false;
    private Sprite[] kqSprites = null;
    private Sprite[] gsSprites = null;
    private float kqTime = 0.3f;
    private float gsTime = 0.3f;
    private float kqOldTime = 0.2f;
    private float gsOldTime = 0.5f;
    private int kqCount = 2;
    private int gsCount = 2;
    public int maxW=9;
    public int maxH=9;
    public int[,] GamePath=null;
    // Start is called before the first frame update
    void Start()
    {
        // The starting timers overwrite both periods here, so each animation steps every 0.3
        // seconds, not 0.2 or 0.5.
        kqOldTime = kqTime;
        gsOldTime = gsTime;
        m_sprite = this.gameObject.GetComponent<SpriteRenderer>();
        // GamePath is indexed [x, y], while GameMap in GetMoveVector2 is indexed the other way
        // round, [y, x].
        GamePath = new int[maxW, maxH];
        kqSprites = new Sprite[kqCount];
        for (int i = 1; i <= kqCount; i++)
        {
            string str = "sm/kq" + i;
            Texture2D NA = Resources.Load(str) as Texture2D;
            Sprite s = Sprite.Create(NA, new Rect(0, 0, NA.width, NA.height), new Vector2(0.5f, 0.5f));
            kqSprites[i - 1] = s;
        }
        gsSprites = new Sprite[gsCount];
        for (int i = 1; i <= gsCount; i++)
        {
            string str = "sm/gs" + i;
            Texture2D NA = Resources.Load(str) as Texture2D;
            Sprite s = Sprite.Create(NA, new Rect(0, 0, NA.width, NA.height), new Vector2(0.5f, 0.5f));
            gsSprites[i - 1] = s;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch counts down its own timer and wraps its own index, so with two frames the
        // sprite alternates 0, 1, 0 and so on.
        if (IsFollow)
        {
            gsTime -= Time.deltaTime;
            if (gsTime <= 0)
            {
                gsTime = gsOldTime;
                gsIndex++;
                if (gsIndex >= gsCount)
                {
                    gsIndex = 0;
                }
                m_sprite.sprite = gsSprites[gsIndex];
            }
        }
        else
        {
            kqTime -= Time.deltaTime;
            if (kqTime <= 0)
            {
                kqTime = kqOldTime;
                kqIndex++;
                if (kqIndex >= kqCount)
                {
                    kqIndex = 0;
                }
                m_sprite.sprite = kqSprites[kqIndex];
            }
        }
    }
    public void Remove(float time = 0)
    {
        // time is the delay in seconds before the object is destroyed.
        Destroy(this.gameObject, time);
    }
	
	public void SetIsFollow(bool follow)
    {
        IsFollow = follow;
        // Zeroing both timers makes the next Update change frame at once in whichever animation
        // now applies.
        gsTime = 0;
        kqTime = 0;
    }
	
    public void SetOrientation(int mx, int my)
    {

    }
    public void UpdatePath()
    {
        // Every cell starts at 50, so cells the sweeps have not reached yet count as far away.
        ResetPath();
        int landX = GetX();
        int landY = GetY();
        GamePath[landX, landY] = 0;

        // Four sweeps cover the quadrants around the start cell, each moving outward from it. Each
        // cell becomes the smallest GamePath value among its GetPoints plus one: a point at 0
        // gives 1, and points all still at 50 give 51.
        for (int i = landX; i >= 0; i--)
        {
            for (int j = landY; j >= 0; j--)
            {
                if (i == landX && j == landY)
                {
                    GamePath[landX, landY] = 0;
                    continue;
                }
                GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
            }
        }

        for (int i = landX; i >= 0; i--)
        {
            for (int j = landY;j < maxH; j++)
            {
                if (i == landX && j == landY)
                {
                    GamePath[landX, landY] = 0;
                    continue;
                }
                GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
            }
        }


        for (int i = landX; i < maxW; i++)
        {
            for (int j = landY; j >= 0; j--)
            {
                if (i == landX && j == landY)
                {
                    GamePath[landX, landY] = 0;
                    continue;
                }
                GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
            }
        }


        for (int i = landX; i < maxW; i++)
        {
            for (int j = landY; j < maxH; j++)
            {
                if (i == landX && j == landY)
                {
                    GamePath[landX, landY] = 0;
                    continue;
                }
                GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
            }
        }
    }
    public Vector2 GetMoveVector2(int mx, int my, Circle[,] GameMap)
    {
        Vector2 point = new Vector2();
        // Keeps the candidate with the lowest GamePath value. Because the test uses >=, a tie goes
        // to the later candidate, and if none passes, the (0, 0) default is returned.
        ArrayList tmp = GetPoints(mx, my);
        Vector2 vec = new Vector2();
        int tmpCount = 10000;
        for (int i = 0; i < tmp.Count; i++)
        {
            vec = (Vector2)tmp[i];
            int count = GameMap[(int)vec.y, (int)vec.x].GetCount();
            // Candidates whose map count equals CircleEnum X, P, N or O are never chosen.
            if (tmpCount >= GamePath[(int)vec.x, (int)vec.y] && count != (int)CircleEnum.X && count != (int)CircleEnum.P &&
                  count != (int)CircleEnum.N && count != (int)CircleEnum.O)
            {
                tmpCount = GamePath[(int)vec.x, (int)vec.y];

                point = vec;
            }
        }
        return point;
    }
    public int GetMoveCount(Vector2 vec)
    {
        return GamePath[(int)vec.x, (int)vec.y];
    }
    int GetMinCount(ArrayList al)
    {
        // An empty point list yields 100, so that cell ends at 101, above the reset value of 50.
        if (al.Count < 1)
        {
            return 100;
        }

        Vector2 tmpVec = (Vector2)al[0];
        int tmpCount = GamePath[(int)tmpVec.x, (int)tmpVec.y];
        for (int i = 1; i < al.Count; i++)
        {
            tmpVec = (Vector2)al[i];
            if (tmpCount > GamePath[(int)tmpVec.x, (int)tmpVec.y])
            {
                tmpCount = GamePath[(int)tmpVec.x, (int)tmpVec.y];
            }
        }
        return tmpCount;
    }
    void ResetPath()
    {
        for (int i = 0; i < maxW; i++)
        {
            for (int j = 0; j < maxH; j++)
            {
                GamePath[i, j] = 50;
            }
        }
    }
}
