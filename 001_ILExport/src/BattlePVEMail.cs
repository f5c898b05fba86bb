/*
 * Battle mail for a PVE fight that reads leader slots, result numbers, NPC, location, fight flag
 * and an optional first-win award from the stream, and rebuilds hero, NPC and award objects from
 * them on request.
 */
using Core;
public class BattlePVEMail : BattleMail
{

    protected int[] detailed;
    /// <summary>
    /// Three leader slots of three values each (sid, quality, extra); sid 0 marks an empty slot.
    /// </summary>
    protected ushort[] leaderDatas;
    public BattlePVEMail(int unitid)
        : base(unitid)
    {
        detailed = new int[4];
        leaderDatas = new ushort[3 * 3];
    }


    public BattlePVEMail(int unitid, byte type)
        : base(unitid, type)
    {
        detailed = new int[4];
        leaderDatas = new ushort[3 * 3];
    }

    protected int npcid;
    protected byte npclevel;
    /// <summary>
    /// 得到队长列表
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.List<Hero> GetLeaders()
    {
        System.Collections.Generic.List<Hero> list = new System.Collections.Generic.List<Hero>(3);
        for (int i = 0; i < leaderDatas.Length; i += 3)
        {
            if (leaderDatas[i] != 0)
            {
                Hero lead = BaseConfig<Hero, HeroFactory>.CreateEntity(leaderDatas[i]);
                lead.QualityLevel = (byte)leaderDatas[i + 1];
                list.Add(lead);
            }
            else
            {
                // Empty slots add null so the list keeps one entry per slot, in slot order.
                list.Add(null);
            }
        }
        return list;
    }
    /// <summary>
    /// 得到结果详细数组
    /// </summary>
    /// <returns>Size 4</returns>
    public int[] GetResultDetailed()
    {
        // Returns a copy so callers cannot change the stored values.
        int[] res = new int[detailed.Length];
        detailed.CopyTo(res, 0);
        return res;
    }
    /// <summary>
    ///得到每个主角的经验量 
    /// </summary>
    /// <returns></returns>
    public int[] GetHeroExps()
    {
        int[] exps = new int[3];
        for (int i = 0; i < leaderDatas.Length; i += 3)
        {
            if (leaderDatas[i] != 0)
            {
                // i / 3 maps each triple to slot 0, 1 or 2; empty slots leave 0.
                exps[i / 3] = Award.GetHeroExp(leaderDatas[i]);
            }
        }
        return exps;
    }

    protected AwardData extendAward;
    /// <summary>
    /// 得到额外的奖励（可能为null）
    /// </summary>
    /// <returns></returns>
    public AwardData GetFirstWinAward()
    {
        return extendAward;
    }

    public MapNpcModel GetNPC()
    {
        MapNpcModel npc = BaseConfig<MapNpcModel, MapNpcFactory>.CreateEntity((ushort)npcid);
        npc.Level = npclevel;
        return npc;
    }

    public override BaseMail ContentBytesRead(ByteArray data)
    {
        base.ContentBytesRead(data);
        Result = data.ReadUInt8();
        byte cnt = data.ReadUInt8();
        // cnt counts slot values, so each step of 3 reads one record; with cnt 9, records are read
        // at i 0, 3 and 6.
        for (int i = 0; i < cnt; i += 3)
        {
            ushort leaderSid = data.ReadUInt16();
            ushort leaderQuality = data.ReadUInt8();
            ushort leaderExtra = data.ReadUInt8();
            // Records past the third are still read so the stream stays aligned, but they are not
            // stored.
            if (i + 2 < leaderDatas.Length)
            {
                leaderDatas[i] = leaderSid;
                leaderDatas[i + 1] = leaderQuality;
                leaderDatas[i + 2] = leaderExtra;
            }
        }
        cnt = data.ReadUInt8();
        for (int i = 0; i < cnt; ++i)
        {
            int value = data.ReadInt32();
            if (i < detailed.Length)
            {
                detailed[i] = value;
            }
        }
        // Index 3 is derived and overwrites any fourth value read: with 500 and 120 in the first
        // two, it becomes 380.
        detailed[3] = detailed[0] - detailed[1];
        npcid = data.ReadInt32();
        npclevel = data.ReadUInt8();
        local.x = data.ReadUInt16();
        local.y = data.ReadUInt16();
        IsFight = data.ReadBoolean();
        // The award is present only when this flag is true; otherwise extendAward stays null.
        if (data.ReadBoolean())
        {
            extendAward = new AwardData().BytesRead(data);
        }
        return this;
    }

}
