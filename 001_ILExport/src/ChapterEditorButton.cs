/*
 * Holds one ChapterUnitEditor entry for an editor button. Setting Data also shows the entry's name
 * on the child named "Text".
 */
using UnityEngine;
using UnityEngine.UI;


public class ChapterEditorButton : MonoBehaviour
{
    public byte status;

    protected ChapterUnitEditor m_data;
    public ChapterUnitEditor Data
    {
        get
        {
            return m_data;
        }

        set
        {
            m_data = value;

            transform.Find("Text").GetComponent<Text>().text = m_data.name;
        }
    }

   
}
