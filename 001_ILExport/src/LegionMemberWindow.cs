/*
 * Lists a legion's members in three collapsible categories (marshal, posted, normal) and shows an
 * action bar for the member picked in any of them. SetInitParams assigns LegionInfo, whose setter
 * sends a member-list request, and a member-added command sends one too. A successful reply stores
 * the request's legion and redistributes the members, while a failed one closes the window. Post,
 * removal and marshal commands redraw from the current data. Category resizes trigger a relayout
 * of the category list a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 军团成员列表窗体
/// </summary>
public class LegionMemberWindow : UIWindow
{
    [SerializeField]
    protected RectTransform _uiCategoryList;
    [SerializeField]
    protected MarshalMemberCategoryItem _uiMarshalCategory;
    [SerializeField]
    protected PostedMemberCategoryItem _uiPostedCategory;
    [SerializeField]
    protected NormalMemberCategoryItem _uiNormalCategory;
    [SerializeField]
    UIButton _viewPort=null;
    [SerializeField]
    ScrollRect _uiScrollRect=null;
    [SerializeField]
    RectTransform _bottomObj = null;//按钮
    [SerializeField]
    UIButton _memberInfoBtn = null;//成员信息
    [SerializeField]
    UIButton _sendMsgBtn = null;//发送消息
    [SerializeField]
    UIButton _transportBtn = null;//运输资源
    [SerializeField]
    UIButton _demiseBtn =null;//禅让元帅
    [SerializeField]
    UIButton _outBtn = null;//踢人
    Legion _legionInfo;//军团信息
    /// <summary>
    /// Viewport and bar sizes are measured once in Start; BottomUp and BottomDown size the viewport
    /// from these values.
    /// </summary>
    float _uiScrollRectInitWidth = 0;
    float _uiScrollRectInitHight = 0;
    float _uiBottomInitHight = 0;

    /// <summary>
    /// Member last picked in a category; every button in the bar acts on it.
    /// </summary>
    LegionMember _member;

    public Legion LegionInfo
    {
        set
        {
            _legionInfo = value;
            // Every assignment refetches the members; the reply arrives through HandlerNetWorkCmd.
            new RqtGetLegionMemberList(_legionInfo).Exec();
        }
        get
        {
            return _legionInfo;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);

        // All three categories share one resize handler, so any expand or collapse relayouts the
        // whole list.
        _uiMarshalCategory.OnResize = OnItemResize;
        _uiPostedCategory.OnResize = OnItemResize;
        _uiNormalCategory.OnResize = OnItemResize;

        this.RegistCmd("LegionPost_Post_Changed", false, CmdPriority.THIRD);
        this.RegistCmd("Legion_RemoveMember", false, CmdPriority.THIRD);
        this.RegistCmd("Legion_OutLegion", false, CmdPriority.THIRD);
        this.RegistCmd("Legion_AssignMarshal", false, CmdPriority.THIRD);
        this.RegistCmd("Legion_Add_Member", false, CmdPriority.THIRD);
    }

    /// <summary>
    /// 启动时调用
    /// </summary>
    protected override void Start()
    {
        base.Start();
        RectTransform _uiScrollRect_rect = _uiScrollRect.transform as RectTransform;
        _uiScrollRectInitWidth = _uiScrollRect_rect.rect.width;
        _uiScrollRectInitHight = _uiScrollRect_rect.rect.height;

        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight);
        _uiBottomInitHight = _bottomObj.rect.height;
        Debug.LogFormat("初始宽度：{0}初始高度：{1},底部初始高度：{2}",_uiScrollRectInitWidth,_uiScrollRectInitHight, _uiBottomInitHight);
        _memberInfoBtn.onClick.AddListener(OnClick_MemberInfo);
        _sendMsgBtn.onClick.AddListener(OnClick_SendMsg);
        _transportBtn.onClick.AddListener(OnClick_Transport); 
        _demiseBtn.onClick.AddListener(Onclick_Demise);
        _outBtn.onClick.AddListener(Onclick_Out); 
        _viewPort.onClick.AddListener(BottomDown);
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    protected void UpdateState()
    {
        LegionMember marshalMember = null;
        List<LegionMember> postedList = new List<LegionMember>();
        List<LegionMember> memberList = new List<LegionMember>();

        List<LegionMember> list = _legionInfo.MemberList;
        // Splits members by post; anyone who is neither a plain member nor the marshal counts as
        // posted. If several members held the Marshal post, the last one seen would be shown.
        foreach (LegionMember item in list)
        {
            if (item.Post == LegionPost.Value.Member)
            {
                memberList.Add(item);
            }
            else if (item.Post == LegionPost.Value.Marshal)
            {
                marshalMember = item;
            }
            else
            {
                postedList.Add(item);
            }

        }
        // Each category gets InitBottom as its pick callback, so choosing a member in any category
        // raises the action bar.
        _uiMarshalCategory.SetData(marshalMember,InitBottom);
        _uiPostedCategory.SetData(postedList,InitBottom, _legionInfo.MemberMaxCount);
        // Also passes postedList.Count + 1, e.g. 4 when three members hold posts.
        _uiNormalCategory.SetData(memberList,InitBottom, _legionInfo.MemberMaxCount, postedList.Count + 1);
    }

    /// <summary>
    /// 一个item发生大小改变
    /// </summary>
    protected void OnItemResize()
    {
        StartCoroutine(UpdateSize());
    }

    protected IEnumerator UpdateSize()
    {
        // Waits a frame after the category's own resize, then only marks the list dirty, so the
        // layout system rebuilds it on its next pass.
        yield return null;
        LayoutRebuilder.MarkLayoutForRebuild(_uiCategoryList);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args[0] != null)
        {
            LegionInfo = args[0] as Legion;
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "LegionPost_Post_Changed")
        {
            UpdateState();
        }
        else if(cmd== "Legion_RemoveMember")
        {
            UpdateState();
        }
        else if(cmd== "Legion_AssignMarshal")
        {
            UpdateState();
        }
        else if (cmd == "Legion_OutLegion")
        {
            // Leaving the legion closes every window, this one included, and opens the legion list
            // page.
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
        else if(cmd== "Legion_Add_Member")
        {
            // Refetches instead of patching the data locally; the reply path calls UpdateState.
            new RqtGetLegionMemberList(LegionInfo).Exec();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegionMemberList)
        {
            if ((response as MyErrResponse).ErrCode == 0)
            {
                // Takes the legion from the request that answered, so the view shows that
                // request's data.
                _legionInfo = (requester as RqtGetLegionMemberList).LegionInfo;

                UpdateState();
            }
            else
            {
                // Any error on the member list closes the window.
                Close();
            }
        }    
    }

    private void BottomUp()
    {
        BottomDown();
        // The viewport shrinks by the bar height, e.g. 800 - 120 = 680, while the bar slides up by
        // its height over half a second.
        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight - _uiBottomInitHight);
        _bottomObj.DOLocalMoveY(_uiBottomInitHight, 0.5f);
    }

    private void BottomDown()
    {
        // The bar slides back to y 0 and the viewport regains its full measured height.
        _bottomObj.DOLocalMoveY(0, 0.5f);
        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight);
    }

    private void InitBottom(LegionMember member)
    {
        // Called by a category with the picked member; it decides which action buttons apply, then
        // raises the bar.
        _member = member;
        LegionSelf self = Player.Instance.LegionMgr.Self;


        //是不是本军团的成员
        bool isSelfLegion = self != null && self.Id == LegionInfo.Id;
        
        //是不是自己
        bool isNotSelf = _member.PlayerID != Player.Instance.UserID;
        

        //第一个按键是不是自己:自己0个按键  不是自己是一个按键
        _memberInfoBtn.gameObject.SetActive(true);
        // Messaging is hidden when the picked member is the local player.
        _sendMsgBtn.gameObject.SetActive(isNotSelf);

        //第二个按键是不是自己 是自己显示代运输，如果是同一个军团  1个按键 如果不是军团0个按键
        bool isShowTransportBtn = isSelfLegion  && isNotSelf;
        // Transport needs both conditions: the local player is in this same legion and the picked
        // member is someone else.
        _transportBtn.gameObject.SetActive(isShowTransportBtn);

        //第三个按键是不是自己  如果自己是军团长  并且对方是 成员 才显示

        bool isShowOutBtn = isShowTransportBtn && (self.SelfMemberInfo.Post.Jurisdiction & 256L)>0 
            && _member.Post == LegionPost.Value.Member;
        // Removal further needs the Jurisdiction flag 256 and a target who holds no post.
        _outBtn.gameObject.SetActive(isShowOutBtn);

        //第四个按键是不是自己  如果自己是军团长 就显示禅让按键
        bool isShowDemiseBtn = isShowTransportBtn && (self.SelfMemberInfo.Post.Jurisdiction & 8L) > 0;
        // Handing over the marshal post needs the Jurisdiction flag 8, on top of the transport
        // conditions.
        _demiseBtn.gameObject.SetActive(isShowDemiseBtn);
        BottomUp();
    }

    private void OnClick_MemberInfo()
    {
        Debug.LogFormat("执行玩家信息！");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, _member.PlayerID);
        // Every bar action ends with BottomDown, so the bar hides once the action has started.
        BottomDown();
    }

    private void OnClick_SendMsg()
    {
        Debug.LogFormat("执行发消息！");
        OtherPlayerInfo otherPlayerInfo = new OtherPlayerInfo() { ID = _member.PlayerID, PlayerName = _member.PlayerName, HeroHead= _member.PlayerHead };
        UIManager.Instance.ShowWindow(WINDOW_DEF.PrivateSocialWindow, 1, otherPlayerInfo);
        BottomDown();
    }

    private void OnClick_Transport()
    {
        Debug.LogFormat("执行援助！");
        UIManager.Instance.ShowWindow(WINDOW_DEF.TransportAidWindow, _member.PlayerID);
        BottomDown();
    }

    private void Onclick_Demise()
    {
        Debug.LogFormat("执行元帅禅让！");
        // Demise does not target the picked member directly; it opens the assignment prompt for
        // the Marshal post config.
        LegionPost legionPost=BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)LegionPost.Value.Marshal);
        MemberPostAssignPrompt.Show(legionPost);
        BottomDown();
    }

    private void Onclick_Out()
    {
        Debug.LogFormat("执行踢人事件！");
        // The list refreshes only when a Legion_RemoveMember command arrives, not from this call.
        new RqtLegionRemoveMember(_member.PlayerID).Exec();
        BottomDown();
    }
}
