/*
 * Spells a string as a row of instantiated prefab glyphs. Start saves the object's x and fills a
 * table with the digit prefabs 0 to 9 plus X and G. SetText and SetText2 each destroy the previous
 * glyphs and lay out one child per character, one width apart from that x. Each then moves the
 * parent so the whole row follows it; the two methods differ only in that final shift. Start must
 * run before either method, because both use the list it creates.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Num2 : MonoBehaviour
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
    public GameObject m_NumX;
    public GameObject m_NumG;

    public float m_NumWidth;

    private ArrayList NumList;

    /// <summary>
    /// The x saved at Start. Every call first moves the object back here, so shifts from earlier
    /// calls never add up.
    /// </summary>
    private float oldX;

    void Start()
    {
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
        Nums[10] = m_NumX;
        Nums[11] = m_NumG;
    }

     GameObject[] Nums=new GameObject[12];
    public void SetText(string str)
    {
        Vector3 vec4 = new Vector3(oldX, transform.position.y, transform.position.z);
        transform.position = vec4;
        for (int i = 0; i < NumList.Count; i++)
        {
            Destroy((GameObject)NumList[i]);
        }
        NumList.Clear();

        for (int i = 0; i < str.Length; i++)
        {
            GameObject g;
            if (str[i].ToString() == "X")
            {
                // X maps to slot 10, G to slot 11.
                g = GetNumText("10");
            }
            else if (str[i].ToString() == "G")
            {
                g = GetNumText("11");
            }
            else
            {
                // Any other character must be one digit. int.Parse throws FormatException
                // otherwise, and "0" to "9" index prefab slots 0 to 9.
                g = GetNumText(str[i].ToString());
            }

            g.transform.SetParent(transform);
            Vector3 vec3 = new Vector3(1, 1, 1);
            // The glyph is positioned in world space and, as a child, moves with the parent when
            // it is shifted below.
            Vector3 vec = new Vector3(i * m_NumWidth + oldX, transform.position.y, transform.position.z);
            g.transform.position = vec;
            g.transform.localScale = vec3;
            NumList.Add(g);
        }
        // With width 10, origin 0 and "123", the glyphs start at 0, 10 and 20. The parent then
        // moves to -30 + 5 = -25, leaving them at -25, -15 and -5, so the last glyph's centre sits
        // half a width before the origin.
        Vector3 vec2 = new Vector3(-str.Length * m_NumWidth + m_NumWidth / 2 + oldX, transform.position.y, transform.position.z);
        transform.position = vec2;
    }

    public void SetText2(string str)
    {
        Vector3 vec4 = new Vector3(oldX, transform.position.y, transform.position.z);
        transform.position = vec4;
        for (int i = 0; i < NumList.Count; i++)
        {
            Destroy((GameObject)NumList[i]);
        }
        NumList.Clear();

        for (int i = 0; i < str.Length; i++)
        {
            GameObject g;
            if (str[i].ToString() == "X")
            {
                g = GetNumText("10");
            }
            else if (str[i].ToString() == "G")
            {
                g = GetNumText("11");
            }
            else
            {
                g = GetNumText(str[i].ToString());
            }

            g.transform.SetParent(transform);
            Vector3 vec3 = new Vector3(1, 1, 1);
            Vector3 vec = new Vector3(i * m_NumWidth + oldX, transform.position.y, transform.position.z);
            g.transform.position = vec;
            g.transform.localScale = vec3;
            NumList.Add(g);
        }
        // This is half of SetText's shift. For the same "123" example the shift is -12.5, so the
        // glyphs land at -12.5, -2.5 and 7.5 around the origin.
        Vector3 vec2 = new Vector3((-str.Length * m_NumWidth + m_NumWidth / 2) /2 + oldX, transform.position.y, transform.position.z);
        transform.position = vec2;
    }

    GameObject GetNumText(string str)
    {
        return Instantiate(Nums[int.Parse(str)]);
    }
}
