/*
 * Shows the current hospital treatment as remaining-time text, a progress bar and a soldier count.
 * It refreshes on Start, on enable, and on every ServerTime command while enabled. When there is
 * no treatment info, the fields keep whatever they last showed.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;


public class TreatingInfoBar : CmdComponent
{ 
    [SerializeField] protected Image icon;
    [SerializeField] protected Text text;
    /// <summary>
    /// 治疗人数
    /// </summary>
    [SerializeField] protected Text uiCount;   
    [SerializeField] protected ProgressBar progressBar;

    private void Start()
    {
        UpdateState();
    }

    protected void OnEnable()
    {
        this.RegistCmd(CMDDef.ServerTime);
        UpdateState();
    }

    protected void OnDisable()
    {
        this.UnRegistCmd(CMDDef.ServerTime);
    }

    void UpdateState()
    {
        TreatmentInfo info = Player.Instance.HospitalMgr.TreatInfo;
        if (info != null)
        {
            // Remaining seconds feed both the time text and the progress bar.
            int l = info.GetRemainingtime();
            text.text = Number2StringUtils.Number2TimeString(l);
            UpdatePercent(l, info.TotalTime);
            uiCount.text = Language.Trans("##MainScene_TreatingCount",info.SoldiersList.Count);
        }
    }

    /// <summary>
    /// 更新进度条
    /// </summary>
    protected void UpdatePercent(float remainingSecond, float totalSecond)
    {
        // Progress is elapsed time over total time. For example, total 100 and remaining 25 gives
        // 0.75. When remaining is not below total, the bar reads 0.
        progressBar.Percent = totalSecond > remainingSecond ? (totalSecond - remainingSecond) / totalSecond : 0;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateState();
        }
    }
}
