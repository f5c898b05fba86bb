/*
 * Keeps every lady config by sid, loads their saved state from a byte stream, sums their stat
 * bonuses and requests unlocks when conditions are met. The constructor subscribes to two
 * building-complete commands, and HandlerCmd ignores which one arrived and rechecks every locked
 * lady's condition. Init must run before any lookup; BytesRead calls it first, so reloading
 * replaces all earlier state.
 */
using Core;
using System.Collections.Generic;

/// <summary>
/// 客人妹子管理器
/// </summary>
public class LadyManager : ICmdReceiver
{
    private Dictionary<ushort, Lady> ladies;

    public LadyManager()
    {
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        ladies = Lady.CreateEntities();
    }

    /// <summary>
    /// 获得妹子
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public Lady GetLady(ushort sid)
    {
        // Throws KeyNotFoundException if sid has no config.
        return ladies[sid];
    }

    /// <summary>
    /// 获得列表
    /// </summary>
    /// <returns></returns>
    public List<Lady> GetLadies()
    {
        return new List<Lady>(ladies.Values);
    }

    /// <summary>
    /// 获得妹子的属性集合
    /// </summary>
    public StatusPropertyCollect GetAllProperty()
    {
        StatusPropertyCollect collect = new StatusPropertyCollect();
        foreach (KeyValuePair<ushort, Lady> kv in ladies)
        {
            collect += kv.Value.GetAllProperty();
        }

        return collect;
    }

    /// <summary>
    /// 测试满足条件的妹子并发起解锁请求
    /// </summary>
    public void TestUnlockLady()
    {
        foreach (KeyValuePair<ushort, Lady> kv in ladies)
        {
            if (!kv.Value.Unlock && kv.Value.GetUnlockCondition().IsSatisfy())
            {
                new RqtUnlockLady(kv.Value.Sid).Exec();
            }
        }
    }
    
    public void BytesRead(ByteArray data)
    {
        Init();

        // The count is one byte, so at most 255 ladies are listed; each entry is a UInt16 sid
        // followed by that lady's fields, and an unknown sid throws.
        int count = data.ReadUInt8();

        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            ladies[sid].BytesRead(data);
        }
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        TestUnlockLady();
    }
}
