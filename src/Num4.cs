/*
 * Renders a string as prefab glyphs and switches to a second digit set after a slash. Start saves
 * the object's x and fills a 22-slot table. SetText destroys the previous glyphs and creates one
 * child per character, one width apart from that x. It then moves the parent by width/2 minus the
 * row length, so the children follow.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Num4 : MonoBehaviour
{
    public GameObject m_Num0;
    public GameObject m_Num1;
    public GameObject m_Num2;
    public GameObject m_Num3;
    public GameObject m_Num4;
    public GameObject m_Num5;
    public GameObject m_Num6;
    public GameObject m_Num7;
    public GameObject m_Num8;
    public GameObject m_Num9;
    public GameObject m_NumG;
    public GameObject m_NumX;

    public GameObject AltDigitPrefab1;
    public GameObject AltDigitPrefab2;
    public GameObject AltDigitPrefab3;
    public GameObject AltDigitPrefab4;
    public GameObject AltDigitPrefab5;
    public GameObject AltDigitPrefab6;
    public GameObject AltDigitPrefab7;
    public GameObject AltDigitPrefab8;
    public GameObject AltDigitPrefab9;
    public GameObject AltDigitPrefab0;
    public float m_NumWidth;

    private ArrayList NumList;

    private float oldX;

    void Start()
    {
        // SetText may have run Start already; the engine's own call then keeps that list and origin.
        if (NumList != null)
        {
            return;
        }
        NumList = new ArrayList();

        oldX = transform.position.x;
        Nums[0] = m_Num0;
        Nums[1] = m_Num1;
        Nums[2] = m_Num2;
        Nums[3] = m_Num3;
        Nums[4] = m_Num4;
        Nums[5] = m_Num5;
        Nums[6] = m_Num6;
        Nums[7] = m_Num7;
        Nums[8] = m_Num8;
        Nums[9] = m_Num9;

        Nums[10] = AltDigitPrefab0;
        Nums[11] = AltDigitPrefab1;
        Nums[12] = AltDigitPrefab2;
        Nums[13] = AltDigitPrefab3;
        Nums[14] = AltDigitPrefab4;
        Nums[15] = AltDigitPrefab5;
        Nums[16] = AltDigitPrefab6;
        Nums[17] = AltDigitPrefab7;
        Nums[18] = AltDigitPrefab8;
        Nums[19] = AltDigitPrefab9;
        Nums[20] = m_NumG;
        Nums[21] = m_NumX;
    }

    /// <summary>
    /// Slots 0 to 9 hold the main digits and slots 10 to 19 the Alt digits, with Alt digit d at 10
    /// + d. Slot 20 is m_NumG and slot 21 is m_NumX.
    /// </summary>
    GameObject[] Nums = new GameObject[22];
    public void SetText(string str)
    {
        // Lets SetText run before Start, which sets up the list and the origin x.
        if (NumList == null)
        {
            Start();
        }
        Vector3 vec4 = new Vector3(oldX, transform.position.y, transform.position.z);
        transform.position = vec4;
        for (int i = 0; i < NumList.Count; i++)
        {
            Destroy((GameObject)NumList[i]);
        }
        NumList.Clear();
        // This is the digit-set offset. It starts at 0 on each call and becomes 10 once a "/" is
        // met.
        int o = 0;
        float p = 0;
        for (int i = 0; i < str.Length; i++)
        {
            GameObject g;
            if (str[i].ToString() == "X")
            {
                g = GetNumText(21);
            }
            else if (str[i].ToString() == "/")
            {
                // The switch lasts for the rest of the string. The "/" itself shows the prefab in
                // slot 20, which comes from m_NumG.
                o = 10;
                g = GetNumText(20);
            }
            else
            {
                // For "12/34", 1 and 2 use slots 1 and 2, "/" uses slot 20, and 3 and 4 use slots
                // 13 and 14. Non-digit characters other than X and "/" make int.Parse throw.
                g = GetNumText(int.Parse(str[i].ToString())+o);
            }

            g.transform.SetParent(transform);
            Vector3 vec3 = new Vector3(1, 1, 1);
            Vector3 vec = new Vector3(i * m_NumWidth + oldX, transform.position.y + p, transform.position.z);
            g.transform.position = vec;
            g.transform.localScale = vec3;
            NumList.Add(g);
        }
        // With width 10, origin 0 and a five-character string, the parent moves to -45, so the
        // last glyph's centre ends at -5.
        Vector3 vec2 = new Vector3(-str.Length * m_NumWidth + m_NumWidth / 2 + oldX, transform.position.y, transform.position.z );
        transform.position = vec2;
    }

    GameObject GetNumText(int i)
    {

        return Instantiate(Nums[i]);

    }
}
