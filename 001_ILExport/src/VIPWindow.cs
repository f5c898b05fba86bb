/*
 * Runs the VIP screen: the player's VIP level, points toward the next level, daily sign-in points,
 * active time remaining, and a per-level preview of how VIP properties change from level n to n+1.
 * Start registers for VIP commands, builds the StatusProperty list from preset ids and one radio
 * dot per level, then draws. selectLevel is shared by the dots, the left and right buttons and
 * ShowVIPInfo, which re-indexes the property entities that the list items read. Each command
 * handler redraws only the part its event touches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;


public class VIPWindow : UIWindow
{
    [SerializeField]
    protected PlayerHeadPhoto m_phtoto = null;

    [SerializeField]
    protected UIImage m_vipFlag = null;

    [SerializeField]
    protected Text m_pointTxt;

    [SerializeField]
    protected Text m_tipTxt;

    [SerializeField]
    protected Text m_signTxt;

    [SerializeField]
    protected BMPFont_S[] m_levelTxt;

    [SerializeField]
    protected BMPFont_S m_nextLevelTxt;

    [SerializeField]
    protected ProgressBar m_progress;

    [SerializeField]
    protected Text m_activeRemaining;

    [SerializeField]
    protected Buttongroup m_pointGroup;

	[SerializeField]
	protected LoopListController m_propertyScroll;

    [SerializeField]
    protected BMPFont_S m_previewLevelTxt;

    [SerializeField]
    protected BMPFont_S m_previewNextLevelTxt;

    [SerializeField]
    protected UIButton m_leftButton;

    [SerializeField]
    protected UIButton m_rightButton;

    private List<StatusProperty> properties;

    private int selectLevel = 0;

    protected override void Start()
    {
        base.Start();
        ExtensionICmdReceiver.RegistCmd(this, "VIP_POINTCHANGE");
        ExtensionICmdReceiver.RegistCmd(this, "VIP_LEVELUP");
        ExtensionICmdReceiver.RegistCmd(this, "VIP_ACTIVING");
        ExtensionICmdReceiver.RegistCmd(this, "VIP_DISABLE");
        
        int[] presets = CommonConfig.GetConfig(CommonCfgType.VIP_PRESET).Datas;
        properties = new List<StatusProperty>(presets.Length);
        for (int i = 0; i < presets.Length; i++)
        {
            // Each preset int is an entity id; the list keeps these objects for the window's
            // lifetime and ShowVIPInfo re-indexes them by level.
            properties.Add(BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity((ushort)presets[i]));
        }

        int maxLevel = Player.Instance.VIPMgr.GetMaxLevel();
        selectLevel = Player.Instance.VIPMgr.Level;
        // Selectable levels run from 0 to maxLevel - 1 because the preview shows level and level +
        // 1; e.g. maxLevel 10 and VIP level 10 select 9.
        selectLevel = selectLevel < maxLevel ? selectLevel : maxLevel - 1;

        //生成小圆点
        var template = m_pointGroup.buttons[0];
        // Button 0 is the template, so cloning 1 to maxLevel - 1 gives maxLevel dots whose Index
        // equals the level they show.
        for (int i = 1; i < maxLevel; i++)
        {
            var go = GameObject.Instantiate(template.gameObject, m_pointGroup.transform, false) as GameObject;
            RadioButton btn = go.GetComponent<RadioButton>();
            btn.Index = i;
            m_pointGroup.AddButton(btn);
        }
        m_pointGroup.listener = PointGroupHandler;

        UpdateDisplay();
    }

    //------------------------------------------------------------------

    private void UpdateDisplay()
    {
        VIPManager vipMgr = Player.Instance.VIPMgr;

        m_phtoto.SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);

        UpdateProgress();

        for (int i = 0; i < m_levelTxt.Length; i++)
        {
            m_levelTxt[i].Text = vipMgr.Level.ToString();
        }

        if (vipMgr.IsMax())
        {
            m_nextLevelTxt.Text = "";
        }
        else
        {
            m_nextLevelTxt.Text = (vipMgr.Level + 1).ToString();
        }

        int count = Player.Instance.MainState.GetState(MainStateEnum.SIGN_CON_COUNT);
        int[] datas = CommonConfig.GetConfig(CommonCfgType.VIP_DAILYPOINT).Datas;
        // Index 0 of the table is never read: a streak of 0 reads datas[1], and a streak past the
        // end reads the last entry, e.g. 40 with 8 entries reads datas[7].
        count = Mathf.Clamp(count, 1, datas.Length - 1);
        m_signTxt.text = Language.Trans("##1301", datas[count]);

        if (vipMgr.IsActiving())
        {
            m_activeRemaining.text = Number2StringUtils.Number2Time_Ex(vipMgr.GetRemainTime());
            // ServerTime is registered only while VIP time is active, to tick the countdown;
            // VIP_DISABLE unregisters it.
            ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
            m_vipFlag.SetGray(false);
        }
        else
        {
            m_activeRemaining.text = "";
            m_vipFlag.SetGray(true);
        }

        m_pointGroup.SetSelectBtn(selectLevel);
    }


    private void UpdateProgress()
    {
        Player player = Player.Instance;
        if (player.VIPMgr.IsMax())
        {
            m_progress.Percent = 1;
            m_pointTxt.text = Language.Trans("##1303");
            m_tipTxt.text = "";
        }
        else
        {
            int maxPoint = player.VIPMgr.GetUpgradePoint();
            int point = player.VIPMgr.Point;
            // E.g. 300 of 1200 points fills a quarter of the bar, and the tip below names level +
            // 1 with 900 points left.
            m_progress.Percent = (float)point / (float)maxPoint;
            m_pointTxt.text = Language.Trans("##1302", point, maxPoint);
            m_tipTxt.text = Language.Trans("##1300", player.VIPMgr.Level + 1, maxPoint - point);
        }
    }

    private void PointGroupHandler(RadioButton btn)
    {
        ShowVIPInfo(btn.Index);
    }

    private void ShowVIPInfo(int level)
    {
        selectLevel = level;
        m_previewLevelTxt.Text = level.ToString();
        m_previewNextLevelTxt.Text = (level + 1).ToString();

        //显示属性
        List<StatusProperty> active = new List<StatusProperty>();
        List<StatusProperty> complete = new List<StatusProperty>();

        // Only properties present at level + 1 are listed: ones that are 0 at level go first as
        // new, then ones that rise, then unchanged or lower ones; Insert(0) puts later matches in
        // front within each group.
        for (int i = 0; i < properties.Count; i++)
        {
            // Each entity ends the loop indexed at level + 1, the index VIPPropertyItem treats as
            // current.
            int oldValue = properties[i].SetIndex((short)level).Value;
            int value = properties[i].SetIndex((short)(level + 1)).Value;
            if (value > 0)
            {
                if (oldValue == 0)
                {
                    complete.Insert(0, properties[i]);
                }
                else if (value > oldValue)
                {
                    active.Insert(0, properties[i]);
                }
                else
                {
                    active.Add(properties[i]);
                }
                
            }
        }

        complete.AddRange(active);
        // The offset is read before SetDatas and restored after, so switching levels keeps the
        // scroll position.
        float whichOffset = m_propertyScroll.GetCurrentItemsOffset(); //新页签偏移量
        m_propertyScroll.SetDatas(complete);
        m_propertyScroll.SetContentOffset(whichOffset);

        // The arrows hide at the ends of the range that the two click handlers clamp to.
        m_leftButton.gameObject.SetActive(level != 0);
        m_rightButton.gameObject.SetActive(level != Player.Instance.VIPMgr.GetMaxLevel() - 1);
    }

    public void ActiveButtonClick()
    {
        //激活特权时间
        UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)0, CommonCfgType.PROP_VIPTIME_PRESET);
    }

    public void AddButtonClick()
    {
        //增加VIP经验
        UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)0, CommonCfgType.PROP_VIPPOINT_PRESET);
    }

    public void LeftButtonClick()
    {
        // Clamped to 0; in this class the preview itself is redrawn only from the point group's
        // listener.
        selectLevel -= 1;
        selectLevel = selectLevel < 0 ? 0 : selectLevel;
        m_pointGroup.SetSelectBtn(selectLevel);
    }

    public void RightButtonClick()
    {
        selectLevel += 1;
        int max = Player.Instance.VIPMgr.GetMaxLevel();
        selectLevel = selectLevel < max ? selectLevel : max - 1;
        m_pointGroup.SetSelectBtn(selectLevel);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        VIPManager vip = Player.Instance.VIPMgr;
        // Level-up redraws the whole header, a point change only the progress, and activation or
        // disable toggles the countdown and the gray flag.
        if (cmd == "ServerTime")
        {
            m_activeRemaining.text = Number2StringUtils.Number2Time_Ex(vip.GetRemainTime());
        }
        else if (cmd == "VIP_POINTCHANGE")
        {
            UpdateProgress();
        }
        else if (cmd == "VIP_LEVELUP")
        {
            UpdateDisplay();
        }
        else if (cmd == "VIP_ACTIVING")
        {
            ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
            m_activeRemaining.text = Number2StringUtils.Number2Time_Ex(vip.GetRemainTime());
            m_vipFlag.SetGray(false);
        }
        else if (cmd == "VIP_DISABLE")
        {
            ExtensionICmdReceiver.UnRegistCmd(this, "ServerTime");
            m_activeRemaining.text = "";
            m_vipFlag.SetGray(true);
        }
    }
}
