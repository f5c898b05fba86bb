/*
 * Prompt for upgrading one legion tech. Show loads the prefab and assigns Tech, whose setter fills
 * the title, icon, current and next values, condition list, description and level-up button state.
 * Condition rows call OnConditionCallback, which explains a legion level requirement, opens the
 * prompt of a required tech, or opens the tech main window for donations. The level-up button
 * checks the conditions locally before sending an upgrade request. A successful response for the
 * same tech redraws the prompt.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegionTechLevelUpPrompt : UIPrompt
{
    [SerializeField]
    protected Text              _uiTitle;
    [SerializeField]
    protected Image             _uiIcon;
    [SerializeField]
    protected Text              _uiCurrentValue;
    [SerializeField]
    protected Text              _uiNextValue;
    [SerializeField]
    protected ScrollRect        _uiConditionContainer;
    [SerializeField]
    protected Text              _uiDesText;
    [SerializeField]
    protected UIButton          _uiLevelUpButton;

    protected LegionTech _tech;
    /// <summary>
    /// 要显示的科技
    /// </summary>
    public LegionTech Tech
    {
        set
        {
            _tech = value;
            UpdateState();
        }
        get
        {
            return _tech;
        }
    }


    protected void UpdateState()
    {
        _uiTitle.text = _tech.Name;
        _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_tech.Icon);

        // Only the Value of each description pair is shown, and the Key is ignored.
        Pair<string, string> pair = _tech.GetStatusProperty().GetUniqueDescription();
        _uiCurrentValue.text = pair.Value;
        pair = _tech.GetNextStatusProperty().GetUniqueDescription();
        _uiNextValue.text = pair.Value;

        UpdateConditionView();

        _uiDesText.text = _tech.Des;

        UpdateLevelUpButton();

    }


    private void UpdateConditionView()
    {
        Transform parent = _uiConditionContainer.content.transform;
        // Old rows are destroyed before new ones are added. Unity's Destroy takes effect at the
        // end of the frame, so the old rows are still children during this call.
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }

        List<ConditionCell> condittions = _tech.GetCondittion().ParseCondition();
        for (int i = 0; i < condittions.Count; ++i)
        {
            ConditionItem item = ConditionItem.CreateInstant(1);
            // Even-indexed rows (0, 2, 4 and so on) get the simple pb_panel_009 background, so the
            // rows alternate in look.
            if (i % 2 == 0)
            {
                item.background.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_panel_009");
                item.background.type = Image.Type.Simple;
            }
            item.SetData(condittions[i]);
            item.transform.SetParent(parent, false);
            item.Callback = OnConditionCallback;
        }
    }

    protected void UpdateLevelUpButton()
    {
        LegionSelf self = Player.Instance.LegionMgr.Self;
        // The button is usable only when the member's post jurisdiction mask has the 16384 bit set
        // and the tech is unlocked. Both the gray look and the enabled flag are switched together.
        if ((self.SelfMemberInfo.Post.Jurisdiction & 16384L) > 0 && _tech.IsUnlock())
        {
            _uiLevelUpButton.SetGray(false);
            _uiLevelUpButton.enabled = true;
        }
        else
        {
            _uiLevelUpButton.SetGray(true);
            _uiLevelUpButton.enabled = false;
        }
    }

    protected void OnConditionCallback(ConditionCell cell)
    {
        if (ConditionType.LegionLevel == cell.Type)
        {
            PromtInfo promt = new PromtInfo();
            promt.text = Language.Trans("##201011");
            promt.buttonStatus = 1;//IUIMessageBox.OKBTN;
            PromptPop.Show(promt);
        }
        else if (ConditionType.LegionTech == cell.Type)
        {
            // This prompt closes first, then a new prompt opens for the required tech, which is
            // looked up by the condition's Sid.
            this.Close();
            Show(Player.Instance.LegionMgr.Self.TechMgr.GetTech(cell.Sid));
        }
        else if (ConditionType.LegionTechPoint == cell.Type)
        {
            LegionSelfMemberInfo selfInfo = Player.Instance.LegionMgr.Self.SelfMemberInfo;
            // The two out values are unused, and only the return value of GetPropDonationInfo is
            // compared.
            int _1;
            int _2;
            // The donation window is opened only when a prop donation is available or no gold
            // donation was made today.
            if (selfInfo.GetPropDonationInfo(out _1, out _2) > 0 ||
                    selfInfo.DonationGoldCountOfToday < 1)
            {
                this.Close();
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechMainWindow);
            }
        }
    }

    public void OnClickLevelUpButton()
    {
        //检查军团科技条件
        if (!_tech.GetCondittion().TestTechnology())
        {
            // A failed local check shows a tip and sends no request.
            TipsCoontrol.Show(Language.Trans("##1136"), 24);
            return;
        }
        //升级模块Id发生变化 这边模板状态的变化应该是在被动等待服务器反馈
        new RqtLegionTechLevelUp(_tech.Sid).Exec();
    }

    public static void Show(LegionTech tech)
    {
        GameObject obj = UIPrompt.Show("UPrefabs/Window/Legion/LegionTech/LegionTechLevelUpPrompt.prefab").gameObject;
        LegionTechLevelUpPrompt techLevelUpPrompt = obj.GetComponent<LegionTechLevelUpPrompt>();
        techLevelUpPrompt.Tech = tech;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtLegionTechLevelUp)
        {
            // A redraw needs both Code 0 and a matching TechID, so an upgrade reply for another
            // tech leaves this prompt unchanged.
            if (requester.Code == 0
                   && (requester as RqtLegionTechLevelUp).TechID == _tech.Sid)
            {
                UpdateState();
            }
        }
    }
}
