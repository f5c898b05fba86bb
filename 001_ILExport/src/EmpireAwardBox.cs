/*
 * Displays one reward box for an empire points target. It shows the target's first award, lights
 * it while claimable, and covers and greys it once claimed. Clicking a claimable box sends the
 * paid or free claim request depending on NeedBuy; any other state shows the icon's tooltip
 * instead.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class EmpireAwardBox : MonoBehaviour
{
    [Header("奖励对象")]
    [SerializeField] GameObject m_awardObj = null;
    [Header("奖励图标")]
    [SerializeField] ActivityAwardIcon m_icon = null;
    [Header("奖励按钮")]
    [SerializeField] UIButton m_btn = null;
    [SerializeField, Header("已领提示")] RecivedCover m_cover = null;

    EmpireTaskIntegralTarget target = null;
    public EmpireTaskIntegralTarget Target
    {
        get { return target; }
        set
        {
            target = value;
            UpdateDisplay();
        }
    }

    void Awake()
    {
        m_btn.onClick.AddListener(OnClick);
    }

    public void UpdateDisplay()
    {
        if (target == null)
        {
            // With no target the award is hidden and the button disabled, so OnClick is not
            // reached while target is null.
            m_awardObj.SetActive(false);
            m_btn.interactable = false;
        }
        else
        {
            // Only element 0 of the award list is shown, so an empty list throws here.
            m_icon.Award = target.Award.GetAllAward()[0];
            m_icon.Light = target.State == ActivityItemState.CanRecived;
            m_cover.Show = target.State == ActivityItemState.Recived;
            m_icon.SetGray(target.State == ActivityItemState.Recived, true);
        }
    }

    void OnClick()
    {
        if (target.State == ActivityItemState.CanRecived)
        {
            if (target.NeedBuy)
            {
                new RqtGetEmpireUnlockAward(target).Exec();
            }
            else
            {
                new RqtGetEmpireFreeAward(target).Exec();
            }
            
        }
        else
        {
            TipsDescCoontrol.Show(m_icon.Icon);
        }
    }

    public static EmpireAwardBox Create(Transform parent, EmpireTaskIntegralTarget target)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/Items/EmpireAwardBox.prefab", parent, false);
        var item = obj.GetComponent<EmpireAwardBox>();
        item.Target = target;
        return item;
    }
}
