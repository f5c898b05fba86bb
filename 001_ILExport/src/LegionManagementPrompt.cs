/*
 * A pop-up menu of legion management actions. Awake wires each button to a handler, and Start
 * chooses the label of the leave button. Every button handler closes this prompt before it opens
 * another window or prompt or shows a tip. Leaving, changing the flag and changing the language
 * are each gated by one bit of the player's post Jurisdiction mask. A click that lands on the
 * prompt's own background object also closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.EventSystems;

public class LegionManagementPrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    protected Clickable _uiLegionIntroductionButton = null;
    [SerializeField]
    protected Clickable _uiLookLegionJurisdiction = null;
    [SerializeField]
    protected Clickable _uiOutLegionBtn = null;
    [SerializeField]
    protected Text _uiOutLegionBtnTxt = null;
    [SerializeField]
    protected Clickable _uiChangeLegionFlagBtn = null;
    [SerializeField]
    protected Clickable _uiChangeLegionLanguageBtn = null;
    [SerializeField]
    protected Clickable _uiLegionBuffBtn = null;

    protected override void Awake()
    {
        base.Awake();
        _uiLegionIntroductionButton.OnClick.AddListener(ToSetLegionIntroduction);
        _uiLookLegionJurisdiction.OnClick.AddListener(ToLookLegionJurisdiction);
        _uiOutLegionBtn.OnClick.AddListener(Onclick_OutLegion);
        _uiChangeLegionFlagBtn.OnClick.AddListener(Onclick_ChangeFlag);
        _uiChangeLegionLanguageBtn.OnClick.AddListener(Onclick_ChangeLanguage);
        _uiLegionBuffBtn.OnClick.AddListener(Onclick_LegionBuff);
    }

    private void Start()
    {
        _uiOutLegionBtnTxt.text = Language.Trans("##14262");
        // The leave label switches from key ##14262 to ##14376 only when the player is both the
        // sole member and the Marshal. For example, MemberCount 1 with post Marshal gives ##14376,
        // while MemberCount 2 with post Marshal keeps ##14262.
        if (Player.Instance.LegionMgr.Self.MemberCount == 1
            && Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Marshal)
        {
            _uiOutLegionBtnTxt.text = Language.Trans("##14376");
        }
    }

    #region Window Logic and Events
    protected void ToSetLegionIntroduction()
    {
        Close();
        LegionIntroductionPrompt.Show();
    }
    protected void ToLookLegionJurisdiction()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionJurisdictionWindow);
    }
    private void Onclick_OutLegion()
    {
        Close();
        // A Marshal with other members still present only gets tip ##14263. Anyone else, including
        // a sole Marshal, needs bit 16 of Jurisdiction to reach LegionOutPrompt. If that bit is
        // clear, nothing follows the Close.
        if(Player.Instance.LegionMgr.Self.MemberCount>1
            && Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue == LegionPost.Value.Marshal)
        {
            TipsCoontrol.Show(Language.Trans("##14263"));
        }
        else if ((Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction & 16) > 0)
        {
            LegionOutPrompt.Show();
        }
    }
    //change the flag
    private void Onclick_ChangeFlag()
    {
        Close();
        // Bit 64 of Jurisdiction gates flag editing. OnFlagChanged is passed in as the callback
        // that receives the chosen flag code.
        if ((Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction & 64) > 0)
        {
            LegionFlagEditPrompt.Show(Player.Instance.LegionMgr.Self.Flag, OnFlagChanged);
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##14321"));
        }
    }

    protected void OnFlagChanged(int flagCode)
    {
        // A flag code of 0 is treated as no choice and sends nothing.
        if (flagCode == 0)
            return;

        // Gold is checked against the configured change cost before the request is sent, so the
        // request goes out only when the player can afford it.
        if (Player.Instance.Gold >= LegionCfg.LegionChangeFlag)
        {
            new RqtLegionChangeFlag(flagCode).Exec();
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##14041"));
        }

    }
    //change a language
    private void Onclick_ChangeLanguage()
    {
             Close();
        // Bit 32 of Jurisdiction gates the language window.
        if ((Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction & 32) > 0)
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionLanguageWindow);
        else
            TipsCoontrol.Show(Language.Trans("##14320"));
    }
    //legion buff 
    private void Onclick_LegionBuff()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionBuffWindow);
    }

    #endregion
    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionManagementPrompt.prefab");
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter is the object directly under the pointer, so clicks on child buttons do not
        // close the prompt through this path.
        if (eventData.pointerEnter == this.gameObject)
            Close();
    }
}
