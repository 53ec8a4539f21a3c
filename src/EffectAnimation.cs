using UnityEngine;

/// <summary>
/// One-shot sparkle: shows 15 frames from "Animal/tx1".."Animal/tx15" at 0.05 s each, then destroys
/// its GameObject.
/// </summary>
public class EffectAnimation : MonoBehaviour
{
    private SpriteRenderer m_sprite;
    protected Sprite[] delSprite = null;
    protected float delTime = 0.05f;
    private int m_frame = 0;
    private int max = 15;
    // Start is called before the first frame update
    void Start()
    {
        m_sprite = this.gameObject.GetComponent<SpriteRenderer>();
        m_sprite.sortingOrder = -1;
        delSprite = new Sprite[max];
        for (int i = 1; i <= max; i++)
        {
            string str = "Animal/tx" + i;
            Texture2D NA = Resources.Load(str) as Texture2D;
            delSprite[i - 1] = Sprite.Create(NA, new Rect(0, 0, NA.width, NA.height), new Vector2(0.5f, 0.5f));
        }
        m_sprite.sprite = delSprite[0];
    }

    // Update is called once per frame
    void Update()
    {
        delTime -= Time.deltaTime;
        if (delTime <= 0)
        {
            // Start shows the first frame, so each step moves on to the next one; after the last,
            // the sparkle is removed.
            m_frame++;
            if (m_frame >= max)
            {
                Destroy(this.gameObject);
                return;
            }
            m_sprite.sprite = delSprite[m_frame];
            delTime = 0.05f;
        }
    }
}
