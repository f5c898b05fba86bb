/*
 * Lets the player send three resources to a legion member, limited by a cap `maxAid`.
 * `SetInitParams` takes the target player id from `args[0]` and requests the legion member list,
 * whose response fills `aidMember`. If the CanMouBu building is open with a level above 0, it also
 * reads `maxAid` and requests the transport time; otherwise it closes. `Start` wires each slider
 * so its value is stored in `resCount`. Pressing or dragging a slider trims the other sliders so
 * their weighted total stays within `maxAid`. `Onclick_Go` sends `resCount`. A successful send
 * starts a per-tick countdown to the latest transport march, and `Staff_Update_Transport` closes
 * the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UISlider = Core.UISlider;
using UnityEngine.UI;
using Core;
using DG.Tweening;
using UnityEngine.EventSystems;


/// <summary>
/// 物资运输窗口
/// </summary>
public class TransportAidWindow : UIWindow,IPointerClickHandler
{
    #region 常量

    private const int silderIndexSum = 3;

    #endregion

    #region Unity主体

    /// <summary>
    /// 资源的text集合
    /// </summary>
    [SerializeField]
    private List<Text> resourceTxt = null;

    /// <summary>
    /// 派遣的资源数量
    /// </summary>
    [SerializeField]
    private List<Text> aidResourceTxt = null;

    /// <summary>
    /// 滑动条的集合
    /// </summary>
    [SerializeField]
    private List<UISlider> sliders = null;

    /// <summary>
    /// 运输按钮
    /// </summary>
    [SerializeField]
    private Button goBtn = null;

    /// <summary>
    /// 资源的行数
    /// </summary>
    [SerializeField]
    private Text aidLineTxt = null;

    /// <summary>
    /// 时间的文本
    /// </summary>
    [SerializeField]
    private Text timeTxt = null;
    #endregion


    #region 属性
    /// <summary>
    /// `PlayerId` is only assigned in `SetInitParams` from `args[0]`, and stays 0 when no arguments
    /// are passed.
    /// </summary>
    public int PlayerId {
        private set {
            this.playerId = value;
        }
        get {
            return this.playerId;
        }
    }

    #endregion

    #region 数值

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int playerId;

    /// <summary>
    /// 最大援助的数量
    /// </summary>
    private int maxAid = 0;

    /// <summary>
    /// 当前所有资源的允许最大量
    /// </summary>
    private int[] resCount = new int[3] {0,0,0};

    /// <summary>
    /// 援助成员
    /// </summary>
    private LegionMember aidMember = null;
    #endregion

    #region 队伍接口
    /// <summary>
    /// 初始化功能
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    /// <summary>
    /// 初始化功能
    /// </summary>
    protected override void Start()
    {
        base.Start();
        this.RegistCmd("Player_SourceChanged");
        this.RegistCmd("Staff_Update_Transport");
        goBtn.onClick.AddListener(Onclick_Go);
        for (int i=0;i<sliders.Count;i++) {
            // The index is copied because the lambdas below capture it. A C# `for` variable is
            // shared across iterations, so capturing `i` would give every slider the final value.
            int index = i;            
            ushort weight = GetWeight(index);
            // `onValueChanged` only records the amount; rebalancing happens on press and drag, via
            // `SliderChangedHandler`.
            sliders[index].onValueChanged.AddListener((float value) => { SliderValueChangedHandler(value,index); });
            sliders[index].OnDragCall = (PointerEventData data)=>{ SliderChangedHandler(sliders[index].value, index);};
            sliders[index].OnDownCall = (PointerEventData data)=>{ SliderChangedHandler(sliders[index].value, index);};
            // Slider `index` maps to player resource `index + 1`. If the whole stock, weighted,
            // exceeds `maxAid`, the cap is `maxAid / weight`. Example: `maxAid` 5000, weight 1000,
            // stock 8 gives 8000 > 5000, so `maxValue` = 5. The ranges use `maxAid` as it stands
            // when `Start` runs.
            sliders[index].maxValue = Player.Instance[index+1] * weight > maxAid ? maxAid/weight : Player.Instance[index + 1];
            sliders[index].minValue = 0;
        }
        UpdateUI();
    }
    public override void Close()
    {
        base.Close();
        // Dropping `ServerTime` stops the countdown refresh once the window is closed.
        this.UnRegistCmd("ServerTime");
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    private void UpdateUI()
    {
        for (int i = 0; i < resourceTxt.Count;i++) {
            // Text slot `i` shows player resource `i + 1`, matching the slider mapping.
            resourceTxt[i].text = Number2StringUtils.Number2String(Player.Instance[i+1]);
        }
        // This total adds the three amounts unweighted.
        string curText = Number2StringUtils.Number2String(resCount[0] + resCount[1]+ resCount[2]);
        aidLineTxt.text =Language.Trans("##14087",curText,Number2StringUtils.Number2String(maxAid));
    }

    /// <summary>
    /// 滑动条数值改变执行这里
    /// </summary>
    /// <param name="value"></param>
    private void SliderValueChangedHandler(float value,int index) {
        // The fractional part of the slider value is truncated, and negatives are clamped to 0
        // before the amount is stored.
        int intvalue = (int)value;
        intvalue = intvalue < 0 ? 0 : intvalue;
        resCount[index] = intvalue;
        aidResourceTxt[index].text = Number2StringUtils.Number2String(intvalue);//显示的滑动条的数据
        int curValue = resCount[0] + resCount[1] + resCount[2] * 1000;
        aidLineTxt.text = Language.Trans("##14087", Number2StringUtils.Number2String(curValue), Number2StringUtils.Number2String(maxAid));
    }
    /// <summary>
    /// 获取当前资源所占的权重
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ushort GetWeight(int index) {
        // The third resource counts 1000 toward the cap per unit. The first two count 1, and any
        // other index also counts 1.
        switch (index)
        {
            case 0:
                return 1;                
            case 1:
                return 1;
            case 2:
                return 1000;
            default:
                return 1;
        }
    }
    /// <summary>
    /// 滑动条改变处理
    /// </summary>
    /// <param name="value"></param>
    private void SliderChangedHandler(float value, int index) {
        //当前的值
        int curvalue = (int)value * GetWeight(index);//当前的食物便是当前的值*权重
        // Visits the other sliders in order after the changed one, wrapping around: with index 1
        // and three sliders it visits 2, then 0. The changed slider keeps its value. Example:
        // `maxAid` 5000, slider 0 at 3000, slider 1 at 1500, slider 2 at 1. Slider 1 gives a total
        // of 4500. Slider 2 would give 5500, so it is set to 500 / 1000 = 0 by integer division.
        for (int i = 1; i < sliders.Count; i++) {            
            int cindex = ( i+index) % sliders.Count;     
            ushort weight = GetWeight(cindex);
            int tempValue= curvalue + (int)sliders[cindex].value* weight;
            if (tempValue > maxAid) {//如果超出了
                // Setting `value` fires `onValueChanged`, so `resCount` and the labels follow the
                // trimmed value.
                sliders[cindex].value = (maxAid-curvalue)/weight;
                curvalue = maxAid;
            } else {
                curvalue = tempValue;
            }
        }
    }

    /// <summary>
    /// 派遣
    /// </summary>
    private void Onclick_Go()
    {
        PlayerRouteTransportManager manager = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.TRANSPORT) as PlayerRouteTransportManager;

        // When the transport check fails, the method returns without sending anything.
        if (!manager.CheckTransport(this.aidMember))
        {//运输队列不足
            return ;
        }

        // The unweighted total must be positive and no more than `maxAid`; otherwise tip `##14092`
        // is shown instead.
        int curValue = resCount[0] + resCount[1] + resCount[2];


        if (curValue > 0 && curValue <= maxAid)
        {
            new RqtStaffTransportAidInfo(aidMember,resCount).Exec();
        }
        else {
            TipsCoontrol.Show(Language.Trans("##14092"));
        }

    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        // Only when an argument is given is the member list requested. `aidMember` is filled
        // later, in `HandlerNetWorkCmd`.
        if (args.Length > 0) 
        {
            PlayerId = (int)args[0];
            new RqtGetLegionMemberList(Player.Instance.LegionMgr.Self).Exec();
        }

        Building tmpBuilding = Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu);

        if (tmpBuilding.IsOpen() && tmpBuilding.Level>0)
        {
            // `maxAid` is the building's `SourceAssist` property value, cast to `int`.
            maxAid = (int)tmpBuilding.GetStatusProperty().GetValue(StatusPropertyType.SourceAssist);
            // Requested with `PlayerId`, which is 0 if no argument was passed.
            new RqtGetTransportTime(PlayerId).Exec();
        }
        else {
            TipsCoontrol.Show(Language.Trans("##14113")); //参谋部等级不足，无法运输物资
            // The window closes at once when the building is closed or at level 0.
            this.Close();
        }
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    private void UpdateTransportTime()
    {
        PlayerRouteTransportManager manager = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.TRANSPORT) as PlayerRouteTransportManager;
        // Collects the transport marches recorded for this member's `PlayerID`.
        List<PlayerRouteDataBase> marches = manager.GetMarchByIdAndType(aidMember.PlayerID, RouteDataBase.RouteTypeEnum.TRANSPORT);

        int tempCount = 0;
        for (int i = 0; i < marches.Count; i++) 
        {
            // Keeps the latest end time of the transport marches to this member before subtracting
            // server time.
            if (marches[i].EndTime > tempCount)
            {
                tempCount = marches[i].EndTime;
            }
        }

        // Remaining seconds until the latest march ends. Example: end time 1000 and server time
        // 940 give 60. Zero or a negative value hides the text.
        int second = tempCount - ServerDateSync.Instance.ServerUTC;

        bool enable = second > 0;

        timeTxt.text = Number2StringUtils.Number2Time(second);
        timeTxt.enabled = enable;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd,args);

        // `ServerTime` is registered only after a successful transport request. The countdown runs
        // only once `aidMember` is known.
        if (cmd == "ServerTime")
        {
            if (this.aidMember != null)
            {
                UpdateTransportTime();
            }
        }
        else if (cmd == "Player_SourceChanged")
        {
            UpdateUI();
        }
        else if (cmd == "Staff_Update_Transport")
        {
            this.Close();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetTransportTime)
         {
            // The time returned by the request is shown directly, before any transport is sent.
            int AidTime = (requester as RqtGetTransportTime).AidTime;
            timeTxt.text = Number2StringUtils.Number2Time(AidTime);  //时间
            return;
         }

        if (requester is RqtGetLegionMemberList)//这个是用来获取联盟成员的列表信息
        {
            
            // `aidMember` is assigned only when the list request reports error code 0.
            if ((response as MyErrResponse).ErrCode == 0)
            {
                aidMember = Player.Instance.LegionMgr.Self.GetMemberByPlayerId(PlayerId) as LegionMember;
            }
            return;
        }

        if (requester is RqtStaffTransportAidInfo)
        {            
            if ((response as MyErrResponse).ErrCode == 0 && aidMember !=null) 
            {
                // Starts the per-tick countdown; `Close` unregisters it.
                this.RegistCmd("ServerTime");
            }
            return;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a click landing on the window's own object closes it; clicks on its children do
        // not.
        if (eventData.pointerEnter == gameObject)
        {
            this.Close();
        }
    }
    #endregion

}
