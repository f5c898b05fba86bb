/*
 * One row of the legion buff list. Create instantiates the prefab, assigns the buff, then sets
 * NotShowbutton, whose setter draws the row; assigning Buff alone draws nothing. The row shows the
 * icon, name, description and token cost, plus a remaining-time text that ServerTime commands keep
 * current once the buff has time left. The open button sends a buy-or-renew request for the buff's
 * sid after the legion's token check passes.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionBuffItem : CmdComponent
{
    private BaseGain _baseGain;
    public BaseGain Buff
    {
        // This setter does not redraw, so Buff must be set before NotShowbutton or before a
        // BaseGain_RefreshBuff command arrives.
        set { _baseGain = value; }
        get { return _baseGain; }
    }

    private bool _notShowButton;
    public bool NotShowbutton
    {
        set
        {
            _notShowButton = value;
            UpdateDisplay();
        }
        get
        {
            return _notShowButton;
        }
    }

    [SerializeField]
    private UnityEngine.UI.Image icon = null;
    [SerializeField]
    private UnityEngine.UI.Text nameTxt = null;
    [SerializeField]
    private UnityEngine.UI.Text postValueTxt = null;
    [SerializeField]
    private UnityEngine.UI.Text tecValueTxt = null;
    [SerializeField]
    private UnityEngine.UI.Text timeTxt = null;
    [SerializeField]
    private UIButton openBtn = null;
    [SerializeField]
    private RichText openBtnTxt = null;
    [SerializeField]
    private RichText costTxt = null;
    protected override void Awake()
    {
        ExtensionICmdReceiver.RegistCmd(this, "BaseGain_RefreshBuff");
        openBtn.onClick.AddListener(Onclick_Open);
    }

    private void UpdateDisplay()
    {
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Buff.Icon);
        icon.SetNativeSize();
        nameTxt.text = Buff.Name;
        postValueTxt.text = Buff.Des;
        // The same description goes to one of two texts: postValueTxt while NotShowbutton is
        // false, tecValueTxt while it is true.
        postValueTxt.gameObject.SetActive(!NotShowbutton);
        tecValueTxt.text = Buff.Des;
        tecValueTxt.gameObject.SetActive(NotShowbutton);
        costTxt.text = Language.Trans("消耗{arg0}金坷垃", Buff.RenewToken);
        openBtnTxt.text = Language.Trans("开通");
        // The button is shown only when NotShowbutton is false and IsHaveBuffBySelfPost returns
        // true for this buff.
        openBtn.gameObject.SetActive(!NotShowbutton && Player.Instance.BaseGainMgr.IsHaveBuffBySelfPost(Buff));
        int remainTime = Buff.GetRemainingtime();
        // With time left, the row subscribes to ServerTime for countdown updates and the button
        // label switches to renew. With zero or less, the time text is hidden.
        bool bol = remainTime > 0;
        if (bol)
        {
            ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
            timeTxt.text = Number2StringUtils.Number2Time_Ex(remainTime);
            openBtnTxt.text = Language.Trans("续费");
        }
        timeTxt.enabled = bol;

    }

    private void Onclick_Open()
    {
        if (Player.Instance.LegionMgr.Self.CheckToken(Buff.RenewToken))
        {
            new RqtBuyOrRenewBuff(Buff.Sid).Exec();
        }
    }

    public static LegionBuffItem Create(Transform transform, BaseGain buff, bool showBtn)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Legion/LegionBuff/LegionBuffItem.prefab");
        LegionBuffItem baseGainItem = go.GetComponent<LegionBuffItem>();
        baseGainItem.transform.SetParent(transform, false);
        baseGainItem.Buff = buff;
        // The third argument goes straight into NotShowbutton, so passing true hides the button
        // and shows tecValueTxt.
        baseGainItem.NotShowbutton = showBtn;
        return baseGainItem;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd.Equals("BaseGain_RefreshBuff"))
        {
            UpdateDisplay();
        }
        else if (cmd.Equals("ServerTime"))
        {
            // Each ServerTime tick recomputes the remaining time. Once it reaches zero the time
            // text is hidden; the button label changes only on the next full UpdateDisplay.
            var remainTime = Buff.GetRemainingtime();
            bool bol = remainTime > 0;
            if (bol)
            {
                timeTxt.text = Number2StringUtils.Number2Time_Ex(remainTime);
            }
            timeTxt.enabled = bol;
        }
    }
}
