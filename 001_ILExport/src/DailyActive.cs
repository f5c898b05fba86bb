/*
 * Holds one daily-activity config entry plus the player's completion count for it. Name and
 * Details pass their raw text through Language.Trans with a "##" prefix; Details also supplies the
 * formatted numbers. Gained, ActiveProgress and Finished are all computed from Completed and the
 * config values, so they change as soon as Completed is set. Finished also serves as a sort key
 * that moves completed activities past the first MAX_SID slots.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 每日活跃配置
/// </summary>
public class DailyActive : BaseConfig<DailyActive, DailyActiveFactory>
{
    /// <summary>
    /// Offset added to the sort key of finished activities, so a finished activity sorts after
    /// every unfinished one with an Sid below this value.
    /// </summary>
    public const int MAX_SID = 1000;

    private readonly ushort t_sid;          //编号 类似14001
    private readonly string t_name;         //名字
    private readonly string t_sIcon;        //小图标
    private readonly string t_bIcon;        //大图标
    private readonly string t_details;      //说明
    private readonly int t_integral;       //积分
    private readonly int t_needCount;      //进度
    private readonly int t_count;          //可以参与的活动次数
    private readonly ushort t_guideSid;      //guideSid

    public ushort ActiveSid { get { return t_sid; } }           //活动编号
    public string Name { get { return Language.Trans("##" + t_name); } }            //活动名称
    public string SIcon { get { return t_sIcon; } }              //小图标
    public string BIcon { get { return t_bIcon; } }             //大图标
    public string Details
    {                                                       //活动描述
        //玩胜利之歌活动 完成 10 次 ，可获得 5 活跃值
        get
        {
            // Arguments go in the order Count, Integral, NeedCount, each formatted with N0 (group
            // separators, no decimals), so 10000 becomes "10,000" under an invariant-style
            // culture.
            return Language.Trans("##" + t_details, string.Format("{0:N0}", Count), string.Format("{0:N0}", Integral), string.Format("{0:N0}", NeedCount));
        }
    }
    public int Integral { get { return t_integral; } }     //积分
    public int NeedCount { get { return t_needCount; } }  //进度
    public int Count { get { return t_count; } }           //可以参与的活动次数
    public ushort GuideSid { get { return t_guideSid; } }    //导航编号

    private int _completed;
    public int Completed { set { _completed = value; } get { return _completed; } }  //参与活动的次数

    /// <summary>
    /// Example: Completed 3 and Integral 5 give 15 points.
    /// </summary>
    public int Gained { get { return Completed * Integral; } }    //已经活动的积分
    public float ActiveProgress { get { return (float)Completed / (float)Count; } }    //活动进度
    public int Finished      //完成标志
    {
        get
        {
            // Only an exact match counts, so a Completed value above Count is not treated as
            // finished.
            if (Completed == Count)           //如果这个活动完成了
            {
                // Uses the inherited Sid, not t_sid. Example: Sid 5 becomes key 1005 when finished
                // and stays 5 otherwise.
                return Sid + MAX_SID;       //地址0-1000；完成已经完成活动是在后面1000-2000；
            }
            else
                return Sid;
        }
    }
}

public class DailyActiveFactory : ConfigFactory<DailyActiveFactory> { }
