/*
 * Shows the continuous-login reward window. On Start it reads the activity from the player's
 * common activity manager, sets the claim button and the description, and builds one award item
 * per target, four to a row. Two commands trigger a redraw: an update for this window's own
 * activity, or an update-all. An update for its own activity that carries extra arguments closes
 * the window instead. The claim button sends a reward request for the activity's Sid.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class ContinuousLoginWindow : PopUIWindow
{
    [SerializeField, Header("奖励行")]
    private RectTransform[] m_lines = null;
    [SerializeField, Header("领取按钮")]
    private UIButton m_recivedBtn = null;
    [SerializeField, Header("活动描述")]
    private UIText m_desc = null;

    /// <summary>
    /// Keyed by target Sid and rebuilt on every redraw, so two targets with the same Sid would make
    /// Add throw.
    /// </summary>
    private Dictionary<ushort, ContinuousLoginAwardItem> items = null;
    private ContinuousLogin continuousLogin = null;

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Common_Activity_Update");
        this.RegistCmd("Common_Activity_UpdateAll");
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        this.UpdateDisplay();
    }
    #region UpdateDisplay -- OK
    private void UpdateDisplay()
    {
        // Re-read on every redraw, so HandlerCmd and OnClickBtn always use the instance from the
        // latest redraw.
        continuousLogin = Player.Instance.CommonActivityMgr.GetActivity<ContinuousLogin>(0);
        bool recived = continuousLogin.CanRecived;

        m_recivedBtn.SetGray(!recived);
        m_recivedBtn.interactable = recived;

        m_desc.text = Language.Trans("##8693", continuousLogin.TotalDay);

        List<ContinuousLoginTarget> targets = continuousLogin.Targets;
        int num = 0;
        // Rows are emptied before rebuilding so repeated redraws don't stack duplicate award
        // items.
        foreach (var line in m_lines)
        {
            UIUtils.ClearAll(line);
        }
        items = new Dictionary<ushort, ContinuousLoginAwardItem>();
        foreach (var target in targets)
        {
            // num / 4 fills rows four at a time: targets 0–3 go to m_lines[0] and 4–7 to
            // m_lines[1], so m_lines needs at least ceil(targets / 4) rows.
            items.Add(target.Sid, ContinuousLoginAwardItem.Create(m_lines[num / 4], target));
            ++num;
        }
    }
    #endregion
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch(cmd)
        {
            case "Common_Activity_Update": // 活动状态改变
                // Only updates whose args[0] matches this activity's Sid are handled; a null
                // activity ignores them all.
                if(continuousLogin != null && continuousLogin.Sid == (ushort)args[0])
                {
                    // More than two arguments close the window rather than redraw it.
                    if(args.Length > 2)
                        Close();
                    else
                        UpdateDisplay();
                }
                break;
            case "Common_Activity_UpdateAll": // 活动创建或新开启活动
                UpdateDisplay();
                break;
        }
    }
    #region OnClickBtn -- OK
    public void OnClickBtn()
    {
        // Sends the Sid of the activity read in the last redraw.
        new RqtGetContinuousLoginReward(continuousLogin.Sid).Exec();
    }
    #endregion
}
