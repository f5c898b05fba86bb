/*
 * Tracks the player's buffs. On construction and on Reset it loads the configured buff shells and
 * sorts BaseGain config entries by effect type into personal, legion-tech and legion-post-whole
 * tables, while m_usefulBGains holds the buffs active right now, keyed by sid. Server data arrives
 * through ReadByte, which sends a full list and clears the active table first, or through ReadOne,
 * which sends a single record. Each record stamps its completion time onto the matching shell, the
 * matching personal or legion-post-whole entry, and the active entry. The "ServerTime" command
 * drives HandlerCmd, which removes expired buffs; removals and updates recompute player status
 * properties and dispatch a BaseGain command to listeners.
 */
using Core;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// buff收获
/// </summary>
public class BaseGainManager : ICmdReceiver
{
    /// <summary>
    /// 基础的buff外壳
    /// </summary>
    private Dictionary<ushort, PropBuffType> m_BuffShell;
    /// <summary>
    /// 个人的buff
    /// </summary>
    private Dictionary<ushort, BaseGain> m_PersonBuff;
    /// <summary>
    /// 军団科技的buff
    /// </summary>
    private Dictionary<ushort, BaseGain> m_LegionTecBuff;
    /// <summary>
    /// 军团全体buff
    /// </summary>
    private Dictionary<ushort, BaseGain> m_LegionPostWholeBuff;

    /// <summary>
    /// 有用的buff
    /// </summary>
    private Dictionary<ushort, BaseGain> m_usefulBGains;
    /// <summary>
    /// 构造函数
    /// </summary>
    public BaseGainManager()
    {
        // All tables must exist before InitBuff runs, because it adds entries into the three
        // category tables.
        m_BuffShell = new Dictionary<ushort, PropBuffType>();
        m_PersonBuff = new Dictionary<ushort, BaseGain>();
        m_LegionTecBuff = new Dictionary<ushort, BaseGain>();
        m_LegionPostWholeBuff = new Dictionary<ushort, BaseGain>();
        m_usefulBGains = new Dictionary<ushort, BaseGain>();

        //注册监视数据命令
        this.RegistCmd("ServerTime", false, CmdPriority.HIGHEST);
        InitBuff();
    }

    /// <summary>
    /// 获取所有基础的BuffShell，按sid升序排列
    /// </summary>
    /// <returns></returns>
    public List<PropBuffType> GetBaseBuffShellDatas()
    {
        // The empty list is replaced by the ToList snapshot, so sorting never reorders the
        // dictionary itself.
        List<PropBuffType> list = new List<PropBuffType>();
        list = m_BuffShell.Values.ToList();
        list.Sort((x, y) => x.Sid - y.Sid);
        return list;
    }

