/*
 * Keeps the client-side state of miracle sites on the map. Its lists are filled from server
 * ByteArray packets, and callers get copies of them; helper methods decide a site's cell state or
 * send sign and integral requests. Each packet handler reads fields in a fixed wire order and
 * fills its list. Most handlers then dispatch a named command through CMDCenter, so listeners can
 * read the new data with the matching getter. State is shared through the lazily created Instance,
 * and every method and property first hands the call to FixerEx when its static override object is
 * set.
 */
using System;
using System.Collections.Generic;
using Core;
using HotIL.Generated;
using UnityEngine;

public class MapMiracleManager
{
    private static MapMiracleManager instance;

    public static MapMiracleManager Instance
    {
        get
        {
            // Created on first access. The constructor is public, so other instances can also be
            // made, and each holds its own lists.
            if (__fix_get_Instance__ != null) return (MapMiracleManager) FixerEx.__FixFunction_0__((HotIL.Fixer) __fix_get_Instance__);

            if (instance == null)
            {
                instance = new MapMiracleManager();
            }
            return instance;
        }
    }

    private static object __fix_get_Instance__;

    /// <summary>
    /// Open miracle sites. ByteData replaces this list, and the state helpers and MiracleIsOpen
    /// search it by SID.
    /// </summary>
    private readonly List<MpaMiracleData> miracleInfo;
    /// <summary>
    /// Filled by Decode, which clears it first.
    /// </summary>
    private readonly List<MapMiracleWarInfoData> warInfo;
    /// <summary>
    /// Filled by BytesRead, which appends without clearing.
    /// </summary>
    private readonly List<MapMiracleOccRecordData> occInfo;
    /// <summary>
    /// Gains one entry per ByteRankData call; only ClearRankInfo empties it.
    /// </summary>
    private readonly List<MapMiracleOtherRankData> rankInfo;
    /// <summary>
    /// Holds at most one entry, since ByteBuffData clears the list before adding.
    /// </summary>
    private readonly List<MapMiracleCheckBuffData> checkBuffInfo;
    /// <summary>
    /// Replaced in full by ByteAttackListData.
    /// </summary>
    private readonly List<MapSetDeBuffListData> attackListInfo;
    /// <summary>
    /// Replaced by BytesOccupyIntegral and sorted in place each time GetOccupyIntegralInfo reads
    /// it.
    /// </summary>
    private readonly List<MapMiracleOccupyIntegralData> occupyIntegralInfo;

    public MapMiracleManager()
    {
        miracleInfo=new List<MpaMiracleData>();
        warInfo = new List<MapMiracleWarInfoData>();
        occInfo=new List<MapMiracleOccRecordData>();
        rankInfo=new List<MapMiracleOtherRankData>();
        checkBuffInfo=new List<MapMiracleCheckBuffData>();
        attackListInfo=new List<MapSetDeBuffListData>();
        occupyIntegralInfo=new List<MapMiracleOccupyIntegralData>();
        // Unlike in the methods, the override here runs in addition to the body, after all seven
        // lists exist.
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;

    public void ClearList()
    {
        if (__fix_ClearList__ != null) { FixerEx.__FixFunction_4__((HotIL.Fixer) __fix_ClearList__, this); return; }

        // Only the open-site list is emptied; the other six lists keep their contents.
        miracleInfo.Clear();
    }
    private static object __fix_ClearList__;

    public void ByteData(ByteArray data)
    {
        if (__fix_ByteData__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_ByteData__, this, data); return; }

        // Packet layout is one byte count N, then N MpaMiracleData records, each read by its
        // constructor. Clearing first makes the list match the latest packet; a count of 0 leaves
        // it empty.
        miracleInfo.Clear();
        byte num = data.ReadUInt8();
        Debug.Log("开放数量"+ num);
        for (int i = 0; i < num; i++)
        {
            miracleInfo.Add(new MpaMiracleData(data));
        }
        // Dispatched only after the list is complete, so Map_GetMiracleInfo listeners can call
        // GetMiracleInfo and see every record.
        Core.CMDCenter.DispatchCmd("Map_GetMiracleInfo");
    }
    private static object __fix_ByteData__;

