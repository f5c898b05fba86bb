/*
 * Shows the player's action points and lets them restore points with the first preset action-point
 * prop, using owned copies if there are any and paying coin if not. Start picks the prop, sets
 * isenough and the quantity cap m_max, then calls UpdateInfo. The slider and the add and minus
 * buttons keep m_count between 1 and m_max. UpdateInfo derives both countdowns from the timestamp
 * in MainState slot 104, and each "ServerTime" command decrements them. The window closes when a
 * use-prop response arrives.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 行动力恢复界面
/// </summary>
public class ActionRecoveryWindow : UIWindow
{
    [SerializeField]
    protected Text m_propName = null;
    [SerializeField]
    protected Text m_desc = null;
    [SerializeField]
    protected PropIcon m_propIcon = null;
    [SerializeField]
    protected Button m_recoveryBtn = null;
    [SerializeField]
    protected Text m_actionPoint = null;
    [SerializeField]
    protected Text m_nextTime = null;
    [SerializeField]
    protected Text m_allTime = null;
    [SerializeField]
    protected ProgressBar m_actionBar = null;
    [SerializeField]
    protected Slider m_slider = null;
    [SerializeField]
    protected Button m_addBtn = null;
    [SerializeField]
    protected Button m_minusBtn = null;
    [SerializeField]
    protected InputField m_inputText = null;
    [SerializeField]
    protected Text m_cueTxt = null;

    /// <summary>
    /// m_count is the chosen quantity and never goes below 1; m_max caps it; buyGold is the
    /// per-unit coin price shown on the button; value and nextTime are the remaining times until
    /// full and until the next point.
    /// </summary>
    private int m_count = 1;
    private int m_max = 1;
    private int buyGold = 0;
    private Prop p;
    private int value = 0;
    private int nextTime;
    /// <summary>
    /// Time needed to recover one point, in the same units as ServerUTC and the countdown ticks.
    /// </summary>
    private short RecoveryTime = 360;
    private byte max = 0;
    /// <summary>
    /// True when the player already owns the prop; the button then shows a fixed label instead of a
    /// coin total.
    /// </summary>
    private bool isenough = false;
    
    protected override void Awake()
    {
        base.Awake();
        titleText.text = Language.Trans("##10638");
        this.backButton.onClick.AddListener(Close);
        m_slider.onValueChanged.AddListener(SliderChangedHandler);
        m_addBtn.onClick.AddListener(OnClickAddBtn);
        m_minusBtn.onClick.AddListener(OnClickMinusBtn);
        m_recoveryBtn.onClick.AddListener(OnClickBuyBtn);
        this.RegistCmd("ServerTime");
        this.RegistCmd("Market_Init");
        this.RegistCmd("Add_ActionPoint");
    }

    protected override void Start()
    {
        List<Prop> list = Player.Instance.PropMgr.GetPresetProps(CommonCfgType.PROP_ACTION_POINT, true);
        p = Player.Instance.PropMgr.GetProp(list[0].Sid);
        buyGold = p.coin;
        // At 100 or more points both timer captions (found by name under the text fields' parents)
        // and both timers are hidden and the cue text is shown.
        if (Player.Instance.ActionPoints >= 100)
        {
            m_nextTime.transform.parent.transform.Find("RecoveryAllTimeTxt").gameObject.SetActive(false);
            m_allTime.transform.parent.transform.Find("NextRecoveryTimeTxt").gameObject.SetActive(false);
            m_nextTime.gameObject.SetActive(false);
            m_allTime.gameObject.SetActive(false);
            m_cueTxt.gameObject.SetActive(true);
        }
        // When buying, the cap is how many the player's gold can pay for, clamped to 1..999; for
        // example 250 gold at 100 coin gives 2, and 50 gold gives 0, which is raised to 1.
        if (p.Count == 0)
        {
            m_max = Player.Instance.Gold/p.coin;
            m_max = Mathf.Clamp(m_max, 1, 999);
            m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = p.coin.ToString();
        }
        else
        {
            // When owned, the cap is the owned count, and the button's Image child is hidden.
            isenough = true;
            m_max = p.Count;
            m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Language.Trans("##10049");
            m_recoveryBtn.transform.Find("Image").gameObject.SetActive(false);
        }
        UpdateInfo();
    }

    /// <summary>
    /// 减少
    /// </summary>
    private void OnClickMinusBtn()
    {
        if (m_count > 1)
        {
            m_count--;
            // Setting the slider value raises onValueChanged, so SliderChangedHandler re-derives
            // m_count from the new position and rewrites the input field.
            m_slider.value = (float)m_count / (float)m_max;
            m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = (buyGold * m_count).ToString();
            m_inputText.text = m_count.ToString();
        }
    }

    /// <summary>
    /// 添加
    /// </summary>
    private void OnClickAddBtn()
    {
        if (m_count < m_max)
        {
            m_count++;
            m_slider.value = (float)m_count / (float)m_max;
            if (!isenough)
            {
                m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = (buyGold * m_count).ToString();
            }
            else
            {
                m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Language.Trans("##10049");
            }
            m_inputText.text = m_count.ToString();
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    private void UpdateInfo()
    {
        List<Prop> list = Player.Instance.PropMgr.GetPresetProps(CommonCfgType.PROP_ACTION_POINT, true);
        m_propIcon.Prop = list[0];
        m_propName.text = list[0].Name;
        m_desc.text = list[0].Desc;
        // The config max is cast to byte before use as the denominator of the bar percentage.
        max = (byte)CommonConfig.GetConfig(CommonCfgType.MAX_ACTION_POINTS).Datas[0];
        m_allTime.text = Number2StringUtils.Number2Time_Ex(value);
        m_actionPoint.text = Language.Trans("##10055", Player.Instance.ActionPoints, max);
        m_actionBar.Percent = (float)Player.Instance.ActionPoints / max;
        if (Player.Instance.ActionPoints > 999)
        {
            m_actionPoint.text = Language.Trans("##10055", 999, max);
            m_cueTxt.text = Language.Trans("##10687");
            m_recoveryBtn.gameObject.SetActive(false);
        }
        // Total time to full equals the time left on the current point plus one full period for
        // each further missing point; with max 100, 97 points and 100 elapsed since the stamp:
        // 360-100 + 2*360 = 980.
        value = RecoveryTime - (ServerDateSync.Instance.ServerUTC - Player.Instance.MainState.GetState(104)) + (max - Player.Instance.ActionPoints - 1) * RecoveryTime;
        // If a full period has already passed since the stamp, the next-point wait restarts from
        // the remainder; for example 800 elapsed gives 800 % 360 = 80 and a wait of 280. Otherwise
        // the wait is what remains of the first period, e.g. 260.
        if (Player.Instance.MainState.GetState(104) + RecoveryTime - ServerDateSync.Instance.ServerUTC <= 0)
        {
            int exitBattleTime = ServerDateSync.Instance.ServerUTC - Player.Instance.MainState.GetState(104);
            int needprotectTime = exitBattleTime % RecoveryTime;
            nextTime = RecoveryTime -needprotectTime;
        }
        else
        {
            nextTime = Player.Instance.MainState.GetState(104) + RecoveryTime - ServerDateSync.Instance.ServerUTC;
        }
        m_nextTime.text = Number2StringUtils.Number2Time_Ex(nextTime);
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    private void OnClickBuyBtn()
    {
        if (!isenough)
        {
            // The input field text gives the quantity, and int.Parse throws if it is not a number.
            // The coin check prices it with the market's real price for the prop's Sid, and the
            // request is sent only if that check passes.
            if (PrompTools.CheckCoin(int.Parse(m_inputText.text) * Player.Instance.Market.GetGoods(p.Sid).GetRealPrice()))
            {
                new RqtUsePropByCoin(p, int.Parse(m_inputText.text)).Exec();
            }
        }
        else
        {
            new RqtUseProp(p, int.Parse(m_inputText.text)).Exec();
        }
    }

    /// <summary>
    /// Slider 触发
    /// </summary>
    /// <param name="value"></param>
    private void SliderChangedHandler(float value)
    {
        // Rounds to the nearest count and then floors it at 1; with m_max 5, a value of 0.5 gives
        // 2.5+0.5 = 3 and a value of 0 gives 1.
        m_count = (int)(value * m_max + 0.5f);
        m_count = m_count < 1 ? 1 : m_count;
        m_inputText.text = m_count.ToString();
        if (!isenough)
        {
            m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = (buyGold * m_count).ToString();
        }
        else
        {
            m_recoveryBtn.transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Language.Trans("##10049");
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    private void UpdateTime()
    {
        // Once the total countdown reaches zero, both captions and both timers are hidden.
        if (value > 0)
        {
            m_allTime.text = Number2StringUtils.Number2Time_Ex(value);
            m_nextTime.text = Number2StringUtils.Number2Time_Ex(nextTime);
        }
        else
        {
            m_nextTime.transform.parent.transform.Find("RecoveryAllTimeTxt").gameObject.SetActive(false);
            m_allTime.transform.parent.transform.Find("NextRecoveryTimeTxt").gameObject.SetActive(false);
            m_nextTime.gameObject.SetActive(false);
            m_allTime.gameObject.SetActive(false);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            // Each server-time tick decrements both countdowns. When the next-point wait reaches
            // exactly 0, the stamp is reset to the current server time and UpdateInfo recomputes
            // both values from it.
            value--;
            nextTime--;
            if (nextTime == 0)
            {
                Player.Instance.MainState.SetState(104, ServerDateSync.Instance.ServerUTC);
                UpdateInfo();
            }
            UpdateTime();
            return;
        }

        if (cmd == "Add_ActionPoint")
        {
            UpdateInfo();
        }

    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // Either kind of use request, by coin or from stock, closes the window once its response
        // is handled.
        if (requester is RqtUsePropByCoin || requester is RqtUseProp)
        {
            Close();
        }
    }
}