    /// <summary>
    /// 按sid检查基础的buff壳
    /// </summary>
    /// <param name="buffSid"></param>
    /// <returns></returns>
    public PropBuffType CheckBuffShellBySid(ushort buffSid)
    {
        // Linear scan that returns the first shell whose sid set holds buffSid, or null if none
        // does. If a sid sits in two shells, dictionary enumeration order picks which one is
        // returned.
        foreach (var item in m_BuffShell.Values)
        {
            if (item.IsContainSid(buffSid))
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取所有有效的BaseBuff
    /// </summary>
    /// <returns></returns>
    public List<BaseGain> GetBaseDatas()
    {
        // Only active buffs of the base, novice and training effect types are kept, sorted by
        // ascending Priority, so priorities 3 and 1 come back as 1 then 3.
        List<BaseGain> baseGains = new List<BaseGain>();

        foreach (var item in m_usefulBGains.Values)
        {
            if (item.EffectType == BaseGain.BASE_BUFF ||
                item.EffectType == BaseGain.NOVICE_BUFF ||
                item.EffectType == BaseGain.TRAIN_BUFF)
            {
                baseGains.Add(item);
            }
        }
        baseGains.Sort((x, y) => x.Priority - y.Priority); //buff按优先值从小到大排列
        return baseGains;
    }

    public List<BaseGain> GetPersonBuffDatas()
    {
        // Returns every configured personal buff, active or not, ordered by sid. ReadOne, ReadByte
        // and UpdateUserBuffBySid keep their CompleteTime updated.
        List<BaseGain> list = new List<BaseGain>();
        list = m_PersonBuff.Values.ToList();
        list.Sort((x, y) => x.Sid - y.Sid);
        return list;
    }

    public List<BaseGain> GetLegionTecDatas()
    {
        // Merges all configured legion-tech buffs with the active legion-post-whole and
        // miracle-whole buffs. Their effect types differ, so no sid appears twice.
        List<BaseGain> list = new List<BaseGain>();
        list.AddRange(m_LegionTecBuff.Values.ToList());

        foreach (var item in m_usefulBGains.Values)
        {
            if (item.EffectType == BaseGain.LEGION_POST_WHOLE_BUFF || item.EffectType == BaseGain.GREAT_SMALL_MIRACL_WHOLE_BUFF)
            {
                list.Add(item);
            }
        }

        list.Sort((x, y) => x.Priority - y.Priority); //buff按优先值从小到大排列
        return list;
    }

    //军团职位全体
    public List<BaseGain> GetLegionWholeDatas()
    {
        // Configured legion-post-whole buffs plus the active miracle-whole ones, sorted by
        // priority.
        List<BaseGain> list = new List<BaseGain>();
        list.AddRange(m_LegionPostWholeBuff.Values.ToList());

        foreach (var item in m_usefulBGains.Values)
        {
            if (item.EffectType == BaseGain.GREAT_SMALL_MIRACL_WHOLE_BUFF)
            {
                list.Add(item);
            }
        }
        list.Sort((x, y) => x.Priority - y.Priority); //buff按优先值从小到大排列
        return list;
    }

    /// <summary>
    /// 给投资直接获取的用
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public bool IsHaveBuffBySelfPost(BaseGain buff)
    {
        // True when the local player's legion post value, cast to byte, appears in the buff's
        // RenewPosts. For example, post 3 matches RenewPosts {1, 3}.
        Byte[] postArr = buff.RenewPosts;
        List<byte> list = postArr.ToList();

        byte post = (byte)Player.Instance.LegionMgr.Self.SelfMemberInfo.PostValue;

        if (list.Contains(post))
        {
            return true;
        }
        return false;

    }

    public List<BaseGain> GetBaseDataFromUsefulDatas()
    {
        List<BaseGain> list = new List<BaseGain>();
        // Walks every shell's sid array and collects the entries that are active. The result is
        // unsorted, and a sid listed in two shells is added twice.
        foreach (var item in m_BuffShell.Values)
        {
            foreach (var sid in item.BuffSidArr)
            {
                if (m_usefulBGains.ContainsKey(sid))
                {
                    list.Add(m_usefulBGains[sid]);
                }

            }
        }

        return list;
    }

    public List<BaseGain> GetUsefulDatas()
    {
        // Returns a snapshot list, so callers such as HandlerCmd can remove from the dictionary
        // while walking it.
        return m_usefulBGains.Values.ToList();
    }

    public bool IsUseful(ushort sid)
    {
        return m_usefulBGains.ContainsKey(sid);
    }

    public BaseGain GetBaseGain(ushort sid)
    {
        BaseGain buff;
        // Yields null when the sid is not active.
        m_usefulBGains.TryGetValue(sid, out buff);

        return buff;
    }

    public void RemoveBySid(ushort sid)
    {
        if (m_usefulBGains.ContainsKey(sid))
        {
            m_usefulBGains.Remove(sid);
        }

        // Clears the owning shell so it no longer reports an active sid. The status recompute and
        // the dispatch below run even when the sid was not active.
        PropBuffType shell = CheckBuffShellBySid(sid);
        if (shell != null)
        {
            shell.CompleteTime = 0;
            shell.UsefulBuffsid = 0;
        }

        Player.Instance.UpdateStatusProperty(false, false, false);
        CMDCenter.DispatchCmd("BaseGain_RemoveBuff", sid);
    }

    /// <summary>
    /// 更新指定的buff的新的结束时间(需要支持更新过期时间)
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="newTime"></param>
    public void UpdateUserBuffBySid(ushort sid, int newTime)
    {
        BaseGain buff = null;
        // An inactive sid is created from config and added here with no legion-post-person check,
        // and its shell is left untouched.
        if (m_usefulBGains.ContainsKey(sid))
        {
            buff = m_usefulBGains[sid];
        }
        else
        {
            buff = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
            m_usefulBGains.Add(sid, buff);
        }

        buff.CompleteTime = newTime;

        if (m_PersonBuff.ContainsKey(sid))
        {
            m_PersonBuff[sid].CompleteTime = newTime;
        }

        Player.Instance.UpdateStatusProperty(false, false, false);
        CMDCenter.DispatchCmd("BaseGain_RemoveBuff", sid);
    }

    /// <summary>
    /// 初始化Buff
    /// </summary>
    private void InitBuff()
    {
        // Each effect type outside the three categories goes only into the active table, when the
        // server reports it. Dictionary.Add throws on a duplicate key, so the category tables must
        // be empty before this runs.
        m_BuffShell = BaseConfig<PropBuffType, PropBuffTypeFactory>.CreateEntities();

        Dictionary<ushort, BaseGain> list = BaseConfig<BaseGain, BaseGainFactory>.CreateEntities();
        foreach (var item in list.Values)
        {
            if (item.EffectType == BaseGain.PERSON_BUFF)
            {
                m_PersonBuff.Add(item.Sid, item);
            }
            else if (item.EffectType == BaseGain.LEGION_TEC_BUFF)
            {
                m_LegionTecBuff.Add(item.Sid, item);
            }
            else if (item.EffectType == BaseGain.LEGION_POST_WHOLE_BUFF)
            {
                m_LegionPostWholeBuff.Add(item.Sid, item);
            }
        }
    }

    public bool IsBaseBuffBySid(ushort sid)
    {
        // Reads config, not active state. It is true only for BASE_BUFF, not for novice or
        // training buffs.
        BaseGain baseGain = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
        if (baseGain.EffectType == BaseGain.BASE_BUFF)
        {
            return true;
        }
        return false;
    }

    public bool CheckLegionPostSingleBySid(ushort sid)
    {
        BaseGain baseGain = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
        if (baseGain.EffectType == BaseGain.LEGION_POST_PERSON_BUFF)
        {
            return true;
        }
        return false;
    }

    public bool CheckNoviceBuffBySid(ushort sid)
    {
        // Compares the config entry's sid against a fixed value rather than checking its effect
        // type.
        BaseGain baseGain = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);

        if (baseGain.Sid == 50)
        {
            return true;
        }
        return false;
    }

    public bool CheckFanaticalBuff()
    {
        // True only when an active entry has the fixed Sid; an empty table gives false.
        foreach (var item in m_usefulBGains.Values)
        {
            if (item.Sid == 60)
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckProtectBuff()
    {
        foreach (var item in m_usefulBGains.Values)
        {
            if (item.Sid == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取名流
    /// </summary>
    /// <returns></returns>
    public List<BaseGain> GetCelebritiesDataFromUsefulDatas()
    {
        // Active celebrity buffs, ascending by Priority.
        List<BaseGain> list = new List<BaseGain>();
        foreach (var item in m_usefulBGains.Values)
        {
            if (item.EffectType == BaseGain.CELEBRITIES_BUFF)
            {
                list.Add(item);
            }
        }

        list.Sort((x, y) => x.Priority - y.Priority); //buff按优先值从小到大排列
        return list;
    }

    public void ReadOne(ByteArray data)
    {
        // The record is an Int16 sid read as ushort, so -1 becomes 65535, followed by an Int32
        // completion time that HandlerCmd compares against ServerUTC.
        ushort sid = (ushort)data.ReadInt16();
        int newTime = data.ReadInt32();


        PropBuffType shell = CheckBuffShellBySid(sid);
        if (shell != null)
        {
            shell.CompleteTime = newTime;
            shell.UsefulBuffsid = sid;
        }

        if (m_PersonBuff.ContainsKey(sid))
        {
            m_PersonBuff[sid].CompleteTime = newTime;
        }

        if (m_LegionPostWholeBuff.ContainsKey(sid))
        {
            m_LegionPostWholeBuff[sid].CompleteTime = newTime;
        }

        // A new sid is created from config with the received time and keyed by its own Sid.
        if (!m_usefulBGains.ContainsKey(sid))
        {
            BaseGain buff = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
            buff.CompleteTime = newTime;
            m_usefulBGains.Add(buff.Sid, buff);

            // A legion-post-person buff is added and then removed at once, so it never stays
            // active, although the shell and category updates above have already been applied.
            if (CheckLegionPostSingleBySid(sid)) //屏蔽军团职位
            {
                UnityEngine.Debug.LogFormat("屏蔽的军团职位buff sid：{0}，name:{1}", buff.Sid, buff.Name);
                m_usefulBGains.Remove(sid);
            }
        }
        else
        {
            m_usefulBGains[sid].CompleteTime = newTime;
        }

        // The status recompute must follow the table change so that properties include the new
        // buff.
        Player.Instance.UpdateStatusProperty(false, false, false);
        CMDCenter.DispatchCmd("BaseGain_RefreshBuffTime", sid);
    }


    public void ReadByte(ByteArray data)
    {
        // Only the active table is cleared. Shells and category entries keep the times they last
        // received unless this list updates them.
        m_usefulBGains.Clear();

        // The count is one byte, so a list holds at most 255 records.
        byte count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            ushort sid = (ushort)data.ReadInt16();
            int newTime = data.ReadInt32();
            PropBuffType shell = CheckBuffShellBySid(sid);
            if (shell != null)
            {
                shell.CompleteTime = newTime;
                shell.UsefulBuffsid = sid;
            }

            if (m_PersonBuff.ContainsKey(sid))
            {
                m_PersonBuff[sid].CompleteTime = newTime;
            }

            if (m_LegionPostWholeBuff.ContainsKey(sid))
            {
                m_LegionPostWholeBuff[sid].CompleteTime = newTime;
            }

            if (!m_usefulBGains.ContainsKey(sid))
            {
                BaseGain buff = BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(sid);
                buff.CompleteTime = newTime;
                m_usefulBGains.Add(buff.Sid, buff);

                if (CheckLegionPostSingleBySid(sid)) //屏蔽军团职位
                {
                    UnityEngine.Debug.LogFormat("屏蔽的军团职位buff sid：{0}，name:{1}", buff.Sid, buff.Name);
                    m_usefulBGains.Remove(sid);
                }

            }
            else
            {
                m_usefulBGains[sid].CompleteTime = newTime;
            }
        }
        // Dispatches without a sid and without the status recompute that ReadOne performs.
        CMDCenter.DispatchCmd("BaseGain_RefreshBuff");
    }

    /// <summary>
    /// 获取属性集合
    /// </summary>
    /// <returns></returns>
    public StatusPropertyCollect GetAllStatusProperty()
    {
        // Adds the status properties of every active buff through StatusPropertyCollect's +
        // operator, skipping buffs that have none.
        var list = GetUsefulDatas();
        StatusPropertyCollect collect = new StatusPropertyCollect();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetStatusProperty() != null)
            {
                collect += list[i].GetStatusProperty();
            }
        }
        return collect;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        // Works on a snapshot because RemoveBySid changes m_usefulBGains, and changing a
        // dictionary while enumerating it throws.
        var list = GetUsefulDatas();
        int count = list.Count;
        if (count > 0)
        {
            switch (cmd)
            {
                case "ServerTime":
                    int serverTime = ServerDateSync.Instance.ServerUTC;
                    for (int i = count - 1; i >= 0; i--)
                    {
                        var buff = list[i];
                        // The comparison is strict: a buff ending at 1000 survives server time
                        // 1000 and is removed at 1001, and each removal triggers its own recompute
                        // and dispatch.
                        if (serverTime > buff.CompleteTime)
                        {
                            RemoveBySid(buff.Sid);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

    }

    public void Reset()
    {
        // The category tables are cleared before InitBuff, which would otherwise throw on
        // re-adding the same sids.
        m_BuffShell.Clear();
        m_PersonBuff.Clear();
        m_LegionTecBuff.Clear();
        m_LegionPostWholeBuff.Clear();
        m_usefulBGains.Clear();
        Player.Instance.UpdateStatusProperty(false, false, false);
        InitBuff();
    }
}
