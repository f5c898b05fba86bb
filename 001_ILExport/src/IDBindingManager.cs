/*
 * Holds platform-account bindings keyed by a small sid, filled from configuration when the manager
 * is constructed. ReadByte updates those entries from a server payload. BindPlatFormId and
 * RelieveBind change one entry's platform id and dispatch "PlatForm_Bind_Update". The list and
 * IsBind queries treat a non-empty PlatformId as bound and an empty one as unbound.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 绑定管理类
/// </summary>
public class IDBindingManager
{
    /// <summary>
    /// 所有绑定
    /// </summary>
    private Dictionary<ushort, IDBinding> dataDy;

    /// <summary>
    /// 构造
    /// </summary>
    public IDBindingManager()
    {
        // The set of sids is fixed here by configuration. Later calls only update existing entries
        // and never add new ones.
        dataDy = Core.BaseConfig<IDBinding, IDBindingFactory>.CreateEntities();
    }

    /// <summary>
    /// 转换到列表
    /// </summary>
    public List<IDBinding> ToList()
    {
        List<IDBinding> list = new List<IDBinding>();
        foreach (IDBinding data in dataDy.Values)
        {
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    public void ReadByte(Core.ByteArray data)
    {
        // The entry count is a single byte, so one payload can carry at most 255 entries.
        byte count = data.ReadUInt8();
        for (byte i = 0; i < count; i++)
        {
            byte sid = data.ReadUInt8();
            if(dataDy.ContainsKey(sid))
            {
                dataDy[sid].ReadByte(data);
            }
            else
            {
                // An unknown sid is logged, and one UTF-8 string is consumed in place of the
                // entry's payload so the loop can move on to the next sid.
                Debug.LogFormat("bind sid is error {0}", sid);
                data.ReadUTF8();
            }
        }
    }

    /// <summary>
    /// 绑定平台账号
    /// </summary>
    /// <param name="bindSid"></param>
    /// <param name="platformId"></param>
    public void BindPlatFormId(byte bindSid, string platformId)
    {
        if(dataDy.ContainsKey(bindSid))
        {
            dataDy[bindSid].SetPlatformId(platformId);
            // The update command is dispatched only when the sid exists. An unknown sid is ignored
            // silently.
            Core.CMDCenter.DispatchCmd("PlatForm_Bind_Update");
        }
    }

    /// <summary>
    /// 解除绑定
    /// </summary>
    public void RelieveBind(byte bindSid)
    {
        if (dataDy.ContainsKey(bindSid))
        {
            // Unbinding stores an empty string, which GetBindPlatFormList and IsBind both read as
            // unbound.
            dataDy[bindSid].SetPlatformId(string.Empty);
            Core.CMDCenter.DispatchCmd("PlatForm_Bind_Update");
        }
    }

    /// <summary>
    /// 获取绑定过平台id的绑定账户
    /// </summary>
    public List<IDBinding> GetBindPlatFormList()
    {
        List<IDBinding> dataList = new List<IDBinding>();
        foreach (IDBinding data in dataDy.Values)
        {
            if (data.PlatformId.Length > 0)
            {
                dataList.Add(data);
            }
        }
        return dataList;
    }

    /// <summary>
    /// 是否绑定平台账号
    /// </summary>
    public bool IsBind
    {
        get
        {
            // This returns true as soon as any single entry has a non-empty PlatformId, and false
            // when no entry does.
            foreach (IDBinding data in dataDy.Values)
            {
                if(data.PlatformId.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
