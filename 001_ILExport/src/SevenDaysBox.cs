/*
 * A reward box on the seven-day points track. Assigning a target shows the closed icon, with a
 * jump effect while it is claimable, or the open icon once it has been received. Clicking a
 * claimable box sends the award request; any other click shows the award popup with the target
 * value. SetTarget stores a horizontal offset and a little-box flag, positions the box, and Start
 * applies the position once more.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SevenDaysBox : MonoBehaviour
{
    public SevenDaysIntegralTarget Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
            UpdateDisplay();
        }
    }

    
    [Header("图标")]
    [SerializeField]
    private UIImage m_boxIcon =null;
    [SerializeField]
    [Header("已开图标")]
    UIImage m_openIcon = null;
    SevenDaysIntegralTarget target = null;

    float x = 0;

    bool littleBox = false;


    private void Start()
    {
        UpdateX();
    }

    
    void UpdateX()
    {
        // Only little boxes are moved, to anchoredPosition (x, 0); other boxes keep their prefab
        // or layout position.
        if (littleBox == true)
        {
            RectTransform parent = transform.parent as RectTransform;
            float width = parent.rect.width;
            (transform as RectTransform).anchoredPosition = new Vector2(x, 0);
        }
    }


    private void UpdateDisplay()
    {
        // The closed and open icons are complementary: the open one shows only when the state is
        // Recived.
        m_boxIcon.gameObject.SetActive(target.State != ActivityItemState.Recived);


        // The effect is removed in every other state, so a claimed box stops jumping.
        if (target.State == ActivityItemState.CanRecived)
            EffectBox.AddJumpBoxEffect(m_boxIcon);
        else
            EffectBox.RemoveJumpBoxEffect(m_boxIcon);

        m_openIcon.gameObject.SetActive(target.State == ActivityItemState.Recived);

    }


    public void OnClick()
    {

        if (target.State == ActivityItemState.CanRecived)
        {

            new RqtGetSevenDaysIntegralAward(target).Exec();

        }
        else
        {
            AwardBoxDescPop.Show(target.Award, Language.Trans("##8725",target.TargetValue));
        }
    }

    public void SetTarget(SevenDaysIntegralTarget target,float x=0,bool littleBox=false)
    {
        // The display is drawn first; the offset and flag are stored afterwards and then applied
        // by UpdateX.
        Target = target;
        this.x = x;
        this.littleBox = littleBox;
        UpdateX();
    }
    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static SevenDaysBox Create(Transform parent, SevenDaysIntegralTarget target,float x,bool littleBox=true)
    {
        // Unlike SetTarget, Create defaults littleBox to true, so created boxes move to x unless
        // the caller passes false.
        SevenDaysBox sb = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDayBox.prefab", parent,false).GetComponent<SevenDaysBox>();
        sb.SetTarget(target,x,littleBox);
        return sb;
    }
}
