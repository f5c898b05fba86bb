/*
 * Shows a window with one radio icon for each of the player's common activities and a content
 * panel for the selected one. Awake builds the icons, keyed by their position in the activity
 * list, and hooks the button group to ClickIcon, which creates each panel the first time its icon
 * is chosen and then shows only that panel. Start selects the icon whose activity matches the sid
 * passed to SetInitParams, falling back to the first icon, and scrolls the icon strip toward it.
 * When the window closes, it dispatches a command back to the main scene if it was opened from a
 * building.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动窗口
/// </summary>
public class ActivityCommonWindow : UIWindow
{
    /// <summary>
    /// 从哪里打开窗口过来的
    /// </summary>
    public enum OpenSource
    {
        /// <summary>
        /// 建筑
        /// </summary>
        Building,
        /// <summary>
        /// 菜单按钮
        /// </summary>
        Menu,
    }
    /// <summary>
    /// 打开窗口来源
    /// </summary>
    protected OpenSource _openSource;

    #region UI和参数

    /// <summary>
    /// 单选组
    /// </summary>
    [SerializeField]
    Buttongroup buttonGroup = null;
    /// <summary>
    /// 当前面板（panel节点集）
    /// </summary>
    [SerializeField]
    RectTransform current_Panel = null;
    /// <summary>
    /// 按钮集
    /// </summary>
    [SerializeField]
    RectTransform icon_Panel = null;

    /// <summary>
    /// 当前选中的活动
    /// </summary>
    ushort activitySid = 0;
    /// <summary>
    /// 当前选中面板类型
    /// </summary>
    byte contentType;
    /// <summary>
    /// 面板字典
    /// </summary>
    Dictionary<byte, CommonActivityPanel> panelDict;
    /// <summary>
    /// 图标字典
    /// </summary>
    Dictionary<byte, ActivityIcon> iconDict;

    #endregion

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(this.Close);
        // Attached before InitIcon adds the buttons, so every icon's radio button is handled by
        // ClickIcon.
        buttonGroup.listener += ClickIcon;
        panelDict = new Dictionary<byte, CommonActivityPanel>();
        iconDict = new Dictionary<byte, ActivityIcon>();
        InitIcon();
    }
    /// <summary>
    /// 创建图标
    /// </summary>
    private void InitIcon()
    {
        // The byte counter wraps after 255, so a 257th activity would reuse key 0 and
        // Dictionary.Add would throw.
        List<ActivityType> list = Player.Instance.CommonActivityMgr.Activities;
        panelDict.Clear();
        iconDict.Clear();
        byte tmpIndex = 0;
        foreach (ActivityType activiy in list)
        {
            ActivityIcon icon = ActivityIcon.Create(icon_Panel, activiy, tmpIndex);
            iconDict.Add(tmpIndex, icon);
            buttonGroup.AddButton(icon.Radio);
            tmpIndex++;
        }
    }
    protected override void Start()
    {
        if (iconDict.Count < 1)
        {
            ShowTip();
        }
        else
        {
            byte index = 0;
            // The loop runs only when a sid was requested. If no icon carries that sid, index
            // stays 0.
            if (activitySid != 0)
            {
                foreach (KeyValuePair<byte, ActivityIcon> icon in iconDict)
                {
                    if (icon.Value.Activity.Sid == activitySid)
                    {
                        index = icon.Key;
                        break;
                    }
                }
            }
            buttonGroup.SetSelectBtn(index);
            // Worked example: with index 3 and 10 icons, y = 360 - 480 - 100 = -220 and down = 720
            // - 1600 - 40 = -920. Clamping to [down, 0] keeps -220, which becomes the strip's x
            // offset. Index 0 leaves the strip where it is.
            if (index != 0)
            {
                float y = 360 - index * 160 - 100;
                float down = 720 - icon_Panel.childCount * 160 - 40;
                y = y < down ? down : y;
                y = y > 0 ? 0 : y;
                icon_Panel.anchoredPosition = new Vector2(y, 0);
            }
            Player.Instance.GuideCensusManager.SendCensus(107);
        }
    }
    private void Update()
    {
        // Key T logs the current server time converted by ServerDateSync. Key R sends a new server
        // time request. Key Y plays a dialogue.
        if (Input.GetKeyDown(KeyCode.T))
        {
            Debug.Log("当前时间：" + ServerDateSync.Instance.Convert2ServerDataTime(ServerDateSync.Instance.ServerUTC));
        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            ServerTimeRequester requester = new ServerTimeRequester();
            requester.Exec();
        }
        else if (Input.GetKeyDown(KeyCode.Y))
        {
            string id = "";
            // For i from 1 to 14 this appends "prefix:id|", where the prefix alternates 2, 1, 2
            // and so on, giving "2:154501|1:154502|..." before the final "1:154515". The dialogue
            // splits it on '|' and ':'.
            for (int i = 1; i < 15; i++)
            {
                id += ((i % 2 + 1) + ":" + (154500 + i) + "|");
            }
            id += "1:154515";
            DialogueUI.StartDialogue(id, () =>
            {
                Debug.Log("对话完毕！");
            }, DialogueUI.ShowType.PrintModel, 0.05f, '|', ':');
        }
    }
    /// <summary>
    /// 没有可查看的活动图标
    /// </summary>
    private void ShowTip()
    {
    }
    /// <summary>
    /// 单击某个图标
    /// </summary>
    /// <param name="btn"></param>
    private void ClickIcon(RadioButton btn)
    {
        // The radio button's index is the key given in InitIcon, so it also keys iconDict and
        // panelDict.
        byte index = (byte)btn.Index;
        contentType = index;
        if (!panelDict.ContainsKey(index))
        {
            CreatePanel(contentType);
        }
        ShowPanel(index);
    }
    /// <summary>
    /// 创建面板
    /// </summary>
    /// <param name="type"></param>
    private void CreatePanel(byte type)
    {
        CommonActivityPanel panel = CommonActivityPanel.CreatePanel(iconDict[type].Activity);
        if (panel != null)
        {
            panel.transform.SetParent(current_Panel, false);
            panelDict.Add(type, panel);
        }
    }
    /// <summary>
    /// 显示某个面板
    /// </summary>
    /// <param name="index"></param>
    private void ShowPanel(byte index)
    {
        // Every other created panel is deactivated, so at most one panel is visible. If the chosen
        // index has no panel, all panels are hidden.
        foreach (byte i in panelDict.Keys)
        {
            if (index == i)
            {
                panelDict[i].gameObject.SetActive(true);
            }
            else
            {
                panelDict[i].gameObject.SetActive(false);
            }
        }
    }
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args.Length > 0)
        {
            // Unboxing needs a boxed ushort here; an int or any other type throws
            // InvalidCastException. The same holds for the OpenSource cast below.
            activitySid = (ushort)args[0];
        }
        if (args.Length > 1)
        {
            _openSource = (OpenSource)args[1];
        }
        else
        {
            _openSource = OpenSource.Menu;
        }
    }

    public override void RealyClose()
    {
        base.RealyClose();
        //返回建筑事件
        if (_openSource == OpenSource.Building)
            CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }
}
