/*
 * Window that shows a legion's statistics as six formatted counters. The legion id arrives as the
 * first init parameter. Assigning LegionID sends the statistics request, and the network callback
 * fills the texts from the request's result or closes the window when there is no result. Clicking
 * the window's own backdrop or the back button closes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LegionStatisticsWindow : UIWindow, UnityEngine.EventSystems.IPointerClickHandler
{
    private int _legionId;
    public int LegionID
    {
        set
        {
            _legionId = value;
            // Every assignment sends a new request, even when the id is the same.
            new RqtLegionStatisticsInfo(_legionId).Exec();
        }
        get
        {
            return _legionId;
        }
    }

    [SerializeField]
    Text destroyCount = null;
    [SerializeField]
    Text winCount = null;
    [SerializeField]
    Text smallMiracleCount = null;
    [SerializeField]
    Text greatMiracleCount = null;
    [SerializeField]
    Text militaryAwardCount = null;
    [SerializeField]
    Text prosperityCount = null;

    protected override void Awake()
    {
        base.Awake();

        this.backButton.onClick.AddListener(this.Close);
    }

    private void UpdateUI(LegionStatisticsMessage msg)
    {
        if (msg != null)
        {
            // N0 adds group separators and drops decimals, so 1234567 shows as 1,234,567 under an
            // English culture.
            destroyCount.text = string.Format("{0:N0}", msg.DestroyCount);
            winCount.text = string.Format("{0:N0}", msg.WinCount);
            smallMiracleCount.text = string.Format("{0:N0}", msg.SmallMiracleCount);
            greatMiracleCount.text = string.Format("{0:N0}", msg.GreatMiracleCount);
            militaryAwardCount.text = string.Format("{0:N0}", msg.MilitaryAwardCount);
            prosperityCount.text = string.Format("{0:N0}", msg.ProsperityCount);
        }
        else
        {
            //服务器失败或缓存错误
            Close();
        }
    }
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[0] must be a boxed int. An empty array or a value of another type throws here.
        LegionID = (int)args[0];
    }

    ///需要发请求的界面，必须实现此消息处理-------------------------------------必要
    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtLegionStatisticsInfo)
        {
            LegionStatisticsMessage msg = (requester as RqtLegionStatisticsInfo).LegionStatisticsInfo;

            this.UpdateUI(msg);
        }
    }
    //----------------------------------------------------------------------------------------------

    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter equals this object only when the click lands on the window itself, not on a
        // child such as a text or a button.
        if (eventData.pointerEnter == this.gameObject)
        {
            Close();
        }
    }
}
