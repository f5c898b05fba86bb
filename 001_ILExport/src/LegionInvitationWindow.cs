/*
 * Shows a legion invitation panel that slides into view when an invitation arrives and slides away
 * when closed or when the player joins a legion. The "Legion_InvitationInfo" command sets Info,
 * which fills the texts and calls Open. Open does nothing outside the main scene, before the
 * forced guide is complete, or when the player already has a legion. The join button closes the
 * panel and sends a join request. The look button fetches the legion, and HandlerNetWorkCmd
 * handles the replies to both requests.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using DG.Tweening;

public class LegionInvitationWindow : NetWorkCmdComponent
{
    [SerializeField]
    private UIButton closeBtn = null;
    [SerializeField]
    private UIButton jionBtn = null;
    [SerializeField]
    private UIButton lookBtn = null;

    [SerializeField]
    private PlayerHeadPhoto playHead = null;

    [SerializeField]
    private Text nameTxt = null;

    [SerializeField]
    private Text invitationTxt = null;

    private LegionInvitationInfo _info;
    public LegionInvitationInfo Info
    {
        // Each assignment redraws the panel and tries to open it, so a new invitation replaces the
        // one on screen.
        set { _info = value; UpdateUI(); }
        get { return _info; }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Legion_InvitationInfo");
        this.RegistCmd("Legion_Joined_Legion");
        closeBtn.onClick.AddListener(Close);
        jionBtn.onClick.AddListener(Onclick_Join);
        lookBtn.onClick.AddListener(Onclick_Look);
    }


    private void UpdateUI()
    {
        playHead.SetData(_info.LegionMarshalHead, _info.LegionMarshalId);
        nameTxt.text = Language.Trans("##14309",_info.LegionShortName, _info.LegionMarshalName);
        invitationTxt.text = Language.Trans("##14310",_info.LegionName);
        Open();
    }


    void Close()
    {
        // Showing and hiding only tween the local Y position, to 220 when shown and -180 when
        // hidden. The object stays active the whole time.
        this.transform.DOLocalMoveY(-180, 0.75f);
        Player.Instance.LegionMgr.UpdateLegionInvitationWindowState(false);
    }

    void Open()
    {
        if (UIManager.Instance.CurrentSceneName != SCENE_DEF.MainScene)
        {
            Debug.LogFormat("不是主城界面，不弹出");
            return;
        }

        if (!GuideTriggerControl.Instance.IsCompleteForceGuide())
        {
            Debug.LogFormat("强制引导未完成，不弹出");
            return;
        }
        if (Player.Instance.LegionMgr.Self != null)
        {
            Debug.LogFormat("已有军团，不弹出");
            return;
        }
        // The legion manager learns the panel is shown before the slide starts, which pairs with
        // the false that Close sends.
        Player.Instance.LegionMgr.UpdateLegionInvitationWindowState(true);
        this.transform.DOLocalMoveY(220, 0.75f);
    }

    void Onclick_Join()
    {
        Close();
        RqtApplyJionLegion rqt = new RqtApplyJionLegion(_info.LegionId);
        rqt.Exec();
    }

    void Onclick_Look()
    {
        RqtGetLegion rqt = new RqtGetLegion(_info.LegionId);
        rqt.Exec();
    }

   

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "Legion_InvitationInfo")
        {
            if(args[0]!=null)
            {
                Info = args[0] as LegionInvitationInfo;
            }
        }
        else if(cmd == "Legion_Joined_Legion")
        {
            if (Player.Instance.LegionMgr.Self != null)
            {
                Close();
            }
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if(requester is RqtGetLegion)
        {
            // A look reply is ignored once the player has a legion. It is shown only if its id
            // matches the current invitation, so a reply for an older invitation does nothing.
            if(Player.Instance.LegionMgr.Self != null)
                return;

            Legion leg = (requester as RqtGetLegion).LegionData;
            if (leg != null && Info != null && leg.Id == Info.LegionId)
            {
                LegionInfoPrompt.Show(leg);
            }
        }
        else if(requester is RqtApplyJionLegion)
        {
            // Error code 0 means the join request succeeded, and only then is a tip shown.
            if ((response as MyErrResponse).ErrCode == 0)
            {
                if (Info != null)
                {
                    TipsCoontrol.Show(Language.Trans("##14244"), 24);
                }
            }
        }
    }
}
