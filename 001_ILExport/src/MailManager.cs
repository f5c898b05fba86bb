/*
 * Keeps one system group and one social group keyed by MailType. The system group's units are
 * built lazily from the MailUnit config table the first time a group or the full list is
 * requested. Server data is routed to its group by type. Reset empties the groups and drops the
 * built list, so the next access builds them again.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 邮件管理：系统分组（配置表中的unit）与社交分组（私信unit）
/// </summary>
public class MailManager
{
    protected Dictionary<MailType, MailGrounp> m_groups;
    protected List<MailUnit> m_allData;     //配置表中的所有unit，邮件窗口按此显示

    public MailManager()
    {
        m_groups = new Dictionary<MailType, MailGrounp>();
        m_groups.Add(MailType.System, new MailGrounp(MailType.System));
        m_groups.Add(MailType.Social, new SocialMailGroup(MailType.Social));
    }

    /// <summary>
    /// 配置表加载后第一次使用时建立unit
    /// </summary>
    protected void InitData()
    {
        // Built only once; only Reset sets it back to null.
        if (m_allData != null)
            return;
        m_allData = new List<MailUnit>(BaseConfig<MailUnit, MailUnitFactory>.CreateEntities().Values);
        // Sorted by ascending ID, e.g. 3, 1, 2 becomes 1, 2, 3.
        m_allData.Sort((x, y) => x.ID - y.ID);
        for (int i = 0; i < m_allData.Count; i++)
        {
            // Units of other types stay only in m_allData.
            if (m_allData[i].Type == MailType.System)
            {
                m_groups[MailType.System].AddUnit(m_allData[i]);
            }
        }
    }

    public List<MailUnit> GetAllData()
    {
        InitData();
        return m_allData;
    }

    public MailGrounp GetMailGroup(MailType type)
    {
        InitData();
        // The indexer throws for any type other than System or Social.
        return m_groups[type];
    }

    public T GetMailGroup<T>(MailType type) where T : MailGrounp
    {
        // Null when the group is not of type T.
        return GetMailGroup(type) as T;
    }

    /// <summary>
    /// 是否有新邮件
    /// </summary>
    public bool AnyNew()
    {
        // Does not call InitData, so before first access the system group has no units and answers
        // from its counts.
        foreach (var group in m_groups.Values)
        {
            if (group.AnyNew())
                return true;
        }
        return false;
    }

    /// <summary>
    /// 分组请求到的数据
    /// </summary>
    public void BytesRead(MailType type, ByteArray data)
    {
        GetMailGroup(type).BytesRead(data);
    }

    /// <summary>
    /// 登录时的邮件状态：分组数量(byte)+(分组类型(byte)+未读数量(int))...
    /// </summary>
    public void StatusBytesRead(ByteArray data)
    {
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            MailType type = (MailType)data.ReadUInt8();
            int unread = data.ReadInt32();
            MailGrounp group;
            // Entries for types with no group are still read, which keeps the stream aligned.
            if (m_groups.TryGetValue(type, out group))
            {
                group.GroupUnreadCount = unread;
            }
        }
        // Sent synchronously, unlike the deferred update in MailGrounp.InitBytesRead.
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 登出时清除
    /// </summary>
    public void Reset()
    {
        foreach (var group in m_groups.Values)
        {
            group.Reset();
        }
        // Null makes the next access rebuild the units from the table.
        m_allData = null;
    }
}
