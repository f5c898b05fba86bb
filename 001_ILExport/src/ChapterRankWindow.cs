/*
 * Shows the chapter ranking list held in ChapterBattleManager.Ranks and asks the server for fresh
 * data once the manager's refresh time has passed. Each ServerTime command re-checks that time. A
 * RankChange update redraws the list and allows the next request.
 */
using Core;
using UnityEngine;
using System.Collections.Generic;

public class ChapterRankWindow : UIWindow
{
    [SerializeField]
    private LoopListController loop = null;

    /// <summary>
    /// While true, UpdateTime sends no further request; it is set when a request goes out and
    /// cleared only on RankChange.
    /// </summary>
    private bool requestData = false;

    protected override void Start()
    {
        base.Start();

        this.RegistCmd("ServerTime", false);
        this.RegistCmd("ChapterUpdate", false);

        UpdateDisplay();
        UpdateTime();
    }

    protected void UpdateTime()
    {
        if (requestData) { return; }
        // When server UTC is past RankNextRefreshTime, one request is sent, and the flag blocks
        // repeats until the reply arrives.
        if (ServerDateSync.Instance.ServerUTC > Player.Instance.ChapterBattleMgr.RankNextRefreshTime)
        {
            NetGetRank();
        }
    }

    protected void NetGetRank()
    {
        new RqtChapterGetRank().Exec();

        this.requestData = true;
    }

    protected void UpdateDisplay()
    {
        List<ChapterBattleRank> list = Player.Instance.ChapterBattleMgr.Ranks;
        loop.SetDatas(Player.Instance.ChapterBattleMgr.Ranks);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
        else if (cmd == "ChapterUpdate")
        {
            ChapterBattleManager.ChangeType type = (ChapterBattleManager.ChangeType)args[0];
            if (type == ChapterBattleManager.ChangeType.RankChange)
            {
                UpdateDisplay();
                requestData = false;
            }
        }
    }


}