    public List<MapSetDeBuffListData> GetAttackListInfo()
    {
        if (__fix_GetAttackListInfo__ != null) return (System.Collections.Generic.List<MapSetDeBuffListData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetAttackListInfo__, this);
        // Returns a shallow copy, so callers can reorder or shrink the result without changing the
        // stored list; the items themselves are shared. The other getters copy the same way.
        return new List<MapSetDeBuffListData>(attackListInfo);
    }
    private static object __fix_GetAttackListInfo__;

    public void ByteAttackListData(ByteArray data)
    {
        if (__fix_ByteAttackListData__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_ByteAttackListData__, this, data); return; }

        // Packet layout is a byte count, then that many MapSetDeBuffListData records. The value
        // returned by ByteRead is what gets stored.
        attackListInfo.Clear();
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            attackListInfo.Add(new MapSetDeBuffListData().ByteRead(data));
        }
        Core.CMDCenter.DispatchCmd("Map_GetAttackList");
    }
    private static object __fix_ByteAttackListData__;

    public List<MapMiracleOccupyIntegralData> GetOccupyIntegralInfo()
    {
        if (__fix_GetOccupyIntegralInfo__ != null) return (System.Collections.Generic.List<MapMiracleOccupyIntegralData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetOccupyIntegralInfo__, this);
        // Sorts the stored list in place by Integral, highest first, and then copies it. For
        // example, integrals 5, 20 and 12 come back as 20, 12 and 5.
        occupyIntegralInfo.Sort((MapMiracleOccupyIntegralData a,MapMiracleOccupyIntegralData b)=> { return b.Integral - a.Integral; });
        return new List<MapMiracleOccupyIntegralData>(occupyIntegralInfo);
    }
    private static object __fix_GetOccupyIntegralInfo__;

    public void BytesOccupyIntegral(ByteArray data)
    {
        if (__fix_BytesOccupyIntegral__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_BytesOccupyIntegral__, this, data); return; }

        occupyIntegralInfo.Clear();
        // A leading Int32 comes before the count byte. It must be read so the records start at the
        // right offset; its value is not kept.
        int ver = data.ReadInt32();
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            occupyIntegralInfo.Add(new MapMiracleOccupyIntegralData().BytesRead(data));
        }
        Core.CMDCenter.DispatchCmd("Map_GetIntegral");
    }
    private static object __fix_BytesOccupyIntegral__;

    public void ClearRankInfo()
    {
        if (__fix_ClearRankInfo__ != null) { FixerEx.__FixFunction_4__((HotIL.Fixer) __fix_ClearRankInfo__, this); return; }

        // Needed between rank requests, because ByteRankData only appends.
        rankInfo.Clear();
    }
    private static object __fix_ClearRankInfo__;

    public List<MapMiracleOtherRankData> GetRankInfo()
    {
        if (__fix_GetRankInfo__ != null) return (System.Collections.Generic.List<MapMiracleOtherRankData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetRankInfo__, this);
        return new List<MapMiracleOtherRankData>(rankInfo);
    }
    private static object __fix_GetRankInfo__;

    public void ByteRankData(ByteArray data)
    {
        if (__fix_ByteRankData__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_ByteRankData__, this, data); return; }

        // Each rank packet carries one record. It is added to the existing entries before
        // Map_MiracleRankRes is dispatched.
        rankInfo.Add(new MapMiracleOtherRankData().BytesRead(data));
        Core.CMDCenter.DispatchCmd("Map_MiracleRankRes");
    }
    private static object __fix_ByteRankData__;

    public List<MapMiracleCheckBuffData> GetMiracleBuffInfo()
    {
        if (__fix_GetMiracleBuffInfo__ != null) return (System.Collections.Generic.List<MapMiracleCheckBuffData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetMiracleBuffInfo__, this);
        return new List<MapMiracleCheckBuffData>(checkBuffInfo);
    }
    private static object __fix_GetMiracleBuffInfo__;

    public void ByteBuffData(ByteArray data)
    {
        if (__fix_ByteBuffData__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_ByteBuffData__, this, data); return; }

        // Clearing first leaves only the record from the latest buff packet.
        checkBuffInfo.Clear();
        checkBuffInfo.Add(new MapMiracleCheckBuffData().BytesRead(data));
        Core.CMDCenter.DispatchCmd("Map_MiracleCheckBuf");
    }
    private static object __fix_ByteBuffData__;

    public List<MpaMiracleData> GetMiracleInfo()
    {
        if (__fix_GetMiracleInfo__ != null) return (System.Collections.Generic.List<MpaMiracleData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetMiracleInfo__, this);
        return new List<MpaMiracleData>(miracleInfo);
    }
    private static object __fix_GetMiracleInfo__;

    public List<MapMiracleWarInfoData> GetWarInfo()
    {
        if (__fix_GetWarInfo__ != null) return (System.Collections.Generic.List<MapMiracleWarInfoData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetWarInfo__, this);
        return new List<MapMiracleWarInfoData>(warInfo);
    }
    private static object __fix_GetWarInfo__;

    public List<MapMiracleOccRecordData> GetOccInfo()
    {
        if (__fix_GetOccInfo__ != null) return (System.Collections.Generic.List<MapMiracleOccRecordData>) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_GetOccInfo__, this);
        return new List<MapMiracleOccRecordData>(occInfo);
    }
    private static object __fix_GetOccInfo__;

    public MapEnumManager.MapCellStateEnum GetBMiracleState(MapDataSpecial data)
    {
        if (__fix_GetBMiracleState__ != null) return FixerEx.__FixFunction_224__((HotIL.Fixer) __fix_GetBMiracleState__, this, data);

        // Looks for the site whose SID equals data.TargetId, and only the first match counts. No
        // match, including an empty list, gives CloseBMiracle. A match gives DetailsBMiracle when
        // the player's legion Id equals the cell's LegionId or OccId. Any other match gives
        // BMiracle, including when the player has no legion.
        if (miracleInfo.Count != 0)
        {
            foreach (var t in miracleInfo)
            {
                if (t.SID == data.TargetId)
                {
                    if (Player.Instance.LegionMgr.Self != null)
                    {
                        if (data.LegionId == Player.Instance.LegionMgr.Self.Id || data.OccId == Player.Instance.LegionMgr.Self.Id)
                        {
                            return MapEnumManager.MapCellStateEnum.DetailsBMiracle;
                        }
                        return MapEnumManager.MapCellStateEnum.BMiracle;
                    }
                    return MapEnumManager.MapCellStateEnum.BMiracle;
                }
            }
        }
        return MapEnumManager.MapCellStateEnum.CloseBMiracle;
    }
    private static object __fix_GetBMiracleState__;

    public MapEnumManager.MapCellStateEnum GetSMiracleState(MapDataSpecial data)
    {
        if (__fix_GetSMiracleState__ != null) return FixerEx.__FixFunction_224__((HotIL.Fixer) __fix_GetSMiracleState__, this, data);

        // Same lookup as GetBMiracleState, returning the S states instead: DetailsSMiracle,
        // SMiracle or CloseSMiracle.
        if (miracleInfo.Count!=0)
        {
            foreach (var t in miracleInfo)
            {
                if (t.SID == data.TargetId)
                {
                    if (Player.Instance.LegionMgr.Self != null)
                    {
                        if (data.LegionId == Player.Instance.LegionMgr.Self.Id || data.OccId == Player.Instance.LegionMgr.Self.Id)
                        {
                            return MapEnumManager.MapCellStateEnum.DetailsSMiracle;
                        }
                        return MapEnumManager.MapCellStateEnum.SMiracle;
                    }
                    return MapEnumManager.MapCellStateEnum.SMiracle;
                }
            }
        }
        return MapEnumManager.MapCellStateEnum.CloseSMiracle;
    }
    private static object __fix_GetSMiracleState__;

    public MapMiracleManager BytesRead(ByteArray data)
    {
        if (__fix_BytesRead__ != null) return (MapMiracleManager) FixerEx.__FixFunction_18__((HotIL.Fixer) __fix_BytesRead__, this, data);

        // Packet layout is a byte count, then that many MapMiracleOccRecordData records. Entries
        // are appended without clearing, and no command is dispatched. Returns this so calls can
        // be chained.
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            occInfo.Add(new MapMiracleOccRecordData().BytesRead(data));
        }
        return this;
    }
    private static object __fix_BytesRead__;

    public MapMiracleManager Decode(ByteArray data)
    {
        if (__fix_Decode__ != null) return (MapMiracleManager) FixerEx.__FixFunction_18__((HotIL.Fixer) __fix_Decode__, this, data);
        warInfo.Clear();
        // The count is a signed 16-bit value, so zero or a negative count adds nothing. The list
        // is still cleared and Map_MiracleWarInfo is still dispatched.
        short num = data.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            warInfo.Add(new MapMiracleWarInfoData().BytesRead(data));
        }
        Core.CMDCenter.DispatchCmd("Map_MiracleWarInfo");
        return this;
    }
    private static object __fix_Decode__;

    /// <summary>
    /// 获取军团旗帜
    /// </summary>
    /// <param name="data">形式为：256 * shennum(EF) + 16 * baonum(AF) + xinum(4F)</param>
    public List<LegionFlag> GetLegionFlag(int data)
    {
        if (__fix_GetLegionFlag__ != null) return (System.Collections.Generic.List<LegionFlag>) FixerEx.__FixFunction_16__((HotIL.Fixer) __fix_GetLegionFlag__, this, data);
        byte header, body, pattern;
        // A data value of 0 uses config ids 1, 2 and 3 directly. Any other value is split into
        // three ids by LegionFlagUtils.Decode.
        if (data == 0)
        {
            header = 1;
            body = 2;
            pattern = 3;
        }
        else
        {
            LegionFlagUtils.Decode(data, out header, out body, out pattern);
        }

        // When a lookup returns null, each part falls back to the id it would have for data 0. The
        // result always holds three entries, in header, body, pattern order.
        LegionFlag headerFlag = Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(header)??Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(1);
        LegionFlag bodyFlag = Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(body)??Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(2);
        LegionFlag patternFlag = Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(pattern)??Core.BaseConfig<LegionFlag, LegionFlagFactory>.GetConfig(3);
        List<LegionFlag> result = new List<LegionFlag>(3)
        {
            headerFlag,
            bodyFlag,
            patternFlag
        };
        return result;
    }
    private static object __fix_GetLegionFlag__;

    public bool IsCanSetJudge()
    {
        if (__fix_IsCanSetJudge__ != null) return FixerEx.__FixFunction_14__((HotIL.Fixer) __fix_IsCanSetJudge__, this);
        LegionSelf mine = Player.Instance.LegionMgr.Self;
        // True only when the player belongs to a legion and holds the Marshal post.
        return mine != null && mine.SelfMemberInfo.PostValue == LegionPost.Value.Marshal;
    }
    private static object __fix_IsCanSetJudge__;

    public bool IsStateBySMiracle(int sid)
    {
        if (__fix_IsStateBySMiracle__ != null) return FixerEx.__FixFunction_39__((HotIL.Fixer) __fix_IsStateBySMiracle__, this, sid);
        // Compares the id with the fixed value 11. RequestWarInfoData uses the answer to choose
        // which state helper to consult.
        return sid == 11;
    }
    private static object __fix_IsStateBySMiracle__;

    /// <summary>
    /// 请求战力数据
    /// </summary>
    public void RequestWarInfoData(MapDataSpecial data)
    {
        if (__fix_RequestWarInfoData__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_RequestWarInfoData__, this, data); return; }

        // Sends NetMapMiracleGetIntegral unless the site's state is the Sign or Close variant.
        // When IsStateBySMiracle is true, the B state helper is consulted; otherwise the S one is.
        // Each branch calls its helper twice, and each call walks miracleInfo again.
        if (IsStateBySMiracle(data.TargetId))
        {
            if (GetBMiracleState(data) != MapEnumManager.MapCellStateEnum.SignBMiracle && GetBMiracleState(data) != MapEnumManager.MapCellStateEnum.CloseBMiracle)
            {
                // The byte cast keeps only the low 8 bits of TargetId; for example, 300 becomes
                // 44.
                new NetMapMiracleGetIntegral((byte)data.TargetId).Exec();
            }
        }
        else
        {
            if (GetSMiracleState(data) != MapEnumManager.MapCellStateEnum.SignSMiracle && GetSMiracleState(data) != MapEnumManager.MapCellStateEnum.CloseSMiracle)
            {
                new NetMapMiracleGetIntegral((byte)data.TargetId).Exec();
            }
        }
    }
    private static object __fix_RequestWarInfoData__;

    /// <summary>
    /// 进行镇守设置
    /// </summary>
    /// <param name="signGold">设置所需元宝</param>
    public void IsRightSign(int signGold,byte sid)
    {
        if (__fix_IsRightSign__ != null) { FixerEx.__FixFunction_41__((HotIL.Fixer) __fix_IsRightSign__, this, signGold, sid); return; }
        // Only the first case that applies runs. With no legion, tip ##10634 is shown. A Marshal
        // whose mine.Gold is at least signGold sends NetMapMiracleSign; for example, Gold 500 with
        // signGold 500 sends. A Marshal with less gold sees ##10616, and any other post sees
        // ##10598.
        LegionSelf mine = Player.Instance.LegionMgr.Self;
        if (mine == null)
            TipsCoontrol.Show(Core.Language.Trans("##10634"), 24);
        else
        {
            if (mine.SelfMemberInfo.PostValue == LegionPost.Value.Marshal)
            {
                if (mine.Gold >= signGold)
                {
                    new NetMapMiracleSign(sid).Exec();
                }
                else
                {
                    TipsCoontrol.Show(Core.Language.Trans("##10616"), 24);
                }
            }
            else
            {
                TipsCoontrol.Show(Core.Language.Trans("##10598"), 24);
            }
        }
    }
    private static object __fix_IsRightSign__;

    public bool MiracleIsOpen(MapDataSpecial data)
    {
        if (__fix_MiracleIsOpen__ != null) return FixerEx.__FixFunction_12__((HotIL.Fixer) __fix_MiracleIsOpen__, this, data);
        // Returns true when any open site's SID equals data.TargetId; an empty list gives false.
        if (miracleInfo.Count == 0)
            return false;
        {
            foreach (var t in miracleInfo)
            {
                if (t.SID == data.TargetId)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private static object __fix_MiracleIsOpen__;

    public void ChangeMiracleDefensePoint(ByteArray data)
    {
        if (__fix_ChangeMiracleDefensePoint__ != null) { FixerEx.__FixFunction_6__((HotIL.Fixer) __fix_ChangeMiracleDefensePoint__, this, data); return; }
        // Packet fields are read in this order: Int16 site id, Int16 std, Int32 miraclehp, Int32
        // hp.
        short mid = data.ReadInt16();
        short std = data.ReadInt16();
        int miraclehp = data.ReadInt32();
        int hp = data.ReadInt32();
        Dictionary<ushort, MapSpecialCell> hunchencell =
        Core.SingletonBehaviour<MapSpecialManager>.Instance.GetSpecicalCellDic();
        // Every special cell whose TargetId matches the site id is updated. If none match, the
        // packet is still read and nothing changes.
        foreach (MapSpecialCell t in hunchencell.Values)
        {
            if (t.Data.TargetId == mid)
            {
                t.Data.UpdateDefensePoint(std, miraclehp, hp);
            }
        }
    }
    private static object __fix_ChangeMiracleDefensePoint__;
}
