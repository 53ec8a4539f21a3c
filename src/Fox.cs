/*
 * Drives a fox piece on a maxW by maxH grid: it loops a two-frame sprite animation, shows a stun
 * effect while its hold count is above zero, and picks its next move from a distance map.
 * UpdatePath fills GamePath with step counts to the grid border, and GetMoveVector2 then steps to
 * the lowest-valued free cell among the points from GetPoints. Start must run first, because it
 * allocates GamePath, creates the stun effect and loads the animation frames. Remove ends the
 * animation and destroys the object.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 狐狸
/// </summary>
public class Fox : BaseObject {

    /// <summary>
    /// 最大宽
    /// </summary>
    public int maxW = 9;
    /// <summary>
    /// 最大高
    /// </summary>
    public int maxH = 9;

    /// <summary>
    /// 眩晕
    /// </summary>
    public GameObject StunEffectPrefab;

    private GameObject xuanyun;
    /// <summary>
    /// Indexed [x, y], while the GameMap passed to GetMoveVector2 is indexed [y, x].
    /// </summary>
    public int[,] GamePath;

    private SpriteRenderer m_sprite;


    private int djIndex;
    /// <summary>
    /// Countdown to the next frame; the first swap comes after 0.3 seconds and each later one after
    /// djOldTime, 0.2 seconds.
    /// </summary>
    private float djTime = 0.3f;
    private float djOldTime = 0.2f;
    private int djCount = 2;
    private Sprite[] djSprites;

    private bool IsOver = false;

    /// <summary>
    /// Only stored and returned here; SetHoldCount uses the new value just to show or hide the stun
    /// effect.
    /// </summary>
    private int holdCount = 1;

    void Start() {
        m_sprite = gameObject.GetComponent<SpriteRenderer>();
        GamePath = new int[maxW, maxH];
        xuanyun = Instantiate(StunEffectPrefab);
        // The effect sits 0.4 above the fox with z lowered by 1, and parenting makes it follow the
        // fox.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z - 1.0f);
        Vector3 scale = new Vector3(1, 1, 1);
        xuanyun.transform.position = pos;
        xuanyun.transform.SetParent(transform);
        xuanyun.transform.localScale = scale;
        xuanyun.SetActive(false);
        GetDJSprites();
    }

    void Update() {
        if (!IsOver) {
            // With djCount 2, djIndex runs 1, 0, 1, 0 and so on, one step per expired countdown.
            djTime -= Time.deltaTime;
            if (djTime <= 0) {
                djTime = djOldTime;
                djIndex++;
                if (djIndex >= djCount) {
                    djIndex = 0;
                }
                if (!IsOver) {
                    m_sprite.sprite = djSprites[djIndex];
                }
            }
        }
    }

    void GetDJSprites() {
        djSprites = new Sprite[djCount];
        for (int i = 1; i <= djCount; i++) {
            string name = "hl" + i;
            // Loads textures "hl1" up to "hl" + djCount from Resources and gives each sprite a
            // centred pivot.
            Texture2D tt = Resources.Load(name) as Texture2D;
            Sprite sprite = Sprite.Create(tt, new Rect(0, 0, tt.width, tt.height), new Vector2(0.5f, 0.5f));
            djSprites[i - 1] = sprite;
        }
    }

    /// <summary>
    /// 设置眩晕值
    /// </summary>
    public void SetHoldCount(int h) {
        holdCount = h;
        // The effect is first switched on and then off again for h <= 0, so it ends up visible
        // only for positive values.
        if (!xuanyun.activeSelf) {
            xuanyun.SetActive(true);
        }
        if (h <= 0) {
            xuanyun.SetActive(false);
        }
    }

    /// <summary>
    /// 得到当前眩晕值
    /// </summary>
    public int GetHoldCount() {
        return holdCount;
    }

    /// <summary>
    /// 移除狐狸
    /// </summary>
    public void Remove(float time = 0, bool isClip = false) {

        if (!isClip) {
            // Stops Update from overwriting the sprite that is set just below.
            IsOver = true;
            string name = "hun";
            Texture2D tt = Resources.Load(name) as Texture2D;
            m_sprite.sprite = Sprite.Create(tt, new Rect(0, 0, tt.width, tt.height), new Vector2(0.5f, 0.5f));
            Vector3 pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z);
            Vector3 scale = new Vector3(1.2f, 1.2f, 1.2f);
            Vector3 sc2 = new Vector3(1f, 1f, 1f);

            iTween.moveTo(gameObject, 0.2f, time, pos);
            iTween.scaleTo(gameObject, 0f, 0f, scale);
            iTween.scaleTo(gameObject, 0.2f, time, sc2);
            iTween.fadeTo(gameObject, 0.2f, time, 0.5f);
        } else {
            // A clipped removal skips the effects and is destroyed after 0.2 seconds.
            time = 0;
        }
        // The delay of 0.2 plus time matches the 0.2 and time values passed to the tweens above.
        Destroy(gameObject, 0.2f + time);
    }

    /// <summary>
    /// 更新路径
    /// </summary>
    public void UpdatePath() {
        // Every cell starts at 100, so cells no sweep has reached look far away.
        ResetPath();
        int x = maxW - 1;
        int y = maxH - 1;
        GamePath[x, y] = 0;
        for (int i = x; i >= 0; i--) {
            for (int j = y; j >= 0; j--) {
                // Border cells are the goal at distance 0. An inner cell takes its smallest
                // neighbouring value plus 1, so if GetPoints yields a border cell the value is 1,
                // and one further in it is 2.
                if (i == 0 || j == 0 || i == maxW - 1 || j == maxH - 1) {
                    GamePath[i, j] = 0;
                } else {
                    GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
                }
            }
        }


        // The four sweeps start from different corners so that low values spread inward from every
        // side, not from just one direction.
        x = maxW - 1;
        y = 0;
        GamePath[x, y] = 0;
        for (int i = x; i >= 0; i--) {
            for (int j = y; j < maxH; j++) {
                if (i == 0 || j == 0 || i == maxW - 1 || j == maxH - 1) {
                    GamePath[i, j] = 0;
                } else {
                    GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
                }
            }
        }


        x = 0;
        y = maxH - 1;
        GamePath[x, y] = 0;
        for (int i = x; i < maxW; i++) {
            for (int j = y; j >= 0; j--) {
                if (i == 0 || j == 0 || i == maxW - 1 || j == maxH - 1) {
                    GamePath[i, j] = 0;
                } else {
                    GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
                }
            }
        }

        x = 0;
        y = 0;
        GamePath[x, y] = 0;
        for (int i = x; i < maxW; i++) {
            for (int j = y; j < maxH; j++) {
                if (i == 0 || j == 0 || i == maxW - 1 || j == maxH - 1) {
                    GamePath[i, j] = 0;
                } else {
                    GamePath[i, j] = GetMinCount(GetPoints(i, j)) + 1;
                }
            }
        }
    }




    /// <summary>
    /// 得到下一次移动的位置 Vector2
    /// </summary>
    public Vector2 GetMoveVector2(int mx, int my, Circle[,] GameMap) {
        Vector2 vector2 = new Vector2(-1, -1);
        ArrayList al = GetPoints(mx, my);
        Vector2 tmpV2 = new Vector2();
        // Starts above the reset value of 100, so any free point can be picked even if no sweep
        // has reached it.
        int minCount = 500;
        for (int i = 0; i < al.Count; i++) {
            tmpV2 = (Vector2)al[i];
            // A neighbour is skipped when it holds a stone, the hen, a hunter or the nest; on equal
            // distances the later neighbour wins because the test uses >=.
            if (minCount >= GamePath[(int)tmpV2.x, (int)tmpV2.y] && GameMap[(int)tmpV2.y, (int)tmpV2.x].GetCount() != (int)CircleEnum.X && GameMap[(int)tmpV2.y, (int)tmpV2.x].GetCount() != (int)CircleEnum.P && GameMap[(int)tmpV2.y, (int)tmpV2.x].GetCount() != (int)CircleEnum.N && GameMap[(int)tmpV2.y, (int)tmpV2.x].GetCount() != (int)CircleEnum.O) {
                minCount = GamePath[(int)tmpV2.x, (int)tmpV2.y];
                vector2 = tmpV2;
            }
        }
        // (-1, -1) means no point passed the filter and the fox has nowhere to move.
        if (vector2.x >= 0 && vector2.y >= 0) {
            // The chosen cell is marked as a hunter's, which also stops it being picked again by
            // the filter above.
            GameMap[(int)vector2.y, (int)vector2.x].SetCount((int)CircleEnum.N);
        }
        return vector2;
    }

    /// <summary>
    /// 得到周边点的最小值
    /// </summary>
    private int GetMinCount(ArrayList al) {
        if (al.Count < 1) {
            // With no points the cell counts as unreachable, using the same 100 as ResetPath.
            return 100;
        }
        Vector2 vector2 = (Vector2)al[0];
        int value = GamePath[(int)vector2.x, (int)vector2.y];
        for (int i = 1; i < al.Count; i++) {
            vector2 = (Vector2)al[i];
            if (value > GamePath[(int)vector2.x, (int)vector2.y]) {
                value = GamePath[(int)vector2.x, (int)vector2.y];
            }
        }
        return value;
    }

    /// <summary>
    /// 重置路径
    /// </summary>
    private void ResetPath() {
        for (int i = 0; i < maxW; i++) {
            for (int j = 0; j < maxH; j++) {
                GamePath[i, j] = 100;
            }
        }
    }
}
