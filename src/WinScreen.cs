/*
 * Shows help and gold counts and animates a random pick of one of three rewards. MoveSelect moves
 * a selector every 0.1 seconds until it stops on the target slot and adds one to a GameData
 * counter.
 */
using UnityEngine.UI;
using UnityEngine;

public class WinScreen : MonoBehaviour
{
    public Image m_ImageSelect=null;
    public Num4 m_HelpNum = null;
    public Num4 m_GlodNum = null;
    /// <summary>
    /// Slots 1 to 3 use these x positions, and MoveSelect never reads index 0.
    /// </summary>
    private float[] selectX = new float[] { 1f, -1.37f, 0f, 1.37f };
    int select = 0;
    int index = 0;
    int m_index = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SetHelpNum(int hc, int c)
    {
        m_HelpNum.SetText(hc + "/" + c);
        m_GlodNum.SetText("X" + (hc - c));
    }
    public void SetImageSelect()
    {
        // Random.Range with ints leaves out the upper bound, so select is 1 to 3 and index is 8 to
        // 11.
        select = Random.Range(1, 4);
        index = Random.Range(8, 12);
        Debug.Log(select + string.Empty + index);

        Invoke("MoveSelect", 0.1f);


    }
    void MoveSelect()
    {
        index--;
        m_index++;
        // m_index is never reset, so tmp cycles 1, 2, 3 across picks. From a fresh start with
        // index 8, the ninth call is the first below 0 and lands on slot 3, since 9 % 3 = 0.
        int tmp = m_index % 3;
        if (tmp == 0)
        {
            tmp = 3;
        }
        if (index < 0 && tmp == select)
        {
            if (select == 1)
            {
                GameData.ClipCount++;
            }
            else if (select == 2)
            {
                GameData.FastCount++;
            }
            else if (select == 3)
            {
                GameData.LightningCount++;
            }
        }
        else
        {
            Invoke("MoveSelect", 0.1f);
        }
        Vector3 vec = new Vector3(selectX[tmp], m_ImageSelect.transform.position.y, m_ImageSelect.transform.position.z);
        m_ImageSelect.transform.position = vec;
    }
}
