/*
 * Stores a display-icon data object and forwards it to the serialized AwardIcon whenever a
 * different, non-null value is assigned.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MapNpcPropItem : MonoBehaviour
{

    [SerializeField]
    private AwardIcon awardIcon = null;

    private IDataDisplayIcon m_data = null;
    void Start()
    {
    }

    public IDataDisplayIcon Award
    {
        set
        {
            if (m_data == value)
            {
                return;
            }
            m_data = value;
            // Assigning null clears the stored data without calling UpdateData, so the icon keeps
            // showing its last award.
            if (m_data != null)
            {
                UpdateData();
            }
        }
        get
        {
            return m_data;
        }
    }

    public void UpdateData()
    {
        awardIcon.Award = m_data;
    }


    void Update()
    {

    }
}
