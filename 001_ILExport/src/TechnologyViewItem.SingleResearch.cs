/*
 * Shows the research entry in the overview list. Awake wires the button to close the overview and
 * point the player to science, and sets the title. Active and every command recheck whether
 * research is running. If it is, the tip, state and progress are shown and filled by
 * HandlerMessage; if not, only the button is shown. HandlerMessage works out the seconds left from
 * the completion time and the server time.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class TechnologyViewItem : OverviewItem
{
    protected override void Awake()
    {
        base.Awake();
        btn.onClick.AddListener(GotoTech);
        title.text = Language.Trans("##8649");
    }


    public override void Active()
    {
        base.Active();
        UpdateState();
    }

    void UpdateState()
    {
        if (Player.Instance.ScienceMgr.IsResearching)
        {
            ShowTip = true;
            ShowState = true;
            ShowProgress = true;
            ShowButton = false;
            // The entry is filled at once, so it is not blank until the next time tick.
            HandlerMessage();
        }
        else
        {
            ShowTip = false;
            ShowState = false;
            ShowProgress = false;
            ShowButton = true;
            btn_text.text = Language.Trans("##8210");
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        UpdateState();
        if (cmd == CMDDef.ServerTime)
        {
            HandlerMessage();
        }
    }

    void HandlerMessage()
    {
        if (Player.Instance.ScienceMgr.IsResearching == false) return;
        int currentTime = ServerDateSync.Instance.ServerUTC;
        // Example: with TotalTime 600 and 150 seconds left, the bar shows (600 - 150) / 600 = 0.75
        // and the state shows 150 seconds formatted.
        int cutTime = Player.Instance.ScienceMgr.CompleteTime - currentTime;
        tip.text = Language.Trans("##8659", Player.Instance.ScienceMgr.ScienceConfig.Name, Language.Trans("##90459"));

        progress.Percent = ((float)(Player.Instance.ScienceMgr.TotalTime - cutTime) / Player.Instance.ScienceMgr.TotalTime);
        state.text = Number2StringUtils.Number2Time_Ex(cutTime);
    }

    void GotoTech()
    {
        // The overview closes before the science hint is shown.
        CMDCenter.DispatchCmd(CMDDef.UI_Close_OverView);
        HintExtendManger.Instance.Hint(HintConst.SCIENCE);
    }

    public static TechnologyViewItem Create(Transform parent, int index)
    {
        TechnologyViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/TechnologyViewItem.prefab", parent).GetComponent<TechnologyViewItem>();
        item.index = index;
        return item;
    }
}
