/*
 * Displays a single tower attack warning. SetInitParams takes a TowerAttackMessage from args[0],
 * and the property setter at once calls UpdateDisplay to draw it. The hero block, the soldier
 * types and the soldier counts are each filled only when the attacker's ShowHero, ShowSoldier or
 * ShowAll flag is set. The countdown text and progress bar are drawn again on each ServerTime
 * command, and the coordinate button moves the map to the attacker's position and closes the
 * window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class TowerAttackWindow : UIWindow
{
    TowerAttackMessage message;
    /// <summary>
    /// Each assignment redraws the whole window through UpdateDisplay.
    /// </summary>
    public TowerAttackMessage TowerAttackMessage
    {
        set
        {
            message = value;
            UpdateDisplay();
        }
        get
        {
            return message;
        }
    }

    [SerializeField]
    private HeroHeadItem heroHead = null;
    [SerializeField]
    private Text nameTxt = null;
    [SerializeField]
    private Text level = null;
    [SerializeField]
    private Text peopleCount = null;
    [SerializeField]
    private Button coordinateBtn = null;
    [SerializeField]
    private Text coordinate = null;
    [SerializeField]
    private Text timeTxt = null;
    [SerializeField]
    private ProgressBar timeSlider = null;


    [SerializeField]
    private Image cavalryIcon = null;
    [SerializeField]
    private Image MusketIcon = null;
    [SerializeField]
    private Image artilleryIcon = null;


    [SerializeField]
    private Text cavalryLevel = null;
    [SerializeField]
    private Text MusketLevel = null;
    [SerializeField]
    private Text artilleryLevel = null;


    [SerializeField]
    private Text cavalryCount = null;
    [SerializeField]
    private Text MusketCount = null;
    [SerializeField]
    private Text artilleryCount = null;


    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        // Registering ServerTime is what makes HandlerCmd tick the countdown.
        this.RegistCmd("ServerTime");
    }

    private void Onclick_Coordinate()
    {
        TowerPlayer Tower = this.TowerAttackMessage.LeftPlayer;
        // The attacker coordinates are cast to int because EnterMap takes int values.
        MapManager.Instance.EnterMap((int)Tower.AttackerX, (int)Tower.AttackerY);
        Close();
    }

    public void UpdateDisplay()
    {

        TowerPlayer Tower = this.TowerAttackMessage.LeftPlayer;

        // Fields whose flag is false are not written, so they keep their prefab content.
        if (Tower.ShowHero)
        {
            var hero = this.TowerAttackMessage.LeftHero;
            heroHead.Hero = hero;
            Debug.LogFormat("英雄名称：{0}，头像：{1}", hero.Name, hero.t_headIcon);

            nameTxt.text = hero.Name;
            level.text = Language.Trans("##14023", Tower.HeroLv);
            coordinate.text = Language.Trans("##14024", Tower.AttackerX, Tower.AttackerY);

            // The listener is added on each UpdateDisplay call in which ShowHero is true.
            coordinateBtn.onClick.AddListener(Onclick_Coordinate);
        }

        if (Tower.ShowSoldier)
        {
            MusketIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Tower.Musket.icon);
            cavalryIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Tower.Cavalry.icon);
            artilleryIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(Tower.Artillery.icon);

            MusketLevel.text = Language.Trans("##14049", Tower.Musket.t_level);
            cavalryLevel.text = Language.Trans("##14049", Tower.Cavalry.t_level);
            artilleryLevel.text = Language.Trans("##14049", Tower.Artillery.t_level);
        }

        if (Tower.ShowAll)
        {
            peopleCount.text = Tower.GetAtkSoildierCount().ToString();
            MusketCount.text = Tower.MusketCount.ToString();
            cavalryCount.text = Tower.CavalryCount.ToString();
            artilleryCount.text = Tower.ArtilleryCount.ToString();
        }



        timeTxt.text = Language.Trans("##14011", Number2StringUtils.Number2Time(message.GetRemainingtime()));
        int remainingtime = message.GetRemainingtime();
        // The bar shows elapsed time as a fraction: with TotalTime 600 and 150 seconds remaining,
        // it is 1 - 0.25 = 0.75. The float cast avoids integer division, which would make it 0.
        timeSlider.Percent = 1 - remainingtime / (float)message.TotalTime;
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // The "as" cast gives null when args[0] is not a TowerAttackMessage, and that null still
        // goes through the setter into UpdateDisplay.
        TowerAttackMessage = args[0] as TowerAttackMessage;
    }


    /// <summary>
    /// Each ServerTime tick repeats only the time part of UpdateDisplay, so the hero and soldier
    /// fields stay as they were last drawn.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)//计时
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            timeTxt.text = Language.Trans("##14011", Number2StringUtils.Number2Time(message.GetRemainingtime()));
            int remainingtime = message.GetRemainingtime();
            timeSlider.Percent = 1 - remainingtime / (float)message.TotalTime;
        }
    }



}
