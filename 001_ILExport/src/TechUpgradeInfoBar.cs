/*
 * Displays one entry of the research upgrading queue: its name, remaining time and progress.
 * Setting ShowIndex picks the entry and refreshes at once. While enabled, the bar also refreshes
 * on every ServerTime command.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class TechUpgradeInfoBar : CmdComponent
{
    protected int _showIndex = 0;

    public int ShowIndex
    {
        get { return this._showIndex; }
        set
        {
            this._showIndex = value;
            UpdateState();
        }
    }

    [SerializeField]
    protected Image icon;
    [SerializeField]
    protected Text uiName;
    [SerializeField]
    protected Text uiTime;
    [SerializeField]
    protected ProgressBar progressBar;

    private void Start()
    {
        UpdateState();
    }

    protected void OnEnable()
    {
        //计时器
        this.RegistCmd(CMDDef.ServerTime);
        // Refreshing on enable lets a reused pooled bar show current data before the next tick.
        UpdateState();
    }

    protected void OnDisable()
    {
        //停止计时，节约性能。
        this.UnRegistCmd(CMDDef.ServerTime);
    }

    private void UpdateState()
    {
        TechnologyUpgradingManager mgr = Player.Instance.TecMgr.UpgradingMgr;
        //队列
        var queue = mgr.GetQueue();
        //队列长度
        int count = queue.Count;

        if (count > 0)
        {
            // An out-of-range index shows the first entry, e.g. ShowIndex 3 with two entries shows
            // queue[0]; an empty queue leaves the texts unchanged.
            TechnologyUpgradingInfo info = (_showIndex < count) ? queue[_showIndex] : queue[0];
            if (info != null)
            {
                Technology techSample = BaseConfig<Technology, TechnologyFactory>.GetConfig(info.TechnologySid);
                //升级剩余时间-秒
                int remainingTime = info.GetRemainingtime();
                uiTime.text = Number2StringUtils.Number2TimeString(remainingTime);
                uiName.text = techSample.Name;
                UpdatePercent(remainingTime, info.TotalTime);
            }
        }
    }

    /// <summary>
    /// 更新进度条。
    /// </summary>
    /// <param name="remainingSecond">剩余秒数</param>
    /// <param name="totalSecond">总秒数</param>
    protected void UpdatePercent(float remainingSecond, float totalSecond)
    {
        // Elapsed fraction: total 100 with 25 remaining gives 0.75; remaining at or above total,
        // including total 0, gives 0 and avoids dividing by zero.
        progressBar.Percent = totalSecond > remainingSecond ? (totalSecond - remainingSecond) / totalSecond : 0;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case CMDDef.ServerTime:
                //特殊需求，UpdateState调用的不频繁，为了进度条的渲染效果，跟随计时器更新。
                UpdateState();
                break;
        }
    }
}
