/*
 * Shows the recruitment for one building type as a troop icon, name line, remaining time and
 * elapsed-progress bar. It refreshes on enable, on start and on every "ServerTime" command while
 * enabled.
 */
using System.Security.Cryptography;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class RecruitInfoBar : CmdComponent
{
    [SerializeField]
    protected Image icon;
    [SerializeField]
    protected Text uiName;
    [SerializeField]
    protected Text uiTime;
    [SerializeField]
    protected ProgressBar progressBar;
    [SerializeField]
    protected Sprite paoBingIcon;
    [SerializeField]
    protected Sprite buBingIcon;
    [SerializeField]
    protected Sprite qiBingIcon;

    protected BuildingType _buildingType = BuildingType.ShiZhengTing;
    public BuildingType BuildingType
    {
        set
        {
            this._buildingType = value;
        }
        get { return this._buildingType; }
    }

    void Start()
    {
        this.UpdateState();
    }

    protected void OnEnable()
    {
        // The command is registered only while the object is enabled, so a disabled bar gets no
        // updates.
        this.RegistCmd("ServerTime");
        UpdateState();
    }

    protected void OnDisable()
    {
        this.UnRegistCmd("ServerTime");
    }

    void UpdateState()
    {

        switch (this._buildingType)
        {
            case BuildingType.QiBingYing:
                this.icon.sprite = this.qiBingIcon;
                break;
            case BuildingType.BuBingYing:
                this.icon.sprite = this.buBingIcon;
                break;
            // Every type other than cavalry or infantry, including the default ShiZhengTing, gets
            // the artillery icon.
            default:
                this.icon.sprite = this.paoBingIcon;
                break;
        }

        var info = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(_buildingType);
        // With no recruit info, icon aside, the text and bar keep their previous values.
        if (info != null)
        {
            var solider = BaseConfig<Soldier, SoldierFactory>.GetConfig(info.SoldierSid);
            var remainintime = info.GetRemainingtime();
            this.uiName.text = Language.Trans("##MainScene_RecruitName", solider.t_level, info.Count);
            this.uiTime.text = Number2StringUtils.Number2TimeString(remainintime);
            UpdatePercent(remainintime, info.TotalTime);
        }
    }

    protected void UpdatePercent(float remainingSecond, float totalSecond)
    {
        // Shows the elapsed fraction. Example: total 60 and remaining 15 gives 0.75. When the
        // total is not above the remaining time, including a total of 0, it shows 0. Setting
        // Percent also stops any animation on the bar.
        this.progressBar.Percent = totalSecond > remainingSecond ? (totalSecond - remainingSecond)/ totalSecond : 0;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            this.UpdateState();
        }
    }
}
