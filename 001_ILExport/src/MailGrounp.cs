/*
 * A group of mail units of one MailType, with its unread counts. InitBytesRead applies server
 * status to the units held here and remembers ids of unheld units that have new mail. It also sets
 * the group total and marks the group initialized. CheckHadNewUnit then requests those remembered
 * ids, and AnyNew combines pending ids, unit flags and, before initialization, the login total.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 邮件分组，按MailType划分，包含多个unit
/// </summary>
public class MailGrounp
{
    protected MailType m_type;
    protected List<MailUnit> m_units;
    protected List<int> m_newUnitIDs;   //服务器通知有新邮件、但本地还没有的unit

    public MailType Type { get { return m_type; } }

    /// <summary>
    /// 是否已从服务器初始化
    /// </summary>
    public bool InitStatus { get; protected set; }

    /// <summary>
    /// 分组的未读总数
    /// </summary>
    public int GroupUnreadCount { get; set; }

    public MailGrounp(MailType type)
    {
        m_type = type;
        m_units = new List<MailUnit>();
        m_newUnitIDs = new List<int>();
    }

    public void AddUnit(MailUnit unit)
    {
        m_units.Add(unit);
    }

    public MailUnit GetUnit(int id)
    {
        for (int i = 0; i < m_units.Count; i++)
        {
            if (m_units[i].ID == id)
                return m_units[i];
        }
        return null;
    }

    public List<MailUnit> GetAllUnits()
    {
        // The live list is returned, so a caller that changes it changes the group.
        return m_units;
    }

    /// <summary>
    /// 分组中是否有新邮件；unit状态未知时按分组的未读总数
    /// </summary>
    public virtual bool AnyNew()
    {
        if (m_newUnitIDs.Count > 0)
            return true;
        for (int i = 0; i < m_units.Count; i++)
        {
            if (m_units[i].AnyNew)
                return true;
        }
        // Before the first status read only GroupUnreadCount from the login status is known; after
        // it, the pending ids and unit flags alone decide.
        return !InitStatus && GroupUnreadCount > 0;
    }

    /// <summary>
    /// unit状态：数量(ushort)+(unitid(int)+是否有未读(bool)+未读数量(int))...
    /// </summary>
    public void InitBytesRead(ByteArray data)
    {
        int count = data.ReadUInt16();
        int total = 0;
        for (int i = 0; i < count; i++)
        {
            int id = data.ReadInt32();
            bool anyNew = data.ReadBoolean();
            int unread = data.ReadInt32();
            // Units not held locally still count toward the total.
            total += unread;
            MailUnit unit = GetUnit(id);
            if (unit != null)
            {
                unit.SetStatus(anyNew, unread);
            }
            else if (anyNew && !m_newUnitIDs.Contains(id))
            {
                // Duplicate ids are skipped, and an unheld unit with no new mail is not
                // remembered.
                m_newUnitIDs.Add(id);
            }
        }
        // The sum replaces the old count rather than adding to it, e.g. unread 2 and 3 give 5.
        GroupUnreadCount = total;
        InitStatus = true;
        // 异步：请求者(如邮件窗口)先处理回复，再收到数量更新
        CMDCenter.DispatchAsynCmd(CMDDef.Mail_UnreadCountUpdate, 0f);
    }

    /// <summary>
    /// 请求本地还没有的新unit
    /// </summary>
    public void CheckHadNewUnit()
    {
        if (m_newUnitIDs.Count > 0)
        {
            // A copy is passed, so clearing the pending ids right after does not empty the
            // request's list.
            new RqtGetNewMailUnits(m_type, new List<int>(m_newUnitIDs)).Exec();
            m_newUnitIDs.Clear();
        }
    }

    /// <summary>
    /// 整个分组：清除原有unit后读取
    /// </summary>
    public virtual void BytesRead(ByteArray data)
    {
        // In this base group a full read and an added-units read both only apply status;
        // subclasses may override either.
        InitBytesRead(data);
    }

    /// <summary>
    /// 新增的unit
    /// </summary>
    public virtual void UnitAddBytesRead(ByteArray data)
    {
        InitBytesRead(data);
    }

    /// <summary>
    /// 删除unit
    /// </summary>
    public void DeleteUnits(List<MailUnit> units)
    {
        for (int i = 0; i < units.Count; i++)
        {
            m_units.Remove(units[i]);
        }
        // Listeners get the group and the removed units first, then a synchronous count update.
        CMDCenter.DispatchCmd(CMDDef.Mail_UnitDelete, this, units);
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    public virtual void Reset()
    {
        m_units.Clear();
        m_newUnitIDs.Clear();
        GroupUnreadCount = 0;
        // With InitStatus cleared, AnyNew falls back to GroupUnreadCount again.
        InitStatus = false;
    }
}
