/*
 * Holds the client-side state of the player's own legion on top of the base Legion data: gold,
 * wage claims, join applications, time-help requests, military-experience rewards, recent war
 * messages and property logs. Decode methods read each part from a ByteArray in a fixed field
 * order, usually clearing the target collection first. Setter and remove methods change fields and
 * then broadcast a named command through CMDCenter so listeners can refresh. The war-message list
 * and its NeedUpdate flag are shared by DecodeWarMsgList, DecodeLastWarMsg and the read/checked
 * methods. Every collection this class declares, and _techMgr, is created in the constructor, so
 * later calls rely on it having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
/// <summary>
/// 玩家所属军团
/// </summary>
public class LegionSelf : Legion
{
    #region 变量             
    /// <summary>
    /// Read as a 32-bit int by DecodeWagesPayState; nothing else in this class changes it.
    /// </summary>
    protected int _paiedWageTime;        //玩家上次领取工资时间

    /// <summary>
    /// Overwritten by Decode and SetGold; CostGoldBuyBuff and CheckToken read it.
    /// </summary>
    protected int _gold;          //军团金币
    protected LegionSelfMemberInfo _selfMemberInfo;        //玩家军团信息
    protected List<LegionApply> _applyList;        //军团申请名单
    protected LegionTechManager _techMgr;         //科技管理器

    /// <summary>
    /// Read with ReadUInt8, so its range is 0 to 255.
    /// </summary>
    protected byte _paiedWagesCountOfWeek;     //周领取工资次数


    /// <summary>
    /// Hidden from debugger variable views; it is written only through the private MilitaryExp
    /// setter in DecodeMilitaryAward.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _militaryExp;         //军事经验
    protected List<TimeHelpInfo> _timeHelpList;        //时间帮助信息

    /// <summary>
    /// SetIntroduction sets it to 1 and CheckedLegionIntroduction sets it back to 0.
    /// </summary>
    private int _legionIntroductionmoidfyCount;     //修改宗旨的提醒开关 0：不提醒 1：提醒
    /// <summary>
    /// Keyed by reward Id. Because DecodeMilitaryAward uses Dictionary.Add, a repeated Id within
    /// one packet throws.
    /// </summary>
    private Dictionary<int, LegionMilitaryReward> _legionMilitaryAwardDict;     //军团军事经验未领取的奖励
    /// <summary>
    /// After every change to the reward dictionary, this is reset to whether the dictionary still
    /// has entries.
    /// </summary>
    private bool _legionMilitaryAwardNeedReceive;       //军团军事经验是否需要领取奖励

    /// <summary>
    /// Replaced by DecodeWarMsgList and appended to by DecodeLastWarMsg.
    /// </summary>
    private List<LegionMessage> _legionWarMsg;      //军团最近战况
    private bool _legionWarMsgNeedUpdate;       //是否需要更新战况

    private List<LegionMessage> _legionPropertyDonateMsg;     //军团资产捐赠信息
    private List<LegionMessage> _legionPropertyExpendMsg;    //军团资产消耗信息
    /// <summary>
    /// True from construction until the first DecodeWarMsgList call, which marks the war list as
    /// requested.
    /// </summary>
    private bool _notRqt;      //通知程序表示战况消息没有请求
    #endregion

    #region 属性            
    /// <summary>
    /// 玩家上次领取工资时间
    /// </summary>
    public int PaiedWageTime
    {
        get
        {
            return _paiedWageTime;
        }
    }
    /// <summary>
    /// 军团金币
    /// </summary>
    public int Gold
    {
        get
        {
            return _gold;
        }
    }

    /// <summary>
    /// 玩家军团信息
    /// </summary>
    public LegionSelfMemberInfo SelfMemberInfo
    {
        get { return _selfMemberInfo; }
    }

    /// <summary>
    /// 军团申请名单
    /// </summary>
    public List<LegionApply> ApplyList
    {
        get { return _applyList; }
    }

    /// <summary>
    /// 科技管理器
    /// </summary>
    public LegionTechManager TechMgr
    {
        get { return _techMgr; }
    }

    /// <summary>
    /// 军事经验
    /// </summary>
    public int MilitaryExp
    {
        private set
        {
            _militaryExp = value;
        }
        get
        {
            return _militaryExp;
        }
    }

    /// <summary>
    /// 周领取次数
    /// </summary>
    public byte PaiedWagesCountOfWeek
    {
        get
        {
            return _paiedWagesCountOfWeek;
        }
    }

    /// <summary>
    /// 时间帮助信息
    /// </summary>
    public List<TimeHelpInfo> TimeHelpList
    {
        get { return _timeHelpList; }
    }
    /// <summary>
    /// 军团宗旨是否修改
    /// </summary>
    public int LegionIntroductionmoidfyCount
    {
        get { return _legionIntroductionmoidfyCount; }
    }

    /// <summary>
    /// 军团军事经验未领取的奖励列表
    /// </summary>
    public List<LegionMilitaryReward> LegionMilitaryAwardList
    {
        // Builds a new list on each call, in the dictionary's enumeration order, so callers can
        // change it without touching the dictionary.
        get { return _legionMilitaryAwardDict.Values.ToList(); }
    }

    /// <summary>
    /// 军团军事经验是否需要领取奖励
    /// </summary>
    public bool LegionMilitaryAwardNeedReceive
    {
        get { return _legionMilitaryAwardNeedReceive; }
    }

    /// <summary>
    /// 战况列表
    /// </summary>
    public List<LegionMessage> LegionWarMsg
    {
        get
        {
            // Sorts the shared list in place on every read, newest first. For example, times 100
            // and 250 give 250 - 100 > 0, so the entry at 250 comes first.
            _legionWarMsg.Sort((x, y) =>
            {
                return y.Time - x.Time;
            });
            return _legionWarMsg;
        }
    }

    /// <summary>
    /// 是否需要更新战况 RecentWarPanel打开时调用
    /// </summary>
    public bool LegionWarMsgNeedUpdate
    {
        get { return _legionWarMsgNeedUpdate; }
    }

    /// <summary>
    /// 检测是否已读所有战况
    /// </summary>
    /// <returns></returns>
    public bool CheckLegionWarMsgReaded()
    {

        // Each pass reads LegionWarMsg again, which re-sorts the list. An empty list returns true.
        for (int i = 0; i < LegionWarMsg.Count; i++)
        {
            if (!LegionWarMsg[i].GetReadState())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 设置所有消息为已读
    /// </summary>
    public void SetLegionWarMsgReaded()
    {
        // Goes through the property, so the list is sorted before each message is flagged as read.
        for (int i = 0; i < LegionWarMsg.Count; i++)
        {
            (LegionWarMsg[i] as LegionWarMessage).SetResded(true);
        }
        // Raises the same command as a new war message so listeners re-check the read state.
        CMDCenter.DispatchCmd("Legion_RecentWarNeedUpdate");
    }

    /// <summary>
    /// 军团资产捐赠信息
    /// </summary>
    public List<LegionMessage> LegionPropertyDonateMsg
    {
        get { return _legionPropertyDonateMsg; }
    }

    /// <summary>
    /// 军团资产支出信息列表
    /// </summary>
    public List<LegionMessage> LegionPropertyExpendMsg
    {
        get { return _legionPropertyExpendMsg; }
    }
    #endregion

    #region 逻辑方法        
    /// <summary>
    /// 设置大厅坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetHallCoordinate(int x, int y)
    {
        // Writes base-class fields directly. Unlike the other setters here, it dispatches no
        // command.
        _hallX = x;
        _hallY = y;
        Debug.LogFormat("会议厅迁移成功X：{0} Y:{1}", _hallX, _hallY);

    }

    /// <summary>
    /// 设置军团金币
    /// </summary>
    public LegionSelf SetGold(int value)
    {
        // Returns this so calls can be chained. Every gold change through this method raises
        // Legion_Goldhanged.
        _gold = value;
        Debug.LogFormat("军团金币 _gold：{0}", _gold);
        CMDCenter.DispatchCmd("Legion_Goldhanged");
        return this;
    }

    /// <summary>
    /// 设置军团统帅
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    public void SetCommand(int id, string name)
    {
        _commanderID = id;
        _commandName = name;
        CMDCenter.DispatchCmd("Legion_AssignMarshal");
    }

    /// <summary>
    /// 设置军团旗号
    /// </summary>
    /// <param name="flag"></param>
    public void SetFlag(int flag)
    {
        _flag = flag;
        CMDCenter.DispatchCmd("Legion_FlagChanged");
    }

    /// <summary>
    /// 设置军团语言
    /// </summary>
    /// <param name="lanId"></param>
    public void SetLanguage(int lanId)
    {
        // The byte cast keeps only the low 8 bits, so 300 would be stored as 44.
        _langID = (byte)lanId;
        CMDCenter.DispatchCmd("Legion_LanguageChanged");
    }

    /// <summary>
    /// 设置军团招募状态
    /// </summary>
    public string SetRecruitState(byte state)
    {
        _recruitState = state;
        CMDCenter.DispatchCmd("Legion_RecruitStateChanged");
        // Any state other than 1 picks the second text key.
        if (_recruitState == 1)
        {
            return Core.Language.Trans("##14281");
        }
        else
        {
            return Core.Language.Trans("##14282");
        }
    }

    /// <summary>
    /// 设置军团宗旨
    /// </summary>
    /// <param name="value"></param>
    public void SetIntroduction(string value)
    {
        _introduction = value;
        // Marks the introduction as modified until CheckedLegionIntroduction clears the mark.
        _legionIntroductionmoidfyCount = 1;
        CMDCenter.DispatchCmd("Legion_ModifyIntroduction");
    }

    /// <summary>
    /// 消耗综合花费购买Buff
    /// </summary>
    /// <param name="sid"></param>
    public void CostGoldBuyBuff(ushort sid)
    {
        var sysBuff = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
        // Subtracts the buff's RenewToken from current gold and sends the result through SetGold
        // so the change event fires. For example, gold 500 and RenewToken 120 leave 380.
        var value = Gold - sysBuff.RenewToken;
        SetGold(value);
        TipsCoontrol.Show(Core.Language.Trans("##14311", sysBuff.RenewToken, sysBuff.Name), 24);
    }

    /// <summary>
    /// 删除军团申请
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public List<LegionApply> RemoveApplyItem(int playerID)
    {
        // Removes only the first entry with this player id. The break is needed because count was
        // cached before removal, and indexing would go past the shortened list.
        var count = _applyList.Count;
        for (int i = 0; i < count; i++)
        {
            if (_applyList[i].PlayerID == playerID)
            {
                _applyList.RemoveAt(i);
                break;
            }
        }

        var _count = _applyList.Count;
        // The remaining number of applications is sent as the command payload.
        CMDCenter.DispatchCmd("Legion_RemoveApply", _count);
        return _applyList;
    }

    /// <summary>
    /// 删除时间帮助信息
    /// </summary>
    /// <param name="queueID"></param>
    /// <returns></returns>
    public List<TimeHelpInfo> RemoveTimeHelpInfo(int queueID)
    {
        // Same pattern as RemoveApplyItem: the first match is removed, and the break keeps the
        // cached count from running past the list.
        var count = _timeHelpList.Count;
        for (int i = 0; i < count; i++)
        {
            if (_timeHelpList[i].QueueID == queueID)
            {
                _timeHelpList.RemoveAt(i);
                break;
            }
        }

        CMDCenter.DispatchCmd("Legion_RemoveTimeHelpApply");
        return _timeHelpList;
    }

    /// <summary>
    /// 删除所有时间帮助信息
    /// </summary>
    public List<TimeHelpInfo> RemoveAllTimeHelp()
    {
        _timeHelpList.Clear();
        CMDCenter.DispatchCmd("Legion_RemoveTimeHelpApply");
        return _timeHelpList;
    }

    /// <summary>
    /// 解析协议
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public LegionSelf Decode(ByteArray data)
    {
        // The order of reads must match the stream layout: base legion fields, then a 32-bit gold
        // value, then the wage state, then the tech manager's own data.
        base.Decode(data);
        _gold = data.ReadInt32();
        DecodeWagesPayState(data);
        _techMgr.Decode(data);
        Debug.Log("My Legion info => " +
            string.Format("\n\t{0}:{1}", "ID", Id) +
            string.Format("\n\t{0}:{1}", "Name", Name) +
            string.Format("\n\t{0}:{1}", "ShortName", ShortName) +
            string.Format("\n\t{0}:{1}", "Flag", Flag) +
            string.Format("\n\t{0}:{1}", "Level", Level) +
            string.Format("\n\t{0}:{1}", "CommanderID", CommanderId) +
            string.Format("\n\t{0}:{1}", "CommanderName", CommanderName) +
            string.Format("\n\t{0}:{1}", "MemberCount", MemberCount) +
            string.Format("\n\t{0}:{1}", "MemberMaxCount", MemberMaxCount) +
            string.Format("\n\t{0}:{1}", "LangId", LangId) +
            string.Format("\n\t{0}:{1}", "DestroyNumber", DestroyNumber) +
            string.Format("\n\t{0}:{1}", "Development", Development) +
            string.Format("\n\t{0}:{1}", "Gold", Gold));
        return this;
    }

    /// <summary>
    /// 解析工资领取信息
    /// </summary>
    /// <param name="data"></param>
    public LegionSelf DecodeWagesPayState(ByteArray data)
    {
        // Layout is a 32-bit time followed by a one-byte weekly count.
        _paiedWageTime = data.ReadInt32();
        _paiedWagesCountOfWeek = data.ReadUInt8();
        return this;
    }

    /// <summary>
    /// 解析军团申请名单
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public List<LegionApply> DecodeApplyList(ByteArray data)
    {
        // Clearing first means each packet replaces the list. The count is one byte, so there are
        // at most 255 applications.
        _applyList.Clear();
        int count = data.ReadUInt8();
        _applyList.Capacity = count;
        for (int i = 0; i < count; ++i)
            _applyList.Add(new LegionApply().Decode(data));
        return _applyList;
    }

    /// <summary>
    /// 解析时间帮助信息
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public List<TimeHelpInfo> DecodeTimeHelpList(ByteArray data)
    {
        _timeHelpList.Clear();
        // This count is a 16-bit unsigned value, so up to 65535 entries.
        int count = data.ReadUInt16();
        _timeHelpList.Capacity = count;
        for (int i = 0; i < count; ++i)
            _timeHelpList.Add(new TimeHelpInfo().Decode(data));
        return _timeHelpList;
    }

    /// <summary>
    /// 军团军事经验
    /// </summary>
    /// <param name="data"></param>
    public void DecodeMilitaryAward(ByteArray data)
    {
        _legionMilitaryAwardDict.Clear();
        // Layout is a 32-bit experience value, then a 16-bit count, then for each entry a 16-bit
        // sid followed by the reward body read by ReadByte.
        MilitaryExp = data.ReadInt32();
        // The count is read as a signed Int16, so a negative value makes the loop run zero times.
        int count = data.ReadInt16();
        for (int i = 0; i < count; i++)
        {
            // The signed value is reinterpreted as ushort. For example, -1 becomes 65535 before
            // the config lookup.
            ushort sid = (ushort)data.ReadInt16();
            LegionMilitaryReward bean = BaseConfig<LegionMilitaryReward, LegionMilitaryRewardFactory>.CreateEntity(sid).ReadByte(data);
            _legionMilitaryAwardDict.Add(bean.Id, bean);
        }
        var _count = _legionMilitaryAwardDict.Count;
        // Sets the receive flag from the new count, which is also sent as the payload.
        _legionMilitaryAwardNeedReceive = _count > 0;
        CMDCenter.DispatchCmd("Legion_MilitaryRewardApply", _count);
    }

    /// <summary>
    /// 从未领奖列表中移除指定的奖励
    /// </summary>
    /// <param name="id"></param>
    public void RemoveRewardById(int id)
    {
        // An unknown id is ignored, but the flag is still recomputed and the command is still
        // sent.
        if (_legionMilitaryAwardDict.ContainsKey(id))
        {
            _legionMilitaryAwardDict.Remove(id);
        }
        var count = _legionMilitaryAwardDict.Count;
        _legionMilitaryAwardNeedReceive = count > 0;
        CMDCenter.DispatchCmd("Legion_MilitaryRemoveReward", count);
    }

    /// <summary>
    /// 清空奖励列表
    /// </summary>
    public void RemoveAllReward()
    {
        _legionMilitaryAwardDict.Clear();
        // The count is always zero right after Clear, so the flag ends up false and the payload is
        // 0.
        var count = _legionMilitaryAwardDict.Count;
        _legionMilitaryAwardNeedReceive = count > 0;
        CMDCenter.DispatchCmd("Legion_MilitaryRemoveReward", count);
    }

    /// <summary>
    /// 表示战况消息没有请求
    /// </summary>
    public bool NotRqtWarMsg
    {
        get { return _notRqt; }
    }

    /// <summary>
    /// 解析军团战况信息列表
    /// </summary>
    /// <param name="data"></param>
    public void DecodeWarMsgList(ByteArray data)
    {
        _legionWarMsg.Clear();
        // One-byte count. Messages are read in stream order; the LegionWarMsg getter sorts them
        // later.
        var count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            _legionWarMsg.Add(LegionMessage.Generate(data));
        }
        _notRqt = false;
    }

    /// <summary>
    /// 解析最近一条军团战况信息
    /// </summary>
    /// <param name="data"></param>
    public void DecodeLastWarMsg(ByteArray data)
    {
        // Any flag value other than 1 clears NeedUpdate and reads nothing more from the stream.
        int isNewMsg = data.ReadUInt8(); //标示消息是否是最新消息 0否 1是
        if (isNewMsg != 1)
        {
            _legionWarMsgNeedUpdate = false;
            return;
        }
        LegionMessage msg = LegionMessage.Generate(data);
        Debug.LogFormat("最近一条消息的id：{0}", msg.Id);
        // Only messages of the same type are compared. The returned list is sorted by ascending
        // Id, so its last element has the highest Id.
        var sameTypeList = GetMaxWarMsgByType(msg.Type);
        var count = sameTypeList.Count;
        if (count > 0)
        {
            // Compares the new Id with the highest known Id of that type. With a highest Id of 10:
            // a new Id of 10 or less is ignored, 11 is appended, and 13 signals a gap, so only the
            // update flag is raised and the message is not added.
            var res = (msg.Id - sameTypeList[count - 1].Id);
            if (res <= 0)
            {
                return;
            }
            else if (res > 1)
            {
                _legionWarMsgNeedUpdate = true;
                CMDCenter.DispatchCmd("Legion_RecentWarNeedUpdate");
            }
            else
            {
                _legionWarMsgNeedUpdate = true;
                _legionWarMsg.Add(msg);
                CMDCenter.DispatchCmd("Legion_RecentWarNeedUpdate");
            }
        }

        // isNewMsg is always 1 here because of the early return. This branch handles the first
        // message of a type, which is appended without any gap check.
        if (isNewMsg == 1
            && count <= 0)
        {
            _legionWarMsgNeedUpdate = true;
            _legionWarMsg.Add(msg);
            CMDCenter.DispatchCmd("Legion_RecentWarNeedUpdate");
        }
    }

    /// <summary>
    /// 获取指定类型的消息中id最大的项
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    List<LegionMessage> GetMaxWarMsgByType(LegionMessage.MessageType type)
    {
        // Builds a separate list, so _legionWarMsg itself is neither filtered nor reordered.
        List<LegionMessage> tempList = new List<LegionMessage>();
        for (int i = 0; i < _legionWarMsg.Count; i++)
        {
            if (_legionWarMsg[i].Type == type)
            {
                tempList.Add(_legionWarMsg[i]);
            }
        }
        tempList.Sort((x, y) =>
        {
            return x.Id - y.Id;
        });
        return tempList;
    }

    /// <summary>
    /// 解析军团资产信息
    /// </summary>
    /// <param name="data"></param>
    public void DecodePropertyMsgList(ByteArray data)
    {
        _legionPropertyDonateMsg.Clear();
        _legionPropertyExpendMsg.Clear();
        // Layout is a one-byte donate count with its messages, then a one-byte expend count with
        // its messages. Each list is then sorted newest first.
        var donateCount = data.ReadUInt8();
        for (int i = 0; i < donateCount; i++)
        {
            _legionPropertyDonateMsg.Add(LegionMessage.Generate(data));
        }
        _legionPropertyDonateMsg.Sort((x, y) =>
        {
            return y.Time - x.Time;
        });
        var expendCount = data.ReadUInt8();
        for (int i = 0; i < expendCount; i++)
        {
            _legionPropertyExpendMsg.Add(LegionMessage.Generate(data));
        }
        _legionPropertyExpendMsg.Sort((x, y) =>
        {
            return y.Time - x.Time;
        });
    }

    /// <summary>
    /// 获取全部军团资产信息
    /// </summary>
    /// <returns></returns>
    public List<LegionMessage> GetAllPropertyMsg()
    {
        // Merges both logs into a new list sorted newest first. The two source lists keep their
        // own order.
        List<LegionMessage> allList = new List<LegionMessage>();
        allList.AddRange(LegionPropertyDonateMsg);
        allList.AddRange(LegionPropertyExpendMsg);
        allList.Sort((x, y) =>
        {
            return y.Time - x.Time;
        });
        return allList;
    }

    /// <summary>
    /// 删除成员
    /// </summary>
    public void RemoveMemberById(int id)
    {
        // MemberList comes from the base class. _memberCount is resynced from the list length
        // after the scan.
        if (MemberList.Count > 0)
        {
            for (int i = 0; i < MemberList.Count; i++)
            {
                if (MemberList[i].PlayerID == id)
                {
                    Debug.LogFormat("remove member id is :{0}", id);
                    MemberList.Remove(MemberList[i]);
                }
            }
            _memberCount = (ushort)MemberList.Count;
        }
        // Dispatched even when no member matched the id.
        CMDCenter.DispatchCmd("Legion_RemoveMember", id);
    }
    /// <summary>
    /// 获取除去长官之外的所有成员列表，按职位排序 防止长官空缺的情况
    /// </summary>
    /// <returns></returns>
    public List<LegionMember> GetAllMember()
    {
        List<LegionMember> memberList = new List<LegionMember>();
        for (int i = 0; i < MemberList.Count; i++)
        {
            // Keeps only members whose Post is exactly Member.
            if (MemberList[i].Post == LegionPost.Value.Member)
            {
                memberList.Add(MemberList[i]);
            }
        }
        memberList.Sort((x, y) =>
        {
            return y.Post - x.Post;
        });
        return memberList;
    }
    /// <summary>
    /// 获取职位，成绩排序列表
    /// </summary>
    /// <returns></returns>
    public List<LegionMember> GetPostAndMember()
    {
        List<LegionMember> memberList = new List<LegionMember>();
        for (int i = 0; i < MemberList.Count; i++)
        {
            // Excludes only the Marshal post, then sorts by the numeric Post value, highest first.
            if (MemberList[i].Post != LegionPost.Value.Marshal)
            {
                memberList.Add(MemberList[i]);
            }
        }
        memberList.Sort((x, y) =>
        {
            return (int)y.Post - (int)x.Post;
        });
        return memberList;
    }
    /// <summary>
    /// 根据不同类型排序
    /// </summary>
    /// <param name="type"></param>
    public List<LegionMember> GetDonateMember(LegionRankType type)
    {
        List<LegionMember> donateList = new List<LegionMember>();
        for (int i = 0; i < MemberList.Count; i++)
        {
            // TecDonate uses this week's donation honor. Any other rank type uses last week's.
            // Only positive values are included, and they are sorted in descending order.
            if (type == LegionRankType.TecDonate ? MemberList[i].WeekTecDonateHonor > 0 : MemberList[i].LastWeekTecDonateHonor > 0)
            {
                donateList.Add(MemberList[i]);
            }
        }
        donateList.Sort((x, y) =>
        {
            return type == LegionRankType.TecDonate ? y.WeekTecDonateHonor - x.WeekTecDonateHonor : y.LastWeekTecDonateHonor - x.LastWeekTecDonateHonor;
        });
        return donateList;
    }

    /// <summary>
    /// 获取时间帮助列表当前数量
    /// </summary>
    /// <returns></returns>
    public int GetTimeHelpCount()
    {
        int count = 0;
        foreach (var item in TimeHelpList)
        {
            // Counts only requests that are not from the local player, so the player's own
            // requests do not inflate the count.
            if (item.PlayerID != Player.Instance.UserID)
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// 检测军团金币
    /// </summary>
    /// <param name="useToken"></param>
    /// <returns></returns>
    public bool CheckToken(int useToken)
    {
        // Requires gold strictly greater than the cost. For example, gold 100 and useToken 100
        // give false and show the shortage tip.
        bool isEnough = _gold > useToken;
        if (!isEnough)
        {
            TipsCoontrol.Show(Core.Language.Trans("##14297"), 24);
        }
        return isEnough;
    }

    /// <summary>
    /// 检查过军团消息
    /// </summary>
    public void CheckedLegionRecentWar()
    {
        // Called after the war list has been viewed. It clears the flag and sends the same command
        // so indicators refresh.
        _legionWarMsgNeedUpdate = false;
        CMDCenter.DispatchCmd("Legion_RecentWarNeedUpdate");
    }

    /// <summary>
    /// 检查过军团宗旨
    /// </summary>
    public void CheckedLegionIntroduction()
    {
        // Clears the modified mark and sends its new value, 0, as the payload.
        _legionIntroductionmoidfyCount = 0;
        CMDCenter.DispatchCmd("Legion_ModifyIntroductionNotice", LegionIntroductionmoidfyCount);
    }
    #endregion

    #region 构造函数                 
    /// <summary>
    /// _notRqt starts true so callers can tell the war list has not been requested yet. The other
    /// flags and counters start at zero or false.
    /// </summary>
    public LegionSelf()
        : base()
    {
        _selfMemberInfo = new LegionSelfMemberInfo();
        _applyList = new List<LegionApply>();
        _techMgr = new LegionTechManager();
        _paiedWageTime = 0;
        _paiedWagesCountOfWeek = 0;
        _timeHelpList = new List<TimeHelpInfo>();

        _legionIntroductionmoidfyCount = 0;
        _legionMilitaryAwardDict = new Dictionary<int, LegionMilitaryReward>();
        _legionMilitaryAwardNeedReceive = false;

        _legionWarMsg = new List<LegionMessage>();
        _legionWarMsgNeedUpdate = false;

        _legionPropertyDonateMsg = new List<LegionMessage>();
        _legionPropertyExpendMsg = new List<LegionMessage>();
        _notRqt = true;
    }
    #endregion
}
