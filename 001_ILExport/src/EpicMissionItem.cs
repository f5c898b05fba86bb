/*
 * Shows one epic-chapter mission as a list row. Create instantiates the prefab under a parent, and
 * SetData picks the alternating background and assigns Mission, whose setter redraws the
 * description and silver count and then the row state. UpdateState can also be called on its own
 * to re-derive which markers and buttons are visible from the chapter's CheckMission result and
 * the mission's IsCompleted.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class EpicMissionItem : MonoBehaviour
{
    [SerializeField]
    [Header("顺序，单数背景")]
    private GameObject m_longBgObj = null;

    [Header("顺序，双数背景")]
    [SerializeField]
    private GameObject m_shortBgObj = null;

    [Header("完成选择状态")]
    [SerializeField]
    private GameObject m_choosed = null;
    
    [Header("任务描述")]
    [SerializeField]
    private UIText m_desc = null;
    
    [SerializeField]
    [Header("前往按钮")]
    private GameObject m_goObj = null;
    
    [SerializeField]
    [Header("领取按钮")]
    private GameObject m_reciveObj = null;

    [Header("完成提示")]
    [SerializeField]
    private GameObject m_tipObj = null;
    
    [Header("银币数量")]
    [SerializeField]
    private UIText m_sliverCount = null;

    [Header("银币对象")]
    [SerializeField]
    private GameObject m_sliverObj = null;

    
    
    /// <summary>
    /// 任务对象
    /// </summary>
    private Mission mission = null;

    public Mission Mission
    {
        get { return mission; }
        set
        {
            mission = value;
            // Setting the property redraws the row at once; UpdateDisplay dereferences the
            // mission, so a null value would throw here.
            UpdateDisplay();
        }
    }

    private void SetData(Mission mission, bool longBg)
    {
        m_longBgObj.SetActive(longBg);
        m_shortBgObj.SetActive(!longBg);
        Mission = mission;
    }

    private void UpdateDisplay()
    {
        m_desc.text = Language.Trans("##8760", Mission.Name, Mission.Value , mission.t_count );
        m_sliverCount.text = mission.sliver.ToString();
        
        UpdateState();

    }

    /// <summary>
    /// If CheckMission returns true, the choosed mark and tip show and the go, receive and silver
    /// objects hide. If it returns false, completed shows choosed, receive and silver, and not
    /// completed shows go and silver.
    /// </summary>
    public void UpdateState()
    {
        bool Choosed = Player.Instance.EpicMissionMgr.Chapter.CheckMission(mission);
        bool isCompleted = Mission.IsCompleted;
        m_desc.text = Language.Trans("##8760", Mission.Name, Mission.Value, mission.t_count);
        m_choosed.SetActive(Choosed || isCompleted);
        m_goObj.SetActive(!Choosed && !isCompleted);
        m_reciveObj.SetActive(!Choosed && isCompleted);
        m_sliverObj.SetActive(!Choosed);
        m_tipObj.SetActive(Choosed);
    }

    public void OnClick()
    {
        mission.Go();
    }

    public void OnClickRecive()
    {
        new RqtReciveEpicMissionReward(mission).Exec();
    }

    /// <summary>
    /// Loads the prefab synchronously under parent; longBg true activates the long background,
    /// false the short one.
    /// </summary>
    public static EpicMissionItem Create(Transform parent, Mission mission , bool longBg)
    {
        var itemObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/EpicMission/EpicMissionItem.prefab", parent);
        EpicMissionItem item = itemObj.GetComponent<EpicMissionItem>();
        item.SetData(mission, longBg);
        return item;
    }

}
