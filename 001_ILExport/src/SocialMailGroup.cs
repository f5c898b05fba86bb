/*
 * Keeps the private-message conversations, one SocialMailUnit per other player. BytesRead rebuilds
 * the whole list from a full snapshot. UnitAddBytesRead merges pushed units by id. GetAndAddUnit
 * creates an empty conversation locally when the player writes to someone who has no unit yet.
 * Both read paths end by dispatching Mail_UnreadCountUpdate, and each unit added by
 * UnitAddBytesRead or GetAndAddUnit raises Mail_GroupAdd.
 */
using Core;

/// <summary>
/// 社交分组：unit由服务器数据生成（每个私信对象一个unit）
/// </summary>
public class SocialMailGroup : MailGrounp
{
    public SocialMailGroup(MailType type) : base(type)
    {
    }

    /// <summary>
    /// 整个分组：数量(ushort)+unit信息...，原有unit全部清除
    /// </summary>
    public override void BytesRead(ByteArray data)
    {
        m_units.Clear();
        // New-unit ids are reset together with the list, because every unit is rebuilt below.
        m_newUnitIDs.Clear();
        int count = data.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            m_units.Add(new SocialMailUnit().BytesRead(data));
        }
        // InitStatus is set only once a full snapshot has been read.
        InitStatus = true;
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 新增的unit：数量(ushort)+unit信息...，已有的unit只更新信息
    /// </summary>
    public override void UnitAddBytesRead(ByteArray data)
    {
        int count = data.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            SocialMailUnit unit = new SocialMailUnit().BytesRead(data);
            MailUnit old = GetUnit(unit.ID);
            if (old != null)
            {
                // The old unit object is removed and the newly read one appended, so the
                // conversation moves to the end and starts with an empty mail list.
                m_units.Remove(old);
            }
            m_units.Add(unit);
            // Mail_GroupAdd fires for replaced units as well as new ones.
            CMDCenter.DispatchCmd(CMDDef.Mail_GroupAdd, unit);
        }
        CMDCenter.DispatchCmd(CMDDef.Mail_UnreadCountUpdate);
    }

    /// <summary>
    /// 社交分组的未读总数由服务器通知，取得私信时减少
    /// </summary>
    public override bool AnyNew()
    {
        return GroupUnreadCount > 0 || base.AnyNew();
    }

    /// <summary>
    /// 取得与某玩家的unit，没有则新建
    /// </summary>
    public MailUnit GetAndAddUnit(int id, string name, string head)
    {
        // The id is the other player's id, so a player never gets two units.
        MailUnit unit = GetUnit(id);
        if (unit == null)
        {
            unit = new SocialMailUnit(id, name, head);
            m_units.Add(unit);
            CMDCenter.DispatchCmd(CMDDef.Mail_GroupAdd, unit);
        }
        return unit;
    }
}
