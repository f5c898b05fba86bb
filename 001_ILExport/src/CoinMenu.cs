/*
 * Shows the player's gold and opens the pay window on its gold page; the text refreshes at start
 * and on each Player_SourceChanged command.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
public class CoinMenu : BaseMenu
{
    [SerializeField]
    protected Text uiGoldText;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.Player_SourceChanged);
        this.RegistCmd(CMDDef.Pay_Complete);
    }

    void Start()
    {
        UpdateGold();
    }

    void UpdateGold()
    {
        // Formatted by Number2StringUtils with ',' as the separator char.
        this.uiGoldText.text = Number2StringUtils.NumberFormatByChar(Player.Instance.Gold, ',');
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        // Every page opens the gold page.
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.Player_SourceChanged)
        {
            UpdateGold();
        }
    }
}
