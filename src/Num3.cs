/*
 * Renders a string of digits and slashes as a row of prefab glyphs. Start saves the object's x and
 * loads eleven prefabs: digits 0 to 9, with slot 10 used for "/". SetText and SetText2 each
 * destroy the glyphs from the last call and instantiate one child per character, one width apart
 * starting at that x. They then move the parent, and so the whole row, by a length-based amount.
 * Both methods need Start to have run first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Num3 : MonoBehaviour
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

	public GameObject m_Num10;

    public float m_NumWidth;

    private ArrayList NumList;

    /// <summary>
    /// The origin x; each call resets the object here before building, so repeated calls start from
    /// the same place.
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
		Nums[10] = m_Num10;
    }

    GameObject[] Nums=new GameObject[11];
    public void SetText(string str)
    {
        Vector3 vec4 = new Vector3(oldX, transform.position.y, transform.position.z);
        transform.position = vec4;
        for (int i = 0; i < NumList.Count; i++)
        {
            Destroy((GameObject)NumList[i]);
        }
        // Destroy removes objects only at the end of the frame, but Clear drops the references
        // now, so this call's glyphs begin a fresh list.
        NumList.Clear();

        for (int i = 0; i < str.Length; i++)
        {
            GameObject g;
            if (str[i].ToString() == "/")
            {	
			    g = GetNumText("10");
            }
            else
            {
                // Only single digits are valid here; any other character makes int.Parse throw
                // before a glyph is created.
                g = GetNumText(str[i].ToString());
            }

            g.transform.SetParent(transform);
            Vector3 vec3 = new Vector3(1, 1, 1);
            Vector3 vec = new Vector3(i * m_NumWidth + oldX, transform.position.y, transform.position.z);
            g.transform.position = vec;
            g.transform.localScale = vec3;
            NumList.Add(g);
        }
        // The shift is width/2 minus the row length. With width 8, origin 0 and "1/2", the glyphs
        // sit at 0, 8 and 16, the parent moves to -20, and they end at -20, -12 and -4.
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
            if (str[i].ToString() == "/")
            {
                g = GetNumText("10");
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
        // This is half of SetText's shift: the same "1/2" example moves by -10, placing the glyphs
        // at -10, -2 and 6.
        Vector3 vec2 = new Vector3((-str.Length * m_NumWidth + m_NumWidth / 2)/2 + oldX, transform.position.y, transform.position.z);
        transform.position = vec2;
    }

    GameObject GetNumText(string str)
    {
        return Instantiate(Nums[int.Parse(str)]);
    }
}
