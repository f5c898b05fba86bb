/*
 * Keeps the client's legion state (the player's own legion, the browsed and searched legion lists
 * and the legion store goods) and updates it from binary server messages. Decode, Join and the
 * list decoders fill that state. ReadLegionChange reads an event code and passes the rest of the
 * message to one of the private Receive handlers held in _wantDoEvent. Handlers change Self or the
 * player's coin and gold, show tips, and raise CMDCenter commands so other code can react. A
 * ServerTime command, subscribed in the constructor, drives the removal of expired military
 * awards.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;


public class LegionManager : ICmdReceiver
{
    protected LegionSelf _self;
    protected List<Legion> _legionList;
    protected List<Legion> _searchLegionList;
    protected List<LegionGoods> _legionStoreGoodsList;
    /// <summary>
    /// Maps each event code byte to its handler. It is filled once in InitWantDoEvent and read by
    /// ReadLegionChange.
    /// </summary>
    private Dictionary<byte, WantDoEvent> _wantDoEvent;
    /// <summary>
    /// Handler shape: each handler gets the message with the event code already consumed and reads
    /// its own fields from the rest.
    /// </summary>
    private delegate void WantDoEvent(ByteArray data);

    //规定事件
    private const byte APPLY_JION_LEGION = 1;
    /// <summary>
    /// Event codes of the legion change broadcast. Each value from 1 to 14 is bound to one handler
    /// in InitWantDoEvent, so the values must stay distinct or Dictionary.Add throws there.
    /// </summary>
    private const byte REMOVE_MEMBER = 2;
    private const byte OUT_LEGION = 3;
    private const byte ASSIGN_MARSHAL = 4;
    private const byte APPLY_TIME_HELP = 5;
    private const byte WAGES_PAYOFF = 6;
    private const byte TEC_GOLD_DONATE = 7;
    private const byte TEC_PROP_DONATE = 8;
    private const byte LEGION_RECRUIT_STATE = 9;
    private const byte LEGION_ADD_MEMBER = 10;
    private const byte MODIFY_LEGION_INTRODUTE = 11;
    private const byte MODIFY_LEGION_FLAG = 12;
    private const byte MODIFY_LEGION_LANGUAGE = 13;
    private const byte WAGES_GAINED = 14;
    public LegionSelf Self
    {
        get { return _self; }
    }

    public List<Legion> LegionList
    {
        get { return _legionList; }
    }

    public List<Legion> SearchLegionList
    {
        get { return _searchLegionList; }
    }

    public List<LegionGoods> LegionStoreGoodsList
    {
        get { return _legionStoreGoodsList; }
    }
    //军团信息同步
    public LegionSelf CreateSelf()
    {
        // Replaces any previous Self with a fresh instance and returns it, so callers can create
        // and decode in one expression.
        return this._self = new LegionSelf();
    }
    /// <summary>
    /// Drops Self and empties the browsed legion list and the store goods, then raises
    /// Legion_OutLegion so listeners can update.
    /// </summary>
    public void ClearLegionManager()
    {
        this._self = null;
        this._legionList.Clear();
        this._legionStoreGoodsList.Clear();
        CMDCenter.DispatchCmd("Legion_OutLegion");
    }
    public void Decode(ByteArray data)
    {
        // Type byte 1 carries the legion's own fields followed by the player's member info, read
        // in that order. Any other type reads nothing more and leaves Self unchanged.
        byte infoType = data.ReadUInt8();
        if (infoType == 1)
        {
            this.CreateSelf().Decode(data);
            this._self.SelfMemberInfo.Decode(data);
        }
    }

    /// <summary>
    /// Lists arrive in pages: startIndex 0 starts a fresh list and any other value appends. For
    /// example, a page of 20 followed by a page with startIndex 20 and 15 entries leaves 35
    /// legions, with Capacity set to 35 before the adds.
    /// </summary>
    public void DecodeLegionList(ByteArray data, int startIndex)
    {
        if (startIndex == 0)
        {
            this._legionList.Clear();
        }
        // The count is a 16-bit value followed by that many legion records.
        int size = data.ReadInt16();
        _legionList.Capacity = _legionList.Count + size;
        for (int i = 0; i < size; i++)
        {
            this._legionList.Add(new Legion().DecodeSample(data));
        }
    }
    /// <summary>
    /// Uses the same paging as DecodeLegionList, but fills the search results list, so browsing and
    /// searching keep separate lists.
    /// </summary>
    public void DecodeSearchLegionList(ByteArray data, int startIndex)
    {
        if (startIndex == 0)
        {
            this._searchLegionList.Clear();
        }
        int size = data.ReadInt16();
        _searchLegionList.Capacity = _searchLegionList.Count + size;
        for (int i = 0; i < size; i++)
        {
            this._searchLegionList.Add(new Legion().DecodeSample(data));
        }
    }
    /// <summary>
    /// Decodes the member list into every browsed legion whose Id matches. If none matches, the
    /// data is not read at all.
    /// </summary>
    public void RefreshLegionListInfo(int id, ByteArray data)
    {
        for (int i = 0; i < _legionList.Count; i++)
        {
            if (_legionList[i].Id == id)
            {
                _legionList[i].DecodeMemberList(data);
            }
        }
    }
    /// <summary>
    /// 军团商店列表
    /// </summary>
    /// <param name="data"></param>
    public void DecodeSotreGoodsList(ByteArray data)
    {
        // The store list is always replaced whole. Its count is a single byte, so one message
        // holds at most 255 goods.
        _legionStoreGoodsList.Clear();
        int size = data.ReadUInt8();

        _legionStoreGoodsList.Capacity = size;

        for (int i = 0; i < size; i++)
        {
            this._legionStoreGoodsList.Add(new LegionGoods().BytesRead(data));
        }
    }

    /// <summary>
    /// Creates empty lists so the decoders can append at once, subscribes to ServerTime so
    /// HandlerCmd gets it, and builds the event table.
    /// </summary>
    public LegionManager()
    {
        this._legionList = new List<Legion>();
        this._searchLegionList = new List<Legion>();
        this._legionStoreGoodsList = new List<LegionGoods>();
        _isShowLegionInvitation = false;
        this.RegistCmd("ServerTime");
        InitWantDoEvent();
    }
    private void InitWantDoEvent()
    {
        _wantDoEvent = new Dictionary<byte, WantDoEvent>();
        _wantDoEvent.Add(APPLY_JION_LEGION, ReceiveLegionApply);
        _wantDoEvent.Add(REMOVE_MEMBER, ReceiveLegionRemoveMember);
        _wantDoEvent.Add(OUT_LEGION, ReceiveOutLegion);
        _wantDoEvent.Add(ASSIGN_MARSHAL, ReceiveAssignMarshal);
        _wantDoEvent.Add(APPLY_TIME_HELP, ReceiveTimeHelp);
        _wantDoEvent.Add(WAGES_PAYOFF, ReceiveWagesPayOff);
        _wantDoEvent.Add(TEC_GOLD_DONATE, ReceiveTecGoldDonate);
        _wantDoEvent.Add(TEC_PROP_DONATE, ReceiveTecPropDonate);
        _wantDoEvent.Add(LEGION_RECRUIT_STATE, ReceiveLegionRecruitState);
        _wantDoEvent.Add(LEGION_ADD_MEMBER, ReceiveDirectEntry);
        _wantDoEvent.Add(MODIFY_LEGION_INTRODUTE, ReceiveModifyIntroduction);
        _wantDoEvent.Add(MODIFY_LEGION_FLAG, ReceiveModifyFlag);
        _wantDoEvent.Add(MODIFY_LEGION_LANGUAGE, ReceiveModifyLanguage);
        _wantDoEvent.Add(WAGES_GAINED, ReceiveWagesGain);
    }

    /// <summary>
    /// 接收到入团申请
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveLegionApply(ByteArray data)
    {
        Debug.LogFormat("接收到推送-入团申请");
        // Raises Legion_ApplyJoin only if the player's post has the 2 bit set in its jurisdiction
        // mask. With no Self, the lifted comparison is false and nothing is raised.
        if ((Self?.SelfMemberInfo.Post.Jurisdiction & 2) > 0)
        {
            CMDCenter.DispatchCmd("Legion_ApplyJoin");
        }
    }
    /// <summary>
    /// 收到推送-被服务器通知，被官员踢出军团
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveLegionRemoveMember(ByteArray data)
    {
        Debug.LogFormat("接收到推送-踢人");

        int playerId = data.ReadInt32();
        // If the removed player is this user, all legion state is cleared. Otherwise the name is
        // looked up before removal so the tip can still show it.
        if ((int)playerId == Player.Instance.UserID)
        {
            ClearLegionManager();
        }
        else
        {
            LegionMember member = Self?.GetMemberByPlayerId(playerId);
            TipsCoontrol.Show(Language.Trans("##14269", member?.PlayerName));
            this.Self.RemoveMemberById(playerId);
        }
    }
    /// <summary>
    /// 接收到退出军团
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveOutLegion(ByteArray data)
    {
        Debug.LogFormat("接收到推送-退出军团");

        int playerId = data.ReadInt32();
        // The user's own exit does nothing here; only other members are dropped from Self.
        if ((int)playerId != Player.Instance.UserID)
        {
            LegionMember member = Self?.GetMemberByPlayerId(playerId);
            this.Self.RemoveMemberById(playerId);

        }
    }
    /// <summary>
    /// 元帅禅让
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveAssignMarshal(ByteArray data)
    {
        // The new marshal's id comes first, then the old one. Both the user's own record and the
        // member list entries are updated, and the null-conditional calls skip ids that are not in
        // the list.
        var newMarshalId = data.ReadInt32();
        var oldMarshalId = data.ReadInt32();
        Debug.LogFormat("接收到推送-元帅禅让:新元帅的id{0},老元帅id{1}", newMarshalId, oldMarshalId);
        Player player = Player.Instance;
        if (newMarshalId == player.UserID)
        {
            this.Self.SelfMemberInfo.SetPost(LegionPost.Value.Marshal);//自己变成元帅
        }
        if (oldMarshalId == player.UserID)
        {
            this.Self.SelfMemberInfo.SetPost(LegionPost.Value.Member);//老元帅是自己的话降职为普通成员
        }
        this.Self.GetMemberByPlayerId(newMarshalId)?.SetPost(LegionPost.Value.Marshal);//新的元帅
        this.Self.GetMemberByPlayerId(oldMarshalId)?.SetPost(LegionPost.Value.Member);//老的元帅    

        CMDCenter.DispatchCmd("Legion_AssignMarshal");
    }
    /// <summary>
    /// 科技/建筑 请求帮助
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveTimeHelp(ByteArray data)
    {
        Debug.LogFormat("接收到推送-时间帮助申请");
        CMDCenter.DispatchCmd("Legion_ApplyTimeHelp");
    }

    /// <summary>
    /// 工资发放
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveWagesPayOff(ByteArray data)
    {
        Debug.LogFormat("接收到推送-工资发放");
        // Reads the payer's id, then the legion's gold total, which replaces Self's gold.
        int playerId = data.ReadInt32();
        int gold = data.ReadInt32();
        Self?.SetGold(gold);
        LegionMember member = Self?.GetMemberByPlayerId(playerId);
        TipsCoontrol.Show(Language.Trans("##14275", member?.PlayerName));
    }
    /// <summary>
    /// 科技金币捐献
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveTecGoldDonate(ByteArray data)
    {
        Debug.LogFormat("接收到推送-科技金币捐献");
        int playerid = data.ReadInt32();
        short num = data.ReadInt16();
        int collectiveGold = data.ReadInt32();
        // The tip shows the gold added, taken from the old and new totals: with 1000 before and
        // 1300 in the message, differenceGold is 300. It has to be computed before SetGold
        // overwrites the old value.
        int differenceGold = collectiveGold - Self.Gold;
        Self?.SetGold(collectiveGold);
        LegionMember member = Self?.GetMemberByPlayerId(playerid);
        TipsCoontrol.Show(Language.Trans("##14258", member?.PlayerName, num, differenceGold));
    }
    /// <summary>
    /// 科技道具捐献
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveTecPropDonate(ByteArray data)
    {
        Debug.LogFormat("接收到推送-科技道具捐献");
        int playerid = data.ReadInt32();
        short num = data.ReadInt16();
        LegionMember member = Self?.GetMemberByPlayerId(playerid);
        TipsCoontrol.Show(Language.Trans("##14259", member?.PlayerName, num));
    }

    /// <summary>
    /// 军团招募状态改变
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveLegionRecruitState(ByteArray data)
    {
        Debug.LogFormat("接收到推送-军团招募状态改变");
        int callId = data.ReadInt32();
        // The state is sent as two bytes, and the cast keeps only the low 8 bits.
        byte state = (byte)data.ReadInt16();

        string stateStr = Self?.SetRecruitState(state);
        string postName = null;
        string name = null;
        // When the caller is the commander, the Marshal post's name is used. Otherwise the post
        // comes from the caller's member entry, and a name and title are filled only when that
        // post has the 2 jurisdiction bit; if not, both stay null in the tip.
        if (callId == Self.CommanderId)
        {
            LegionPost post = LegionPost.CreateEntity((ushort)LegionPost.Value.Marshal);
            postName = post.Name;
            name = Self.CommanderName;
        }
        else
        {
            LegionMember member = Self?.GetMemberByPlayerId(callId);
            LegionPost.Value? postValue = member?.Post;
            LegionPost post = postValue.HasValue ? LegionPost.CreateEntity((ushort)(byte)postValue.Value) : null;
            if (post != null && (post.Jurisdiction & 2) > 0)
            {
                postName = post.Name;
                name = member?.PlayerName;
            }
        }
        TipsCoontrol.Show(Language.Trans("##14287", postName, name, stateStr));
    }

    /// <summary>
    /// 直接加入
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveDirectEntry(ByteArray data)
    {
        Debug.LogFormat("接收到推送-有玩家加入军团");
        int id = data.ReadInt32();
        // Only passes the new member's id on; no local state changes here.
        CMDCenter.DispatchCmd("Legion_Add_Member", id);
    }
    /// <summary>
    /// 修改军团简介
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveModifyIntroduction(ByteArray data)
    {
        Debug.LogFormat("接收到推送-修改军团简介");
        int id = data.ReadInt32();
        string introduction = data.ReadUTF8();
        this.Self?.SetIntroduction(introduction);
        // The notice is raised only for edits made by someone else, and it carries Self's current
        // modify count.
        if (id != Player.Instance.UserID)
        {
            int count = Self.LegionIntroductionmoidfyCount;
            CMDCenter.DispatchCmd("Legion_ModifyIntroductionNotice", count);
        }
    }

    /// <summary>
    /// 修改军团旗帜
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveModifyFlag(ByteArray data)
    {
        Debug.LogFormat("接收到推送-修改军团旗帜");

        int playerId = data.ReadInt32();
        int flag = data.ReadInt32();
        int coin = data.ReadInt32();
        // The coin total in the message is applied only when this user changed the flag.
        if (playerId == Player.Instance.UserID)
        {
            Player.Instance.SetCoin(coin);
        }
        this.Self?.SetFlag(flag);
    }
    /// <summary>
    /// 修改军团语言
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveModifyLanguage(ByteArray data)
    {
        Debug.LogFormat("接收到推送-修改军团语言");

        // The changer's id is read to step past it before the language value.
        int id = data.ReadInt32();
        int language = data.ReadInt32();
        this.Self?.SetLanguage(language);
    }

    /// <summary>
    /// 获取工资
    /// </summary>
    /// <param name="data"></param>
    private void ReceiveWagesGain(ByteArray data)
    {
        Debug.LogFormat("接收到推送- 获得工资");

        int sGold = data.ReadInt32();
        Player.Instance.SetSubGold(sGold);
        TipsCoontrol.Show(Language.Trans("##14227", sGold));
    }
    /// <summary>
    /// 玩家自己加入成功
    /// </summary>
    /// <param name="data"></param>
    public void Join(ByteArray data)
    {
        // Unlike Decode, reads no type byte and no member info block, then raises
        // Legion_Joined_Legion.
        this.CreateSelf().Decode(data);
        CMDCenter.DispatchCmd("Legion_Joined_Legion");
    }
    /// <summary>
    /// 接收军团改变的消息
    /// </summary>
    /// <param name="data"></param>
    public void ReadLegionChange(ByteArray data)
    {
        // Reads the event code and hands the rest of the message to the matching handler. An
        // unknown code is only logged.
        byte eventEncode = data.ReadUInt8();
        Debug.LogFormat("推送-军团改变广播事件码：{0}", eventEncode);

        WantDoEvent doEvent;
        if (this._wantDoEvent.TryGetValue(eventEncode, out doEvent))
        {
            doEvent(data);
        }
    }
    /// <summary>
    /// 军团职位任命
    /// </summary>
    /// <param name="data"></param>
    public void ReadPostAppointment(ByteArray data)
    {
        int playerId = data.ReadInt32();
        // The post is one byte cast to LegionPost.Value. It is set on the user's own record when
        // the id matches and on the member entry if there is one; nothing happens when there is no
        // legion.
        LegionPost.Value postEncode = (LegionPost.Value)data.ReadUInt8();
        Player player = Player.Instance;
        LegionSelf legionSelf = player.LegionMgr.Self;

        if (legionSelf != null)
        {
            if (playerId == player.UserID)
            {
                legionSelf.SelfMemberInfo.SetPost(postEncode);
            }
            legionSelf.GetMemberByPlayerId(playerId)?.SetPost(postEncode);
        }
    }
    /// <summary>
    /// 时间帮助
    /// </summary>
    /// <param name="data"></param>
    public void ReadTimeHelp(ByteArray data)
    {
        // Reads the type, queue id, new completion time and requester name, in that order.
        // Building ids are looked up in the city's build queue and tech ids in the upgrade queue.
        // For any other type, or an id not found, no queue is updated and the tip gets a null item
        // name.
        TimeHelpInfo.TimeHelpType timeHelpType = (TimeHelpInfo.TimeHelpType)data.ReadUInt8();
        int id =  data.ReadInt32();
        int completeTime = data.ReadInt32();
        string name = data.ReadUTF8();//申请帮助名字
        TimeQueue timeQueue = null;
        string buildOrTecName = null;
        if (timeHelpType == TimeHelpInfo.TimeHelpType.Building)
        {
            timeQueue = Player.Instance.City.BuildInfosMgr.Get(id);
            if (timeQueue != null)
                buildOrTecName = Player.Instance.City.GetBuilding((timeQueue as BuildingBuildInfo).BuildingId).Name;
            
        }
        else if (timeHelpType == TimeHelpInfo.TimeHelpType.Tech )
        {
            timeQueue = Player.Instance.TecMgr.UpgradingMgr.Get(id);
            if (timeQueue != null)
                buildOrTecName = Technology.CreateEntity((timeQueue as TechnologyUpgradingInfo).TechnologySid).Name;
        }
        if (timeQueue!=null)
        {
            timeQueue.CompleteTime = completeTime;
        }

        TipsCoontrol.Show(Language.Trans("##14318", name, buildOrTecName));
    }
    /// <summary>
    /// 收到个人邀请信息
    /// </summary>
    /// <param name="data"></param>
    public void ReadInvatationOne(ByteArray data)
    {
        // Parses the invitation and passes the object along with Legion_InvitationInfo; no manager
        // state changes.
        LegionInvitationInfo legionInvitationInfo = new LegionInvitationInfo().ReadInitInfo(data);
        CMDCenter.DispatchCmd("Legion_InvitationInfo", legionInvitationInfo);
    }
    /// <summary>
    /// 军团邀请相关面板是否在显示状态
    /// </summary>
    private bool _isShowLegionInvitation;
    public bool IsShowLegionInvitationWindow
    {
        get { return _isShowLegionInvitation;  }
      }
    /// <summary>
    /// 更新军团邀请相关面板是否在显示状态
    /// </summary>
    /// <param name="isShow"></param>
    public void UpdateLegionInvitationWindowState(bool isShow)
    {
        _isShowLegionInvitation = isShow;
        if (_isShowLegionInvitation)
        {
            GuideTriggerControl.Instance.PauseTriggle();
        }
        else
        {
            GuideTriggerControl.Instance.UnPauseTriggle();
        }
    }
    /// <summary>
    /// On each ServerTime command, removes from Self every military award whose remaining time is
    /// zero or less. It does nothing when there is no legion.
    /// </summary>
    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            if (this.Self != null)
            {
                if (Self.LegionMilitaryAwardList.Count > 0)
                {
                    for (int i = 0; i < Self.LegionMilitaryAwardList.Count; i++)
                    {
                        if (Self.LegionMilitaryAwardList[i].GetRemainingtime() <= 0)
                        {
                            Self.RemoveRewardById(Self.LegionMilitaryAwardList[i].Id);
                        }
                    }
                }
            }
        }
    }

}
