// Small replacement for iTween, not iTween itself: a component that tweens a position, scale or alpha linearly.
using UnityEngine;

/// <summary>
/// Each static call adds a fresh tween component; once its delay has passed, the component reads
/// the current value, sets a linear blend towards the target every frame and destroys itself when
/// the blend reaches 1.
/// </summary>
public class iTween : MonoBehaviour
{
    private int m_kind;
    private float m_start;
    private float m_time;
    private float m_delay;
    private bool m_running;
    private Vector3 m_from;
    private Vector3 m_to;

    public static void moveTo(GameObject target, float time, float delay, Vector3 position) => Add(target, 0, time, delay, position);

    public static void scaleTo(GameObject target, float time, float delay, Vector3 scale) => Add(target, 1, time, delay, scale);

    /// <summary>Fades the SpriteRenderer's colour alpha.</summary>
    public static void fadeTo(GameObject target, float time, float delay, float alpha) => Add(target, 2, time, delay, new Vector3(alpha, 0, 0));

    static void Add(GameObject target, int kind, float time, float delay, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_time = time;
        tween.m_delay = delay;
        tween.m_to = to;
        tween.m_start = Time.time;
    }

    /// <summary>Once the delay has passed, goes from the value it has then to the target over time, then removes itself.</summary>
    void Update()
    {
        float elapsed = Time.time - m_start - m_delay;
        if (elapsed < 0)
        {
            return;
        }
        if (!m_running)
        {
            m_running = true;
            m_from = Get();
        }
        float k = m_time <= 0 || elapsed >= m_time ? 1 : elapsed / m_time;
        Set(new Vector3(m_from.x + (m_to.x - m_from.x) * k, m_from.y + (m_to.y - m_from.y) * k, m_from.z + (m_to.z - m_from.z) * k));
        if (k >= 1)
        {
            Destroy(this);
        }
    }

    Vector3 Get()
    {
        if (m_kind == 0)
        {
            return transform.position;
        }
        if (m_kind == 1)
        {
            return transform.localScale;
        }
        return new Vector3(GetComponent<SpriteRenderer>().color.a, 0, 0);
    }

    void Set(Vector3 value)
    {
        if (m_kind == 0)
        {
            transform.position = value;
        }
        else if (m_kind == 1)
        {
            transform.localScale = value;
        }
        else
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            Color c = sprite.color;
            sprite.color = new Color(c.r, c.g, c.b, value.x);
        }
    }
}
