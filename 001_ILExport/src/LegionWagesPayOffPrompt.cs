/*
 * Lets a legion set the total wages to pay from its gold and split them by percentage among the
 * Marshal, Posted and Member rows. Awake wires every control and routes the three rows' OnChanged
 * to OnItemValueChanged. Start requests the member list, and a successful reply runs UpdateState,
 * which caps the total slider at the legion's gold, counts members per post and feeds the rows.
 * Moving the total slider pushes the new total into all three rows, and UpdateState_UI locks the
 * form for posts lacking the jurisdiction bit it tests.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拖欠工资窗口
/// </summary>
public class LegionWagesPayOffPrompt : UIPrompt
{
    /// <summary>
    /// 军团账户
    /// </summary>
    [SerializeField]
    protected RichText _uiLegionAccount;
    /// <summary>
    /// 工资发放CD
    /// </summary>
    [SerializeField]
    protected Text _uiResetCD;
    /// <summary>
    /// 军团工资总额
    /// </summary>
    [SerializeField]
    protected Text _uiWagesTotal;
    /// <summary>
    /// 工资发放增加按钮
    /// </summary>
    [SerializeField]
    protected UIImage _uiAddButton;
    /// <summary>
    /// 工资发放减少按钮
    /// </summary>
    [SerializeField]
    protected UIImage _uiRedButton;
    /// <summary>
    /// 工资总额滑动条
    /// </summary>
    [SerializeField]
    protected UISlider _uiWagesTotalSlider;
    /// <summary>
    /// 军团工资总额输入框
    /// </summary>
    [SerializeField]
    protected InputField _uiWagesTotalInput;
    /// <summary>
    /// 自己能获得的工资
    /// </summary>
    [SerializeField]
    protected RichText _uiSelfWages;
    /// <summary>
    /// 发放工资按钮
    /// </summary>
    [SerializeField]
    protected UIButton _uiPayWagesButton;
    // ============= 工资条目UI =================
    /// <summary>
    /// 堂主工资条目
    /// </summary>
    [SerializeField]
    protected LegionWagesPayItem_Marshal _uiMarshalItem;
    /// <summary>
    /// 副堂主工资条目
    /// </summary>
    [SerializeField]
    protected LegionWagesPayItem_Posted _uiPostedItem;
    /// <summary>
    /// 团员工资条目
    /// </summary>
    [SerializeField]
    protected LegionWagesPayItem_Member _uiMemberItem;
    /// <summary>
    /// 唤醒
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The ServerTime command keeps the countdown text current through HandlerCmd.
        ExtensionICmdReceiver.RegistCmd(this, "ServerTime", false, CmdPriority.LOW);
        _uiRedButton.GetComponent<Clickable>().OnClick.AddListener(OnClickRedButton);
        _uiAddButton.GetComponent<Clickable>().OnClick.AddListener(OnClickAddButton);
        _uiPayWagesButton.onClick.AddListener(OnClickPayWagesButton);
        _uiWagesTotalSlider.onValueChanged.AddListener(OnWagesTotalSliderValueChanged);
        _uiWagesTotalInput.onEndEdit.AddListener(OnTotalWagesInputEndedEdit);
        // All three rows share one handler, which tells them apart by reference.
        _uiMarshalItem.OnChanged = _uiPostedItem.OnChanged = _uiMemberItem.OnChanged = OnItemValueChanged;
    }
    /// <summary>
    /// 并发RPC
    /// </summary>
    private void Start()
    {
        // Nothing is filled in until the member list reply arrives in HandlerNetWorkCmd.
        new RqtGetLegionMemberList(Player.Instance.LegionMgr.Self).Exec();
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    protected void UpdateState()
    {
        LegionSelf selfLeigon = Player.Instance.LegionMgr.Self;
        int accountGold = selfLeigon.Gold;
        _uiLegionAccount.text = Language.Trans("##LegionWages_Account", accountGold); // 军团账户
        _uiWagesTotalSlider.minValue = 0;
        // The total can range from 0 up to all the gold in the legion's account.
        _uiWagesTotalSlider.maxValue = accountGold;
        OnWagesTotalSliderValueChanged(_uiWagesTotalSlider.value);
        // 统计各个职务下成员的数量
        int postedCount = 0;    // 副堂主数量
        int memberCount = 0;    // 团员数量
        // Posts are sorted by kind: Member counts to the Member row, Marshal is skipped, and every
        // other post counts to the Posted row.
        var iter = selfLeigon.MemberList.GetEnumerator();
        while (iter.MoveNext())
        {
            if (LegionPost.Value.Member == iter.Current.Post)
            {
                ++memberCount;
            }
            else if (LegionPost.Value.Marshal == iter.Current.Post)
            {
                continue;
            }
            else
            {
                ++postedCount;
            }
        }
        // The Marshal row always represents exactly one person, whatever the member list holds.
        _uiMarshalItem.MemberCount = 1;
        _uiPostedItem.MemberCount = postedCount;
        _uiMemberItem.MemberCount = memberCount;
        UpdateState_UI();
    }
    /// <summary>
    /// 更新工资倒计时
    /// </summary>
    protected void UpdateState_Time()
    {
        _uiResetCD.text = Number2StringUtils.Number2Time_Ex(ServerDateSync.Instance.GetTime2SundayZero());
    }
    /// <summary>
    /// 工资总额滑动条数值改变
    /// </summary>
    /// <param name="value">滑动条数值</param>
    protected void OnWagesTotalSliderValueChanged(float value)
    {
        int totalValue = (int)value;
        _uiWagesTotal.text = Language.Trans("##LegionWages_WagesTotal", totalValue);
        // The input is only overwritten when not focused, so text the user is typing is not
        // replaced mid-edit.
        if (!_uiWagesTotalInput.isFocused)
        {
            _uiWagesTotalInput.text = totalValue.ToString();
        }
        // Every row gets the same total; each applies its own percentage to it.
        _uiMarshalItem.TotalWages = _uiPostedItem.TotalWages = _uiMemberItem.TotalWages = totalValue;
        UpdateState_UI();
    }
    /// <summary>
    /// 单项的数值改变
    /// </summary>
    /// <param name="uiTarget"></param>
    /// <param name="value">滑动条数值</param>
    protected void OnItemValueChanged(LegionWagesPayItem uiTarget, float value)
    {
        float _value = uiTarget.Value;
        if (uiTarget == _uiMarshalItem)
        {
            // When the three percentages exceed 100, half of the excess comes off one other row
            // and the last row gets what remains. Example: Marshal moved to 50 with Posted 40 and
            // Member 30 gives excess 20, so Posted drops to 30 and Member becomes 100 - 30 - 50 =
            // 20.
            float result = _uiPostedItem.Value + _uiMemberItem.Value + _value - 100;
            if (result > 0)
            {
                _uiPostedItem.Value -= (result * 0.5f);
                _uiMemberItem.Value = 100 - _uiPostedItem.Value - _value;
            }
        }
        else if (uiTarget == _uiPostedItem)
        {
            // Same rule, with the Marshal row absorbing half the excess and the Member row taking
            // the remainder.
            float result = _uiMarshalItem.Value + _uiMemberItem.Value + _value - 100;
            if (result > 0)
            {
                _uiMarshalItem.Value -= (result * 0.5f);
                _uiMemberItem.Value = 100 - _uiMarshalItem.Value - _value;
            }
        }
        else
        {
            // Same rule again, with the Marshal row absorbing half and the Posted row taking the
            // remainder.
            float result = _uiMarshalItem.Value + _uiPostedItem.Value + _value - 100;
            if (result > 0)
            {
                _uiMarshalItem.Value -= (result * 0.5f);
                _uiPostedItem.Value = 100 - _uiMarshalItem.Value - _value;
            }
        }
        LegionSelf selfLeigon = Player.Instance.LegionMgr.Self;
        LegionPost.Value selfPostValue = selfLeigon.SelfMemberInfo.PostValue;
        // The player's own wage is the per-person wage of the row matching their post; any post
        // other than marshal or member maps to the Posted row.
        if (selfPostValue == LegionPost.Value.Marshal)
        {
            _uiSelfWages.text = Language.Trans("##LegionWages_WagesTotal", _uiMarshalItem.PerWages);
        }
        else if (selfPostValue == LegionPost.Value.Member)
        {
            _uiSelfWages.text = Language.Trans("##LegionWages_WagesTotal", _uiMemberItem.PerWages);
        }
        else
        {
            _uiSelfWages.text = Language.Trans("##LegionWages_WagesTotal", _uiPostedItem.PerWages);
        }
    }
    /// <summary>
    /// 更新界面
    /// </summary>
    protected void UpdateState_UI()
    {
        LegionSelf selfLeigon = Player.Instance.LegionMgr.Self;
        UpdateState_Time();
        // Posts whose jurisdiction lacks this bit cannot edit anything: the form is disabled and
        // no further checks run.
        if ((selfLeigon.SelfMemberInfo.Post.Jurisdiction & 1048576L) == 0)
        {
            DisableUI();
            return;
        }
        // When the countdown reads 0 or PaiedWagesCountOfWeek is above 0, RqtLegionPayWageTime is
        // sent, and its reply disables the form; UpdateState reaches this check twice.
        if (ServerDateSync.Instance.GetTime2SundayZero() == 0
            || selfLeigon.PaiedWagesCountOfWeek > 0)
        {
            new RqtLegionPayWageTime(Player.Instance.LegionMgr.Self.Id).Exec();
        }
        int totalValue = (int)_uiWagesTotalSlider.value;
        // The minus button locks at the slider minimum and the plus button at the maximum.
        if (totalValue <= _uiWagesTotalSlider.minValue)
        {
            _uiRedButton.SetGray(true);
            _uiRedButton.raycastTarget = false;
        }
        else
        {
            _uiRedButton.SetGray(false, true);
            _uiRedButton.raycastTarget = true;
        }
        if (totalValue >= _uiWagesTotalSlider.maxValue)
        {
            _uiAddButton.SetGray(true);
            _uiAddButton.raycastTarget = false;
        }
        else
        {
            _uiAddButton.SetGray(false, true);
            _uiAddButton.raycastTarget = true;
        }
    }
    /// <summary>
    /// 禁用UI
    /// </summary>
    protected void DisableUI()
    {
        _uiWagesTotalSlider.enabled = false;
        _uiAddButton.SetGray(true);
        _uiAddButton.raycastTarget = false;
        _uiRedButton.SetGray(true);
        _uiRedButton.raycastTarget = false;
        // Collapsing the range to 0..0 leaves the total slider no room to move, and zeroing the
        // rows' totals makes each row lock itself too.
        _uiWagesTotalSlider.minValue = _uiWagesTotalSlider.maxValue = 0;
        _uiPayWagesButton.SetGray(true);
        _uiPayWagesButton.enabled = false;
        _uiMarshalItem.TotalWages = _uiPostedItem.TotalWages = _uiMemberItem.TotalWages = 0;
    }
    /// <summary>
    /// 点击增加按钮
    /// </summary>
    public void OnClickAddButton()
    {
        ++_uiWagesTotalSlider.value;
    }
    /// <summary>
    /// 点击减少按钮
    /// </summary>
    public void OnClickRedButton()
    {
        --_uiWagesTotalSlider.value;
    }
    /// <summary>
    /// 点击发放工资按钮
    /// </summary>
    public void OnClickPayWagesButton()
    {
        // Checks stop at the first failure: a positive total, a non-zero ratio sum, then at least
        // 1 gold per member. For example, 5 gold across 8 members gives 5 / 8 = 0 and is refused.
        int totalValue = (int)_uiWagesTotalSlider.value;
        if (totalValue <= 0)
        {
            TipsCoontrol.Show(Language.Trans("##LegionWages_Tip1"), TipType.TWO);
            return;
        }
        // Ratios are truncated to bytes, so 33.7 becomes 33; the request uses the same casts.
        int marshaWagesRatio = (byte)_uiMarshalItem.Value;
        int postedWagesRatio = (byte)_uiPostedItem.Value;
        int memberWagesRatio = (byte)_uiMemberItem.Value;
        if (marshaWagesRatio + postedWagesRatio + memberWagesRatio == 0)
        {
            TipsCoontrol.Show(Language.Trans("##LegionWages_Tip2"), TipType.TWO);
            return;
        }
        int memberCount = Player.Instance.LegionMgr.Self.MemberCount;
        if (totalValue / memberCount < 1)
        {
            TipsCoontrol.Show(Language.Trans("##14378", memberCount), TipType.TWO);
            return;
        }
        new RqtLegionPayWages(totalValue
             , (byte)_uiMarshalItem.Value
             , (byte)_uiPostedItem.Value
             , (byte)_uiMemberItem.Value).Exec();
    }
    /// <summary>
    /// 军团工资总额输入框回调
    /// </summary>
    /// <param name="text"></param>
    public void OnTotalWagesInputEndedEdit(string text)
    {
        int totalValue;
        // Text that does not parse as an integer is ignored.
        if (int.TryParse(text, out totalValue))
        {
            _uiWagesTotalSlider.value = totalValue;
        }
    }
    /// <summary>
    /// 处理命令
    /// </summary>
    /// <param name="cmd">命令</param>
    /// <param name="args">参数</param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateState_Time();
        }
    }
    /// <summary>
    /// 处理网络命令
    /// </summary>
    /// <param name="requester">请求器</param>
    /// <param name="response">响应器</param>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtGetLegionMemberList)
        {
            // The member list reply is read as MyErrResponse, and only a zero error code refreshes
            // the form.
            if ((response as MyErrResponse).ErrCode == 0)
            {
                UpdateState();
            }
        }
        else if (requester is RqtLegionPayWages)
        {
            // The form refreshes after a pay attempt whether or not it succeeded; only success
            // shows the tip.
            UpdateState();
            if (requester.Code == 0)
            {
                TipsCoontrol.Show(Language.Trans("##LegionWages_PayWagesSuccTip"), TipType.TWO);
            }
        }
        else if (requester is RqtLegionPayWageTime)
        {
            // Any RqtLegionPayWageTime reply locks the form, regardless of its result.
            DisableUI();
        }
    }
    /// <summary>
    /// 显示窗口
    /// </summary>
    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionWages/LegionWagesPayOffPrompt.prefab");
    }
}
