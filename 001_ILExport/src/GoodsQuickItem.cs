/*
 * Shows one goods entry in a looping list. The list passes a Goods object to SetLoopItemData,
 * which fills in the icon, name, description and a comma-grouped price on the buy button. The
 * entry redraws itself whenever either prop update command arrives. Clicking buy opens the
 * prop-using window with the same Goods.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class GoodsQuickItem : CmdComponent, ILoopIItem
{
    [SerializeField] protected PropIcon m_icon = null;
    [SerializeField] protected Text m_nameTxt = null;
    [SerializeField] protected Text m_descTxt = null;
    [SerializeField] protected Text m_countTxt = null;
    [SerializeField] protected UIButton m_buyButotn = null;

    private Goods m_goods = null;

    void Start()
    {
        m_buyButotn.onClick.AddListener(ButtonClick);
        this.RegistCmd("Prop_Update");
        this.RegistCmd("Prop_UpdateBatch");
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    private void UpdateDisplay()
    {
        // m_goods must already have been set by SetLoopItemData, because every redraw reads it
        // first.
        m_icon.Prop = Prop.CreateEntity(m_goods.PropSid);
        //名称
        m_nameTxt.text = m_goods.GetName();
        //描述
        m_descTxt.text = m_icon.Prop.Desc;
        //数量
        m_countTxt.text = "";
        //价格
        m_buyButotn.Text = Number2StringUtils.NumberFormatByChar(m_goods.GetRealPrice(),',');
    }

    public void ButtonClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)3, m_goods);
    }

    #region ILoopItem接口

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        // If data is not a Goods, 'as' leaves m_goods null.
        m_goods = data as Goods;
        UpdateDisplay();
    }

    #endregion


    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Both commands trigger the same full redraw, whatever their args.
        if (cmd == "Prop_Update" || cmd == "Prop_UpdateBatch")
        {
            UpdateDisplay();
        }
    }
}
