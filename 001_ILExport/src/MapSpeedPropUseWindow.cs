/*
 * A window for speeding up one route with march-speed props. SetInitParams takes the route and
 * shows its remaining time and progress. Start fills a scroll list with one quick-use row per
 * preset prop, and clicking a row sends a NetMapSpeedUp request. The ServerTime and
 * March_Net_Update commands refresh the timer, and the window closes itself once progress reaches
 * 1.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapSpeedPropUseWindow : UIWindow
{
    [SerializeField]
    private Core.UIText cDText = null;
    [SerializeField]
    private Core.UIImage bar = null;
    [SerializeField]
    private ScrollRect scrollView = null;
    private RouteDataBase routeData;
    private List<PropQuickItem> propItemList;

    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(() => { Close(); });
        Core.ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
        Core.ExtensionICmdReceiver.RegistCmd(this, "March_Net_Update");
    }

    protected override void Start()
    {
        base.Start();
        Init();
    }

    private void Init()
    {
        // 道具数据
        List<Prop> propInfoList = Player.Instance.PropMgr.GetPresetProps(CommonCfgType.PROP_MARCH_SPEED);
        propItemList = new List<PropQuickItem>();
        // The background is sized for five rows and shrinks by 148 units for each missing one.
        // With 3 props, it loses 296.
        if (propInfoList.Count < 5)
        {
            Vector2 size = (this.background.transform as RectTransform).sizeDelta;
            (this.background.transform as RectTransform).sizeDelta = 
                new Vector2(size.x, size.y - 148 * (5-propInfoList.Count));
        }
        for (int i = 0; i < propInfoList.Count; i++)
        {
            GameObject goItem = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropQuickItem.prefab");
            PropQuickItem propItem = goItem.GetComponent<PropQuickItem>();

            propItem.OnClick = PropOnClick;
            propItem.Prop = propInfoList[i];

            propItem.transform.SetParent(scrollView.content.transform, false);

            propItemList.Add(propItem);
        }
    }
    
    /// <summary>
    /// 道具快捷使用
    /// </summary>
    private void PropOnClick(Prop p)
    {   
        // The flag passed to NetMapSpeedUp is true only when the player holds none of this prop,
        // meaning a Count of 0 or below.
        bool isNeedMoney = (p.Count <= 0)?true:false;
        NetMapSpeedUp request = new NetMapSpeedUp(routeData.RouteType, routeData.Id, p.Sid, isNeedMoney);
        request.Exec();
    }

    public override void SetInitParams(params object[] args)
    {
        routeData = args[0] as RouteDataBase;
        UpdateTimeData();
    }

    private void UpdateTimeData()
    {
        // Returns without change when no route was given or the route has no progress, leaving the
        // previous text and bar in place.
        if (routeData == null)
            return;
        MarchProgressModel data = routeData.GetProgressValue();
        if (data == null)
            return;
        cDText.text = data.TimeStr;
        bar.fillAmount = data.ProgressValue;
        // A progress of 1 or more means the route's timer has run out, so the window closes
        // itself.
        if (data.ProgressValue >= 1)
        {
            Close();
        }
    }

    #region CMD
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime" || cmd == "March_Net_Update")
        {
            UpdateTimeData();
        }
    }
    #endregion
}
