/*
 * Keeps the list of active recruit batches and finds them by Id, building id, building type or
 * soldier sid. Add dispatches Recruit_Began and Remove dispatches Recruit_Complete. BytesRead
 * replaces the whole list using a signed-byte count.
 */
using System.Collections.Generic;
using Core;

public class RecruitInfoManager
{
    protected List<RecruitInfo> m_infs;

    public List<RecruitInfo> Info { get { return m_infs; } }

    public RecruitInfoManager()
    {
        m_infs = new List<RecruitInfo>();
    }

    /// <summary>
    /// A ushort argument binds to the building-id overload below, and an int argument binds here,
    /// so the argument type decides which field is matched.
    /// </summary>
    public RecruitInfo GetRecruitInfo(int id)
    {
        for (int i = 0; i < m_infs.Count; i++)
        {
            if (m_infs[i].Id == id)
            {
                return m_infs[i];
            }
        }
        return null;
    }

    public RecruitInfo GetRecruitInfo(ushort buildingId)
    {
        for (int i = 0; i < m_infs.Count; i++)
        {
            if (m_infs[i].BuildingId == buildingId)
            {
                return m_infs[i];
            }
        }
        return null;
    }

    public RecruitInfo GetRecruitInfo(BuildingType tp)
    {

        // The city must have a functional building of this type. Which overload receives its Id
        // depends on Id's type.
        return GetRecruitInfo(Player.Instance.City.GetFuncBuilding(tp).Id);
    }

    public RecruitInfo GetGetRecruitInfoBySoldierSid(ushort soldierSid)
    {
        for (int i = 0; i < m_infs.Count; i++)
        {
            if (m_infs[i].SoldierSid == soldierSid)
            {
                return m_infs[i];
            }
        }
        return null;
    }

    public void Remove(int id, bool isCancel = false)
    {
        for (int i = 0; i < m_infs.Count; i++)
        {
            if (m_infs[i].Id == id)
            {
                var ri = m_infs[i];
                m_infs.RemoveAt(i);

                // A cancelled batch adds no soldiers, but Recruit_Complete is dispatched either
                // way. An unknown id does nothing.
                if (!isCancel)
                    Player.Instance.BattalionMgr.UpdateSoldier(ri.SoldierSid, (int)ri.Count);

                CMDCenter.DispatchCmd("Recruit_Complete", ri);
                return;
            }
        }
    }

    public void Add(RecruitInfo info)
    {
        m_infs.Add(info);
        CMDCenter.DispatchCmd("Recruit_Began", info);
    }

    public void BytesRead(ByteArray data)
    {
        m_infs.Clear();

        // The count is a signed byte, so zero or a negative value leaves the list empty.
        int size = data.ReadInt8();
        for (int i = 0; i < size; i++)
            m_infs.Add(new RecruitInfo().BytesRead(data));
    }
}
