using System.Collections;
using UnityEngine;

/// <summary>
/// An item button's counter, such as "X3" or "G2". Like Num2.SetText, it builds the text from one
/// prefab per character, digits from m_Num0..m_Num9, X from m_NumX (slot 10) and G from m_NumG
/// (slot 11), then shifts the row so that it ends at the start x.
/// </summary>
public class Num : MonoBehaviour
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

    private float oldX;

    GameObject[] Nums;

    void Start()
    {
        NumList = new ArrayList();
        oldX = transform.position.x;
        Nums = new GameObject[] { m_Num0, m_Num1, m_Num2, m_Num3, m_Num4, m_Num5, m_Num6, m_Num7, m_Num8, m_Num9, m_NumX, m_NumG };
    }

    public void SetText(string str)
    {
        transform.position = new Vector3(oldX, transform.position.y, transform.position.z);
        for (int i = 0; i < NumList.Count; i++)
        {
            Destroy((GameObject)NumList[i]);
        }
        NumList.Clear();

        for (int i = 0; i < str.Length; i++)
        {
            GameObject g = Instantiate(Nums["0123456789XG".IndexOf(str[i])]);
            g.transform.SetParent(transform);
            g.transform.position = new Vector3(i * m_NumWidth + oldX, transform.position.y, transform.position.z);
            g.transform.localScale = new Vector3(1, 1, 1);
            NumList.Add(g);
        }
        transform.position = new Vector3(-str.Length * m_NumWidth + m_NumWidth / 2 + oldX, transform.position.y, transform.position.z);
    }
}
