/*
 * Draws one milestone of the combat-power track: the target power, a state label, the award icons,
 * a reached mark and an arrow on the left or right. Create sets IsRight before Target, so the side
 * and offset are in place before the first draw. Assigning a non-null Target runs UpdateDisplay,
 * which sets AwardData, Reach, State and Power from the target. AwardData rebuilds the icons and
 * reads target.State while doing so. A click sends RqtGetFightPowerAward only while the target is
 * claimable.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class FightPowerUpAwardItem : MonoBehaviour
{
    ///<summary>
    /// 战力
    ///</summary>
    [SerializeField, Header("战力")] private Core.UIText power = null;

    ///<summary>
    /// 状态
    ///</summary>
    [SerializeField, Header("状态")] private Core.UIText state = null;

    ///<summary>
    /// 奖励容器
    ///</summary>
    [SerializeField, Header("奖励容器")] private Transform lineGroup = null;
    /// <summary>
    /// Backing field for AwardData, whose setter also rebuilds the icons.
    /// </summary>
    AwardData awardData;
    ///<summary>
    /// 达成标志
    ///</summary>
    [SerializeField, Header("达成标志")] private GameObject tip = null;

    ///<summary>
    /// 左箭头
    ///</summary>
    [SerializeField, Header("左箭头")] private GameObject left = null;

    ///<summary>
    /// 右箭头
    ///</summary>
    [SerializeField, Header("右箭头")] private GameObject right = null;

    ///<summary>
    /// 按钮
    ///</summary>
    [SerializeField, Header("按钮")] private Core.UIButton btn = null;

    ///<summary>
    /// 按钮
    ///</summary>
    [SerializeField, Header("按钮")] private RecivedCover cover = null;

    ///<summary>
    /// 展示的object
    ///</summary>
    [SerializeField, Header("展示容器")] private RectTransform show = null;

    ///<summary>
    /// 奖励面板距中心点水平距离绝对值
    ///</summary>
    [SerializeField, Header("奖励面板距中心点水平距离绝对值")] private float distance = 0;

    FightPowerUpTarget target = null;
    public FightPowerUpTarget Target
    {
        get { return target; }
        set
        {
            target = value;
            if (value != null)
                UpdateDisplay();
        }
    }

    /// <summary>
    /// The getter reads whether the right arrow is active; the setter shows one arrow and moves the
    /// show panel to +distance or -distance on x, keeping its y. With distance 200, right puts it
    /// at x = 200 and left at x = -200.
    /// </summary>
    public bool IsRight
    {
        get { return right.activeSelf; }
        set
        {
            right.SetActive(value);
            left.SetActive(!value);
            var v = value ? distance : -distance;
            show.anchoredPosition = new Vector2(v, show.anchoredPosition.y);
        }
    }

    public AwardData AwardData
    {
        get { return awardData; }
        // The setter reads target.State, so a target must already be set; UpdateDisplay keeps that
        // order. A null value leaves the existing icons in place.
        set
        {
            awardData = value;
            if (awardData != null)
            {
                var icons = awardData.GetAllAward();
                UIUtils.ClearAll(lineGroup, 0);
                foreach (var icon in icons)
                {
                    // The two state-dependent flags are opposites: a claimable target passes true
                    // then false, any other state false then true.
                    ActivityAwardIcon.Create(lineGroup, icon, 0.6f, target.State == ActivityItemState.CanRecived, true, target.State != ActivityItemState.CanRecived
                        , IconAnchor.MiddleCenter);
                }
                // The cover is shown only once the reward has been received.
                cover.Show = target.State == ActivityItemState.Recived;
            }
        }
    }

    public bool Reach
    {
        get { return tip.activeSelf; }
        set
        {
            tip.SetActive(value);
        }
    }

    public int Power
    {
        get
        {
            int temp;
            int.TryParse(power.text, out temp);
            return temp;
        }
        // N0 adds group separators and no decimals, so 12345 becomes "12,345" under a culture that
        // groups with commas.
        set { power.text = value.ToString("N0"); }
    }

    public string State
    {
        get { return state.text; }
        set { state.text = value; }
    }

    void Awake()
    {
        btn.onClick.AddListener(OnClick);
    }

    private void UpdateDisplay()
    {
        this.AwardData = target.Award;
        // Any state other than NoRecived counts as reached, including one already received.
        Reach = target.State != ActivityItemState.NoRecived;
        // Three labels: one for CanRecived, one for NoRecived, and a third for every other state.
        this.State = Language.Trans(target.State == ActivityItemState.CanRecived ? "##8695" : target.State == ActivityItemState.NoRecived ? "##8696" : "##8697");
        Power = target.TargetValue;
    }

    public void OnClick()
    {
        if (target.State == ActivityItemState.CanRecived)
        {
            new RqtGetFightPowerAward(target).Exec();
        }
    }

    public static FightPowerUpAwardItem Create(Transform parent, FightPowerUpTarget target, bool isRight)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/FightPowerUp/FightPowerUpAwardItem.prefab", parent, false);
        var component = go.GetComponent<FightPowerUpAwardItem>();
        // IsRight is set before Target, so the side is fixed before UpdateDisplay draws the
        // awards.
        component.IsRight = isRight;
        component.Target = target;
        return component;
    }
}
