/*
 * Keeps one soldier entity for each sid in t_soldiers, finds soldiers by sid, and asks the shared
 * recruit manager whether a recruit is active for this building's Id. Clear rebuilds the soldier
 * list with fresh entities. Both Init and BytesRead call it first, so each reload starts from a
 * new list.
 */
using System.Collections.Generic;
using Core;

public class BattalionBuilding : Building
{
    protected readonly ushort[] t_soldiers;
    protected List<Soldier> m_soldiers; //按兵种对兵剑士,枪兵,弩兵,精英剑士,精英枪兵,精英弩兵

    public List<Soldier> Soldiers { get { return m_soldiers; } }

    public Soldier GetSoldier(ushort sid)
    {
        for (int i = 0; i < m_soldiers.Count; i++)
        {
            if (m_soldiers[i].Sid == sid)
            {
                return m_soldiers[i];
            }
        }
        return null;
    }

    public int GetSoldierIndex(ushort sid)
    {
        for (int i = 0; i < m_soldiers.Count; i++)
        {
            if (m_soldiers[i].Sid == sid)
            {
                return i;
            }
        }
        return -1;
    }

    public RecruitInfo GetRecruitInfo()
    {
        return Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(Id);
    }

    public bool RecruitEnabled()
    {
        // Recruiting is enabled only while no recruit entry is found for this building's Id.
        return GetRecruitInfo() == null;
    }

    public override void LevelUP()
    {
        base.LevelUP();
        // Reaching level 1 unlocks the first listed soldier. This and GetFirstSoldierSid both need
        // index 0 to exist.
        if (Level == 1)
        {
            Player.Instance.BattalionMgr.UnlockSoldier(m_soldiers[0].Sid);
        }
    }

    public ushort GetFirstSoldierSid()
    {
        return m_soldiers[0].Sid;
    }

    public override void Init()
    {
        base.Init();
        Clear();
    }

    //初始化
    protected void Clear()
    {
        m_soldiers = new List<Soldier>(t_soldiers.Length);
        for (int i = 0; i < t_soldiers.Length; i++)
        {
            m_soldiers.Add(BaseConfig<Soldier, SoldierFactory>.CreateEntity(t_soldiers[i]));
        }
    }

    public override Building BytesRead(ByteArray data)
    {
        // The soldier list is rebuilt before the base class reads its own fields.
        Clear();
        base.BytesRead(data);
        return this;
    }
}
