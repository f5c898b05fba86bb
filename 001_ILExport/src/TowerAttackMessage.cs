/*
 * One entry in the consecutive-battle waiting queue, decoded from the server stream. Decode reads
 * the id and completion time, works out the time left, then lets TowerPlayer.AtkDecode read the
 * left player's data. The right side always refers to the local Player.Instance. IsCompleted
 * compares CompleteTime with server time.
 */
using UnityEngine;
using Core;

/// <summary>
/// 通过服务器推送来的连续战斗等待队列的 对象.在连续战斗的模块里面这个类显示为暗桩和主动动态消息框
/// </summary>
public class TowerAttackMessage : TimeQueue
{
    private TowerPlayer _leftPlayer;
    public TowerPlayer LeftPlayer
    {
        get { return _leftPlayer; }
        set { _leftPlayer = value; }
    }
    public Player RightPlayer
    {
        get { return Player.Instance; }
    }

    /// <summary>
    /// Creates a new Hero from LeftPlayer.HeroSid on each access. LeftPlayer must be set, normally
    /// by Decode, or the access throws NullReferenceException.
    /// </summary>
    public Hero LeftHero
    {
        //英雄
        get { return BaseConfig<Hero, HeroFactory>.CreateEntity(LeftPlayer.HeroSid); }
    }

    //得到右边当前的英雄
    public Hero RightHero
    {
        get
        {
            return null;
        }
    }

    //判断玩家阵容是否调整完毕
    public bool IsCompleted
    {
        get { return CompleteTime <= ServerDateSync.Instance.ServerUTC; }
    }
    //判断动态消息框是否展开
    private bool _isSaw;
    public bool IsSaw
    {
        get { return _isSaw; }
        set { _isSaw = value; }
    }
    /// <summary>
    /// 修改完成时间
    /// </summary>
    public void ChaneTime(int time)
    {
        CompleteTime = time;    //阵容的完成时间
        // TotalTime is measured from now and is negative when the new time has already passed.
        TotalTime = CompleteTime - ServerDateSync.Instance.ServerUTC;
    }

    public TowerAttackMessage Decode(ByteArray data)
    {
        // Order: Int32 id, Int32 completion time, then everything AtkDecode consumes.
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        TotalTime = CompleteTime - ServerDateSync.Instance.ServerUTC;
        Debug.LogFormat("序列化id is: {0}, CompleteTime is: {1} 当前时间：{2}", Id, CompleteTime, ServerDateSync.Instance.ServerUTC);
        LeftPlayer = new TowerPlayer().AtkDecode(data);
        //最开始是不展开的
        IsSaw = false;
        Debug.LogFormat("showplayname is :{0}== showhero is:{1}==showsoldier is: {2}==showAll is :{3}", LeftPlayer.ShowPlayName, LeftPlayer.ShowHero,LeftPlayer.ShowSoldier,LeftPlayer.ShowAll);
        return this;
    }
}
