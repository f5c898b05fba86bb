/*
 * Shows one rally in detail: the leading player's head, name, level and coordinates, its countdown
 * and progress bar, the member count against a fixed maximum of five, and one expandable row per
 * member. SetInitParams takes the message from args[0] and assigns it, which draws the header,
 * then creates a TowerMassItem per member under the layout group. While the window is subscribed
 * to ServerTime, the header redraws on every tick. The join button dispatches Tower_UsePower,
 * which TowerMassPanel handles by spending one unit of energy, and then closes the window.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 警讯集结窗口
/// </summary>
public class TowerMassWindow : UIWindow
{
    [SerializeField] Image headImg = null;
    [SerializeField] Text nameTxt = null;
    [SerializeField] Text level = null;
    [SerializeField] Text coordinate = null;
    [SerializeField] Text timeTxt = null;
    [SerializeField] ProgressBar timeSlider = null;
    [SerializeField] Button jionMassBtn = null;
    [SerializeField] Text playerCount = null;
    [SerializeField] Text playerMaxCount = null;
    [SerializeField] VerticalLayoutGroup group = null;

    private const int PLATER_MAX_COUNT = 5;

    private TowerMassMessage message;
    public TowerMassMessage TowerMassMessage
    {
        set
        {
            message = value;
            UpdateDisplay();
        }
        get { return message; }
    }

    protected override void Awake()
    {
        base.Awake();

        // backButton comes from the UIWindow base and is bound to Close once, in Awake.
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        this.RegistCmd("ServerTime", false);

        //绑定按钮事件
        jionMassBtn.GetComponent<UIButton>().onClick.AddListener(OnClick_JionMass);
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 更新数据表现
    /// </summary>
    public void UpdateDisplay()
    {
        TowerPlayer player = TowerMassMessage.LeftPlayer;

        //赋值
        headImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(player.PlayerHead);
        nameTxt.text = player.PlayerName;
        level.text = player.HeroLv.ToString();
        coordinate.text = "X:" + player.AttackerX + ",Y:" + player.AttackerY;
        timeTxt.text = Number2StringUtils.Number2Time(message.GetRemainingtime());

        //进度条
        int curTime = message.GetRemainingtime();
        // The bar shows the elapsed fraction, with float casts to avoid integer division. For
        // example, a TotalTime of 300 with 120 left gives 1 - 0.4 = 0.6.
        timeSlider.Percent = 1 - (float)curTime / (float)message.TotalTime;

        //警讯中的玩家数
        playerCount.text = message.GetAllMassPlayers().Count.ToString();
        // The maximum shown is the constant 5, not a value from the message.
        playerMaxCount.text = "/" + PLATER_MAX_COUNT.ToString();
    }

    private void OnClick_JionMass()
    {
        //使用哨塔里的防御能量，加入集结
        Core.CMDCenter.DispatchCmd("Tower_UsePower");
        Close();
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // Assigning through the property draws the header before the member rows are created.
        TowerMassMessage = args[0] as TowerMassMessage;

        List<TowerPlayer> towerList = TowerMassMessage.GetAllMassPlayers();
        for (int i = 0; i < towerList.Count; i++)
        {
            TowerMassItem.Create(towerList[i],group);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            // The display refreshes while the remaining time is at most TotalTime; otherwise the
            // ServerTime subscription is dropped and the window stops updating.
            if (TowerMassMessage.GetRemainingtime() <= TowerMassMessage.TotalTime) {
                UpdateDisplay();
            }
            else
            {
                this.UnRegistCmd("ServerTime");
            }
        }
    }
}
