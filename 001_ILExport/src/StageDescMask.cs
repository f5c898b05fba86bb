/*
 * Detail overlay for one stage, showing its description and a timing text that updates with server
 * time. Clicking the overlay hides it. SetData shows the overlay and subscribes to ServerTime only
 * when it was hidden, and OnClick unsubscribes, clears the model and hides it, so the subscription
 * follows visibility. The close callback runs last, after the overlay is hidden.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
public class StageDescMask : CmdComponent
{
    private CallBack0 call = null;
    [Header("阶段描述")]
    [SerializeField]
    private UIText m_desc = null;

    [Header("时间文本")]
    [SerializeField]
    private UIText m_time = null;

    public CallBack0 OnClickCall
    {
        get
        {
            return call;
        }

        set
        {
            call = value;
        }
    }

    private BranchStageModel model = null;
    protected override void Awake()
    {
        base.Awake();
        this.GetComponent<UIButton>().onClick.AddListener(OnClick);
    }

    private void UpdateTime()
    {
        int t = ServerDateSync.Instance.ServerUTC;

        // There are three cases by server time t. Strictly inside the stage, it shows the time to
        // the end; past the end, a fixed text; otherwise, the time until the start. For example,
        // with start 1000, end 2000 and t 1500, it shows 500 remaining.
        if(model.StartTime< t&&    model.EndTime > t)
        {
            m_time.text = Language.Trans("##8706", Number2StringUtils.Number2Time_Ex(model.EndTime - t));
        }
        else
        {
            if(model.EndTime<t)
            {
                m_time.text = Language.Trans("##8708");
            }
            else
            {
                m_time.text = Language.Trans("##8707", Number2StringUtils.Number2Time_Ex(model.StartTime - t));
            }
        }
        
    }
    
    private void OnClick()
    {
        model = null;
        this.UnRegistCmd("ServerTime");
        gameObject.SetActive(false);
        call?.Invoke();
    }

    public bool SetData(BranchStageModel model)
    {
        // Selecting the stage already shown, matched by Stage number, toggles the overlay off
        // instead of refreshing it.
        if(this.model!=null&&model.Stage == this.model.Stage)
        {
            OnClick();
           return false;
        }

        // The overlay subscribes only when it was hidden, so switching between stages while it is
        // open never registers twice.
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            this.RegistCmd("ServerTime", false, CmdPriority.Lowest);
        }
        m_desc.text = model.Desc;
        this.model = model;

        UpdateTime();
        return true;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
}
