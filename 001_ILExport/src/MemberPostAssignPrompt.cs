/*
 * Popup that lists legion members to pick from, in one of two modes set by the Show overload that
 * opens it. Show(short) sets Sid, which lists every member along with the current miracle buff
 * list and sends a set-buff request for the picked member. Show(LegionPost) sets Post, which lists
 * members for a post appointment, or a narrower list with a marshal request when the post is
 * marshal. Picking a buff target closes the popup at once, while appointment requests close it
 * only when the response reports success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MemberPostAssignPrompt : UIPrompt, UnityEngine.EventSystems.IPointerClickHandler
{
    [SerializeField]
    GameObject tipObj = null;
    [UnityEngine.SerializeField] protected ScrollRect _uiMemberContainer;
    [UnityEngine.SerializeField] protected AssignMemberItem item_t;
    [SerializeField]
    private Text title = null;

    protected short sid;
    public short Sid
    {
        set
        {
            sid = value;
            //设置军团成员的buff
            List<LegionMember> list = Player.Instance.LegionMgr.Self.GetAllMember();
            // Assigning Sid stores it and also rebuilds the list, so OnClickSetBuff later reads
            // the stored value.
            UpdateList(list, OnClickSetBuff);
        }
        get { return sid; }

    }
    protected void UpdateList(List<LegionMember> list, System.Action<LegionMember> action)
    {
        var container = this._uiMemberContainer.content.transform;
        title.text = Core.Language.Trans("##10607");
        // remove all
        foreach (var child in container)
        {
            UnityEngine.Object.Destroy((child as Transform).gameObject);
        }
        //生成军团
        if (list.Count > 0)
        {
            tipObj.SetActive(false);
            
            // Every item receives the legionBuf list of the first buff info entry. OnClickSetBuff
            // checks against this same list.
            var currentBuff = MapMiracleManager.Instance.GetMiracleBuffInfo()[0];
            var currentBuffList = currentBuff.legionBuf;
            foreach (var i in list)
            {
                AssignMemberItem item = UnityEngine.Object.Instantiate<AssignMemberItem>(item_t, container, false);
                item.LegionBuf = currentBuffList;             
                item.Data = i;
                item._OnSelected = action;
            }
        }
        else
        {
            tipObj.SetActive(true);
        }
    }
    //设置Buff
    protected void OnClickSetBuff(LegionMember m)
    {
        bool isContains = false;
        MapMiracleCheckBuffData miracleCheckBuffData = MapMiracleManager.Instance.GetMiracleBuffInfo()[0];
        // A member whose PlayerID already matches a buff's MID counts as already appointed. The
        // popup then shows a tip and stays open.
        foreach (var buff in miracleCheckBuffData.legionBuf)
        {
            if (buff.MID == m.PlayerID)
            {
                isContains = true;
                break;
            }             
        }
        //此成员已被任命状态
        if (isContains)
        {
            TipsCoontrol.Show(Core.Language.Trans("##10605"), 24);
            return;
        }
        else
        {
            // Only this branch reaches the Close below, so the popup closes as soon as the request
            // is sent, without waiting for its response.
            NetMapMiracleSetBuf Set = new NetMapMiracleSetBuf(11, Sid, m.PlayerID);
            Set.Exec();
        }
        this.Close();

    }

    public static void Show(short id)
    {
        var window = UIPrompt.Show("UPrefabs/Window/Legion/MemberList/MemberPostAssignPrompt.prefab");
        window.GetComponent<MemberPostAssignPrompt>().Sid = id;
    }

    protected LegionPost _post;
    public LegionPost Post
    {
        get { return this._post; }
        set
        {
            this._post = value;
            // Post is stored before this comparison, so the selection handlers read the new post
            // through Post.
            if (Post != Core.BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)LegionPost.Value.Marshal))
            {
                //普通任命，全员显示
                List<LegionMember> list = Player.Instance.LegionMgr.Self.GetAllMember();
                UpdateState(list, OnSelected);
            }
            else
            {
                //元帅任命，只有成员跟副团长能选择（并且不显示副团长的列表）
                List<LegionMember> list = Player.Instance.LegionMgr.Self.GetPostAndMember();
                UpdateState(list, OnSelectedMarshal);
            }
        }
    }
    /// <summary>
    /// Does the same rebuild as UpdateList, but without giving buff data to the items.
    /// </summary>
    protected void UpdateState(List<LegionMember> list, System.Action<LegionMember> action)
    {
        var container = this._uiMemberContainer.content.transform;
        // remove all
        foreach (var child in container)
        {
            UnityEngine.Object.Destroy((child as Transform).gameObject);
        }
        //生成军团
        if (list.Count > 0)
        {
            tipObj.SetActive(false);
            foreach (var i in list)
            {
                AssignMemberItem item = UnityEngine.Object.Instantiate<AssignMemberItem>(item_t, container, false);
                item.Data = i;
                item._OnSelected = action;
            }
        }
        else
        {
            tipObj.SetActive(true);
        }
    }
    protected void OnSelected(LegionMember member)
    {
        // Post.Sid is passed as the post enum value through a numeric cast.
        RqtLegionPostAppointment request = new RqtLegionPostAppointment(member.PlayerID, (LegionPost.Value)Post.Sid);
        request.Exec();
    }
    protected void OnSelectedMarshal(LegionMember member)
    {
        UnityEngine.Debug.LogFormat("Select Mashal id is:{0}", member.PlayerID);
        new RqtAssignmentMarshal(member.PlayerID).Exec();
    }
    public static void Show(LegionPost post)
    {
        var window = UIPrompt.Show("UPrefabs/Window/Legion/MemberList/MemberPostAssignPrompt.prefab");
        window.GetComponent<MemberPostAssignPrompt>().Post = post;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtLegionPostAppointment)
        {
            //任命军团成员
            MyErrResponse errResponse = response as MyErrResponse;
            // A non-zero error code keeps the popup open, so another member can be picked.
            if (errResponse.ErrCode == 0)
            {
                Close();
            }
        }
        if (requester is RqtAssignmentMarshal)
        {
            //任命元帅
            MyErrResponse errResponse = response as MyErrResponse;
            if (errResponse.ErrCode == 0)
            {
                Close();
            }
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Only clicks on the popup's own backdrop close it, not clicks on its items.
        if(eventData.pointerEnter == this.gameObject)
        {
            this.Close();
        }
    }
}
