/*
 * Describes one chapter map read from config and tracks the player's progress on it. Init splits
 * the battles string into ordinary and elite battle sids. InitMap walks those sids through the
 * player's ChapterBattleMgr to open the first unfinished battle and decide whether the chapter is
 * passed, and FinishBattle reacts when a battle is won. Passing a chapter opens the next chapter's
 * ordinary mode and this chapter's elite mode. Init must run before InitMap or FinishBattle, since
 * both read the sid arrays it fills.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;

public class ChapterMapDataFactory : ConfigFactory<ChapterMapDataFactory>
{    }
public class ChapterMapData:BaseConfig<ChapterMapData,ChapterMapDataFactory>
{
    public const int BIG_COUNG = 3;
    protected readonly string name = string.Empty;
    protected readonly string icon = string.Empty;

    /// <summary>
    /// Raw config text: the ordinary sids come before the first '|' and the elite sids after it,
    /// parsed by Init.
    /// </summary>
    protected readonly string battles;
	protected readonly int[] position;

    protected readonly ushort award;
    protected readonly ushort nextChapter;

    public readonly string dialogue = string.Empty;

    private List<ChapterBattleData> ordinaryBattleList;

    ushort[] ordinarySids;
    ushort[] eliteSids;

    bool recived;

    /// <summary>
    /// Per-difficulty open flags; difficulty 1 reads ordinaryState and any other value reads
    /// eliteState.
    /// </summary>
    bool ordinaryState;
    bool eliteState;

    bool pass;
    #region get
    public string Name
    {
        get
        {
            // The stored name is a translation key prefixed with "##"; an empty name returns null
            // without a lookup.
            return string.IsNullOrEmpty(name) ? null : Language.Trans("##" + name);
        }
    }

    public Sprite Icon
    {
        get
        {
            return string.IsNullOrEmpty(icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(icon);
        }
    }

	//位置
    public Vector2 Position
    {
        get
        {
            // Fewer than two coordinates give the zero vector, so a position of {120} returns
            // (0,0).
            return (position != null && position.Length >= 2) ? new Vector2(position[0], position[1]) : default(Vector2);
        }
    }

    public AwardData Award
    {
        get
        {
            // An award id of 0 means no reward and yields null.
            return award!=0?BaseConfig<AwardData, AwardFactory>.CreateEntity(award):null;
        }
    }

    public ushort NextChapter
    {
        get
        {
            return nextChapter;
        }
    }

    public bool IsRecived
    {
        get
        {
            return recived;
        }
    }

    public bool Pass
    {
        get
        {
            return pass;
        }
    }
    #endregion

    public override void Init()
    {
        base.Init();
        // With "a|b", a becomes the ordinary sids and b the elite sids; text with no '|' leaves
        // both arrays unset and only logs a warning.
        string[] battleSource = battles.Split('|');
        if (battleSource.Length > 1)
        {
            ordinarySids = ConfigUtils.Convert2Value("ushort[]", battleSource[0]) as ushort[];
            eliteSids = ConfigUtils.Convert2Value("ushort[]", battleSource[1]) as ushort[];
        }
        else
        {
            Debug.LogWarningFormat("关卡地图配置错误，缺少战役配置，地图sid={0}", Sid);
        }
    }

    public bool GetStateByDifficulty(int difficulty = 1)
    {
        return difficulty == 1 ? ordinaryState : eliteState;
    }

    public List<ChapterBattleData> GetBattlesByDifficulty(int difficulty = 1)
    {
        List<ChapterBattleData> battles = Player.Instance.ChapterBattleMgr.GetBattlesByChapter(Sid, difficulty);
        // Returns the chapter's battles in ascending Sid order.
        battles.Sort((battle1,battle2)=>battle1.Sid - battle2.Sid);
        return battles;
    }

    public void Recive()
    {
        AwardData info = Award;
        info.UnpackAward();
        ShowAward.Show(info);
        SetFinish();
    }

    public void SetFinish()
    {
        pass = true;
        recived = true;
    }

    public void InitMap()
    {        
        // pass starts true and is cleared by the first ordinary battle not yet finished, which is
        // also the one opened; battles the manager cannot find are skipped, so they never block
        // the pass.
        pass = true;
        foreach(ushort sid in ordinarySids)
        {
            ChapterBattleData battle = Player.Instance.ChapterBattleMgr.GetBattle(sid);
            if (battle == null)
            {
                Debug.LogWarning("配置表有问题，请检查！");
                continue;
            }
            if (battle.State != ChapterBattleData.OpenState.Finish)
            {
                Player.Instance.ChapterBattleMgr.SetOpen(battle);
                pass = false;
                break;
            }
        }
        // Chapter 1 has no earlier chapter to unlock it, so its ordinary mode is opened here.
        if (Sid == 1)
        {
            ordinaryState = true;
        }
        if (pass)
        {
            if (nextChapter != 0)
            {
                ChapterMapData nextMap = Player.Instance.ChapterBattleMgr.GetChapterMapBySid(nextChapter);
                if (nextMap != null)
                {
                    nextMap.ordinaryState = true;
                }
                else
                {
                    Debug.LogFormat("关卡战役解锁出错：{0}",nextChapter);
                }
            }

            this.eliteState = true;
            // Elite battles flagged IsDifaultFinish are marked finished and skipped; the first
            // remaining unfinished one is opened, so at most one elite battle opens per call.
            foreach(ushort sid in eliteSids)
            {
                ChapterBattleData battle = Player.Instance.ChapterBattleMgr.GetBattle(sid);
                if (battle == null)
                {
                    Debug.LogWarning("配置表有问题，请检查！");
                    continue;
                }
                if (battle.IsDifaultFinish)
                {
                    battle.SetState(ChapterBattleData.OpenState.Finish);
                    continue;
                } 
                if (battle.State != ChapterBattleData.OpenState.Finish)
                {
                    Player.Instance.ChapterBattleMgr.SetOpen(battle);
                    break;
                }
            }
        }
    }

    public void FinishBattle(ChapterBattleData battleData)
    {
        // Only winning the last ordinary battle passes the chapter; earlier wins change nothing
        // here.
        if (battleData.Sid == ordinarySids[ordinarySids.Length - 1])
        {
            pass = true;
            if (nextChapter != 0)
            {
                Player.Instance.ChapterBattleMgr.GetChapterMapBySid(nextChapter).ordinaryState = true;
            }
            eliteState = true;
            // Opens the first elite battle of this chapter.
            Player.Instance.ChapterBattleMgr.SetOpen(eliteSids[0]);
        }
    }

}
