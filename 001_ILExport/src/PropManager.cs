/*
 * Holds the player's props by sid and keeps each owned count in the Prop object itself. Server
 * streams fill the dictionary: BytesRead replaces it, and BatchBytesRead overwrites single counts.
 * UpdateProp and SetProp change counts and remove entries whose count drops to zero or below.
 * Changes send Prop_Remove, Prop_Update or Prop_UpdateBatch so listeners can refresh. UsedProp
 * takes props out of stock before running their DoUsing effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

/// <summary>
/// 道具管理器
/// </summary>
public class PropManager
{
    /// <summary>
    /// Keyed by sid. BytesRead adds only positive counts, and both UpdateProp overloads remove
    /// entries that reach zero or below.
    /// </summary>
    private Dictionary<ushort, Prop> m_props = new Dictionary<ushort, Prop>();

    /// <summary>
    /// 预设生成道具
    /// </summary>
    public List<Prop> GetPresetProps(CommonCfgType type, bool ingore = true)
    {
        // The config's Datas list gives the sids in the order they are shown.
        int[] datas = CommonConfig.GetConfig(type).Datas;
        List<Prop> list = new List<Prop>();
        Prop prop = null;
        for (int i = 0; i < datas.Length; i++)
        {
            // For a sid not held, GetProp returns a new config entity that is not stored here.
            prop = this.GetProp((ushort)datas[i]);
            if (ingore)
            {
                // With ingore set, a prop is kept only if the player owns some or it has a coin
                // price, so it can be bought.
                if (prop.Count != 0 || prop.coin != 0)
                {
                    list.Add(prop);
                }
            }
            else
            {
                list.Add(prop);
            }
        }
        return list;
    }

    /// <summary>
    /// 得到所属分组的道具列表，0 - 所有分组
    /// </summary>
    public List<Prop> GetPropsByGroup(byte group)
    {
        if (group == 0)
        {
            return this.GetPropList();
        }
        List<Prop> list = new List<Prop>();
        foreach (var current in m_props)
        {
            if (current.Value.group == group)
            {
                list.Add(current.Value);
            }
        }
        // Highest quality comes first, since the comparer subtracts a from b.
        list.Sort((Prop a, Prop b) => b.quality - a.quality);
        Prop prop = null;
        for (int i = 0; i < list.Count; i++)
        {
            // The first PropLevelCase found is moved to the front. If it is already at index 0 it
            // stays, and prop remains null.
            if (list[i] is PropLevelCase)
            {
                if (i > 0)
                {
                    prop = list[i];
                    list.RemoveAt(i);
                }
                break;
            }
        }
        if (prop != null)
        {
            list.Insert(0, prop);
        }
        return list;
    }

    /// <summary>
    /// 得到全部道具列表
    /// </summary>
    public List<Prop> GetPropList()
    {
        List<Prop> list = new List<Prop>(this.m_props.Count);
        Prop prop = null;
        foreach (var current in m_props)
        {
            // The PropLevelCase entry is kept out of the loop and inserted first, so it always
            // heads the list.
            if (current.Value is PropLevelCase)
            {
                prop = current.Value;
            }
            else
            {
                list.Add(current.Value);
            }
        }
        if (prop != null)
        {
            list.Insert(0, prop);
        }
        return list;
    }

    public PropLevelCase GetLevelCase()
    {
        foreach (var current in m_props)
        {
            PropLevelCase propLevelCase;
            if ((propLevelCase = (current.Value as PropLevelCase)) != null)
            {
                return propLevelCase;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据sid得到道具信息
    /// </summary>
    public Prop GetProp(ushort sid)
    {
        if (this.m_props.ContainsKey(sid))
        {
            return this.m_props[sid];
        }
        // Unowned sids still give a usable config entity for display, but it is not added to the
        // dictionary.
        return BaseConfig<Prop, PropFactory>.CreateEntity(sid);
    }

    /// <summary>
    /// 根据sid得到道具数量
    /// </summary>
    public int GetPropCount(ushort sid)
    {
        if (this.m_props.ContainsKey(sid))
        {
            return this.m_props[sid].Count;
        }
        return 0;
    }

    /// <summary>
    /// 根据sid判断是否拥有道具
    /// </summary>
    public bool HadProp(ushort sid)
    {
        if (this.m_props.ContainsKey(sid))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 根据sid更新道具数量
    /// </summary>
    public void UpdateProp(ushort sid, int count)
    {
        // A zero change returns at once and sends no command.
        if (count == 0)
        {
            return;
        }
        if (count > 0)
        {
            if (!this.m_props.ContainsKey(sid))
            {
                this.m_props[sid] = BaseConfig<Prop, PropFactory>.CreateEntity(sid);
            }
        }
        else if (!this.m_props.ContainsKey(sid))
        {
            Debug.LogErrorFormat("道具sid：{0}不能减少数量，因为没有该道具！", new object[] { sid });
            return;
        }
        Prop prop = this.m_props[sid];
        int count2 = prop.Count;
        prop.Count += count;
        // Once the total drops to zero or below, the entry is removed and listeners get the
        // removed object. For example, holding 2 and passing -2 removes it.
        if (prop.Count <= 0)
        {
            this.m_props.Remove(sid);
            CMDCenter.DispatchCmd("Prop_Remove", new object[] { prop });
            return;
        }
        // count2 is 0 only for an entry just created above, so a new prop sends a batch refresh. A
        // change to an existing prop sends Prop_Update with that prop.
        if (count2 == 0)
        {
            CMDCenter.DispatchCmd("Prop_UpdateBatch", new object[0]);
        }
        else
        {
            CMDCenter.DispatchCmd("Prop_Update", new object[] { prop });
        }
    }

    /// <summary>
    /// 更新道具信息，批量
    /// </summary>
    public void UpdateProp(Prop[] props)
    {
        Prop prop = null;
        for (int i = 0; i < props.Length; i++)
        {
            prop = props[i];
            if (prop.Count > 0)
            {
                // Entries are handled in order. A lowered count for a sid not held returns at
                // once: earlier entries stay applied and no Prop_UpdateBatch is sent.
                if (!this.m_props.ContainsKey(prop.Sid))
                {
                    this.m_props[prop.Sid] = BaseConfig<Prop, PropFactory>.CreateEntity(prop.Sid);
                }
            }
            else if (!this.m_props.ContainsKey(prop.Sid))
            {
                Debug.LogErrorFormat("道具sid：{0}不能减少数量，因为没有该道具！", new object[] { prop.Sid });
                return;
            }
            // prop.Count is added to the stored entry, not copied over it, so the array's props
            // only carry amounts.
            this.m_props[prop.Sid].Count += prop.Count;
            // Entries removed here send no Prop_Remove; the single batch command after the loop
            // covers all of them.
            if (this.m_props[prop.Sid].Count <= 0)
            {
                this.m_props.Remove(prop.Sid);
            }
        }
        CMDCenter.DispatchCmd("Prop_UpdateBatch", new object[0]);
    }

    /// <summary>
    /// 根据sid使用道具
    /// </summary>
    public void UsedProp(ushort sid, int count = 1)
    {
        if (this.m_props.ContainsKey(sid))
        {
            Prop prop = this.m_props[sid];
            // The count is clamped to what is owned, so asking for 5 with 3 held uses 3.
            if (prop.Count < count)
            {
                count = prop.Count;
            }
            // Stock is taken before the effect runs. The local reference stays valid even if the
            // entry was just removed, so DoUsing still works on it.
            this.UpdateProp(sid, -count);
            prop.DoUsing(count);
        }
    }

    /// <summary>
    /// 设置道具个数
    /// </summary>
    public void SetProp(ushort sid, int count)
    {
        if (!this.m_props.ContainsKey(sid))
        {
            // Setting zero on a missing sid does nothing; any other value creates the entry first.
            if (count == 0)
            {
                return;
            }
            this.m_props[sid] = BaseConfig<Prop, PropFactory>.CreateEntity(sid);
        }
        this.m_props[sid].Count = count;
        // A count of zero removes the entry and sends Prop_Remove.
        if (count == 0)
        {
            Prop obj = this.m_props[sid];
            this.m_props.Remove(sid);
            CMDCenter.DispatchCmd("Prop_Remove", new object[] { obj });
            return;
        }
        CMDCenter.DispatchCmd("Prop_Update", new object[] { this.m_props[sid] });
    }

    /// <summary>
    /// 批量解析
    /// </summary>
    public void BatchBytesRead(ByteArray data)
    {
        // The record count is one unsigned byte. Each record is a 16-bit sid followed by the
        // 32-bit count read by Prop.BytesRead.
        int num = (int)data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            ushort num2 = data.ReadUInt16();
            if (!this.m_props.ContainsKey(num2))
            {
                this.m_props[num2] = BaseConfig<Prop, PropFactory>.CreateEntity(num2);
            }
            // The read count replaces the held count. A zero read here stays in the dictionary,
            // unlike BytesRead below, which drops non-positive counts.
            this.m_props[num2].BytesRead(data);
        }
        CMDCenter.DispatchCmd("Prop_UpdateBatch", new object[0]);
    }

    /// <summary>
    /// 重置解析
    /// </summary>
    public void ResetBytesRead(ByteArray data)
    {
        // BytesRead sends nothing itself, so this adds the batch refresh after a reset.
        this.BytesRead(data);
        CMDCenter.DispatchCmd("Prop_UpdateBatch", new object[0]);
    }

    public void BytesRead(ByteArray data)
    {
        // A full load replaces all held props.
        m_props.Clear();
        // Here the record count is a 16-bit integer, and each record is a 16-bit sid followed by
        // Prop's 32-bit count.
        int num = (int)data.ReadInt16();
        for (int i = 0; i < num; i++)
        {
            var sid = data.ReadUInt16();
            var prop = BaseConfig<Prop, PropFactory>.CreateEntity(sid).BytesRead(data) as Prop;
            // Only positive counts are stored. Dictionary.Add throws if the same sid appears twice
            // in one stream.
            if (prop.Count > 0)
            {
                m_props.Add(sid, prop);
            }
        }
    }
}
