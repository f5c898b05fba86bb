/*
 * One day's reward cell in the continuous-login panel. Assigning a non-null Target redraws the
 * received cover, the first award, its highlight and the day label. A click either requests the
 * reward or shows the award's description.
 */
using Core;
using UnityEngine;

public class ContinuousLoginAwardItem : MonoBehaviour
{
    [Header("领取状态")]
    [SerializeField]
    private ActivityAwardIcon m_icon = null;

    [Header("领取提示")]
    [SerializeField]
    private RecivedCover m_cover = null;

    [Header("天数提示")]
    [SerializeField]
    private UIText dayTxt = null;

    private ContinuousLoginTarget target = null;

    public ContinuousLoginTarget Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;

            if (target != null)
            {
                UpdateDisplay();
            }
        }
    }

    private void UpdateDisplay()
    {
        // Cover shows only for Recived and the highlight only for CanRecived, so any other state
        // shows neither.
        m_cover.Show = target.State == ActivityItemState.Recived;

        // Only the first entry of GetAllAward is displayed, so the list must not be empty.
        m_icon.Award = target.Award.GetAllAward()[0];

        m_icon.Light = target.State == ActivityItemState.CanRecived;

        dayTxt.text = Language.Trans("##8600", target.Day);
    }

    public void OnClick()
    {
        if (target.State == ActivityItemState.CanRecived)
        {
            // Requests with target.ActivitySid; the cell does not redraw until a new Target is
            // assigned.
            new RqtGetContinuousLoginReward(target.ActivitySid).Exec();
        }
        else
        {
            TipsDescCoontrol.Show(m_icon.Icon);
        }
    }

    public static ContinuousLoginAwardItem Create(Component parent, ContinuousLoginTarget target)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Window/Activity/CommonActivity/ContinuousLogin/ContinuosLoginAwardItem.prefab", parent.transform, false);

        var item = go.GetComponent<ContinuousLoginAwardItem>();

        // A null target is stored without drawing.
        item.Target = target;

        return item;
    }
}
