/*
 * Builds one reward cell from a display-icon award and styles it by a numeric award type. Create
 * sets the type before assigning the award, because the property setter immediately runs
 * UpdateInfo, which reads that type. Assigning the award again later re-renders the cell with
 * whatever type is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapMiracleRewardItem : MonoBehaviour
{
    [SerializeField]
    protected AwardIcon icon = null;
    [SerializeField]
    protected Text num = null;
    [SerializeField]
    protected GameObject HonorReward = null;
    [SerializeField]
    protected GameObject Reward = null;
    [SerializeField]
    protected Text HonorRewardNum = null;
    byte AwardType;
    IDataDisplayIcon m_IDataDisplayIcon;
    public IDataDisplayIcon IDataDisplayIcon
    {
        set
        {
            m_IDataDisplayIcon = value;

            UpdateInfo();
        }
        get { return m_IDataDisplayIcon; }
    }
    /// <summary>
    /// 创建奖励
    /// </summary>
    /// <param name="award"></param>
    /// <param name="AwardType"></param>
    /// <returns></returns>
    public static MapMiracleRewardItem Create(IDataDisplayIcon award, byte AwardType)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapMiracleRewardItem.prefab");
        MapMiracleRewardItem reward = go.GetComponent<MapMiracleRewardItem>();
        // Must come before the next line. The setter below calls UpdateInfo, so if the award were
        // assigned first, the cell would be drawn while the type is still 0 and would keep the
        // type-0 style.
        reward.AwardType = AwardType;
        reward.IDataDisplayIcon = award;
        return reward;
    }
    void UpdateInfo()
    {
        icon.Award = m_IDataDisplayIcon;
        // Both count labels get the same text; the type branch below decides which of them the
        // player sees.
        num.text = Language.Trans("##10131", m_IDataDisplayIcon.GetCount());
        HonorRewardNum.text = Language.Trans("##10131", m_IDataDisplayIcon.GetCount());
        // Type 2 hides the count and shrinks the cell to 80%. Type 1 shows the Reward object. Type
        // 0 restores the icon scale, sizes its "Icon" child image to its sprite and shows the
        // honor object. Any other value only sets the labels.
        if (AwardType == 2)
        {
            num.gameObject.SetActive(false);
            this.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else
        {
            if (AwardType == 1)
            {
                Reward.gameObject.SetActive(true);              
     
            }
            if (AwardType == 0)
            {
                icon.gameObject.transform.localScale = new Vector3(1, 1, 1);
                icon.gameObject.transform.Find("Icon").GetComponent<Image>().SetNativeSize();
                HonorReward.gameObject.SetActive(true);
            }
        }
    }
}
