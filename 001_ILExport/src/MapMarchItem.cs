/*
 * Builds and drives one row of the map march list. A Create overload instantiates the Menu_March
 * prefab and fills it either from marching-troop data or from the player's own route data. The
 * data setter draws the icon and progress bar and hooks the click, and the callback is assigned
 * after it. Each ServerTime command refreshes the bar from whichever data is set, checking troop
 * data first. Tapping the row runs the callback and toggles a tip panel that slides out to the
 * right and back.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图行军的列表组件
/// </summary>
public class MapMarchItem : CmdComponent
{
    [SerializeField] protected Clickable click;     //点击组件
    [SerializeField] protected Image Icon = null;   //行军Icon
    [SerializeField] protected ProgressBar MacrchBar = null;    //行军条
    protected Animator animator = null;     //行军治疗军团动画
    protected GameObject m_iconFrame = null;       //行军图标框

    private MapMarchContentTip item;
    private PlayerRouteMarchData m_data;
    private PlayerRouteDataBase dataBase;

    /// <summary>
    /// True means the next tap opens a tip. For example, it starts true; a tap shows the tip and
    /// sets it to false; the next tap hides the tip, and HideTipInfos flips it back to true.
    /// </summary>
    private bool isActive= true;
    /// <summary>
    /// 设置为显示或者隐藏tip面板数据
    /// </summary>
    public bool IsActive
    {
        set
        {
            // When a tip exists, setting this runs HideTipInfos, which starts the slide-out and
            // flips isActive whatever value was given.
            if (item != null)
            {
                item.gameObject.SetActive(value);
                HideTipInfos();
            }
        }

        // Reads the tip's own active state, so a tip must have been created first.
        get { return item.gameObject.activeSelf; }
    }

    /// <summary>
    /// 行军回调
    /// </summary>
    public CallBack<MapMarchItem> March { private set; get; }

    /// <summary>
    /// Item数据(行军)
    /// </summary>
    public PlayerRouteMarchData MarchTroopsData
    {
        set
        {
            m_data = value;
            UpdateData();
        }
        get { return m_data; }
    }

    /// <summary>
    /// Item数据(自己)
    /// </summary>
    public PlayerRouteDataBase Data
    {
        set
        {
            dataBase = value;
            UpdateBaseData();
        }
        get { return dataBase; }
    }

    protected override void Awake()
    {
        this.RegistCmd("ServerTime", false);
    }

    /// <summary>
    /// 触摸
    /// </summary>
    public void TouchHander()
    {
        SingletonBehaviour<MapMenuControl>.Instance.CloseMenu();
        // The callback runs before the tip toggles. Create assigns it right after the data setter,
        // before the row is returned.
        March(this);
        if (isActive)
        {
            ShowTipInfos();
           
        }
        else
        {
            
            HideTipInfos();
           
        }
    }

    /// <summary>
    /// 显示tip界面
    /// </summary>
    private void ShowTipInfos()
    {
        // Cleared first so the next tap takes the hide branch. A new tip is built on every show,
        // from troop data when present and otherwise from route data.
        isActive = false;   
        if (MarchTroopsData != null)
        {
            item = MapMarchContentTip.Create(MarchTroopsData);
        }
        else
        {
            item = MapMarchContentTip.Create(Data);
        }
        var tran = item.transform as RectTransform;
        // Parented without keeping world position, so the anchored position is relative to this
        // row. The tip starts on the row at zero alpha.
        tran.SetParent(transform, false);        
        tran.anchoredPosition = new Vector2(0f, 0f);
        tran.GetComponent<CanvasGroup>().alpha = 0;
        // Slides 280 units right while fading in over the same 0.3 seconds. The tip prefab needs a
        // CanvasGroup for both the alpha reset and the fade.
        tran.DOAnchorPos(new Vector2(280, 0), 0.3f);        //弹出Tip面板
        tran.GetComponent<CanvasGroup>().DOFade(1, 0.3f);      //渐隐Tip面板
    }
    
    
    /// <summary>
    /// 隐藏tip界面
    /// </summary>
    private void HideTipInfos()
    {
        // Toggled rather than set, so calling this from the IsActive setter changes the flag as
        // well.
        isActive = !isActive;
        if (item != null)
        {
            RectTransform rect = item.transform as RectTransform;
            rect.DOAnchorPosX(0, 0.3f);
           
            // A local copy is captured so the delayed destroy removes this tip even if item is
            // later replaced by a newer one.
            MapMarchContentTip tip = item;
            Sequence seq = DOTween.Sequence();       
            // The slide back is a separate tween that runs alongside this fade, so both end at
            // about the same time, just before the destroy callback.
            seq.Append(item.GetComponent<CanvasGroup>().DOFade(0, 0.3f));     //淡出tip界面
            seq.AppendCallback(()=>
            {
                
                if (tip != null) Destroy(tip.gameObject);
                
               
            });               //回调销毁tip界面防止遮挡点击
        }
    }

    /// <summary>
    /// 数据设置 行军
    /// </summary>
    private void UpdateData()
    {
        if (MarchTroopsData == null)
            return;
        // Unity's overloaded null check, so a row whose object has already been destroyed is
        // skipped.
        if (this == null)
            return;

        // Each call of the data setter adds another TouchHander listener, and instantiates and
        // sizes another icon frame under the row.
        click.OnClick.AddListener(TouchHander);
        m_iconFrame = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Award/icon_frame.prefab");
        m_iconFrame.transform.SetParent(transform,false);
        m_iconFrame.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 147);
        Icon.sprite = m_data.GetMarchIcon();   
        Icon.GetComponent<UIImage>().SetNativeSize();
        var progress = MarchTroopsData.GetProgressValue();
        MacrchBar.Percent = progress.ProgressValue;
        // A full bar, where Percent is exactly 1, gets the pb_progress_bar_05 fill sprite; nothing
        // here switches it back.
        if (MacrchBar.Percent == 1) MacrchBar.transform.Find("Image").GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_progress_bar_05");
        // Only an arrived march on a player target gets the added CanvasGroup, the animator with
        // the anima_c_icon controller and a visible frame. Every other case hides the frame.
        if (MarchTroopsData.TargetType == RouteDataBase.TargetTypeEnum.Player&&MacrchBar.Percent==1)
        {
            gameObject.AddComponent<CanvasGroup>();
            animator = gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = ResourceManager.Instance.GetAsset<RuntimeAnimatorController>("anima_c_icon");
            animator.speed = 1f;
            animator.enabled = true;
            m_iconFrame.gameObject.SetActive(true);
        }
        else
        {
            m_iconFrame.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 改变数据
    /// </summary>
    private void ChangeMarchBar()
    {
        // Per-tick refresh that repeats the bar and frame logic of UpdateData but never adds the
        // animator. If the bar is missing, the whole update is skipped.
        var progress = MarchTroopsData.GetProgressValue();
        if (MacrchBar != null)
        {
            MacrchBar.Percent = progress.ProgressValue;
            if (MacrchBar.Percent == 1) MacrchBar.transform.Find("Image").GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_progress_bar_05");
            if (MarchTroopsData.TargetType == RouteDataBase.TargetTypeEnum.Player && MacrchBar.Percent == 1)
            {
               
                // A frame hidden on an earlier tick is shown again once the march arrives at a Base.
                if (m_iconFrame != null)
                {
                    m_iconFrame.gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_iconFrame != null) m_iconFrame.gameObject.SetActive(false);
            }
        }
    }




    /// <summary>
    /// 创建一个采集列表 军队目标行军
    /// 联盟侦查
    /// </summary>
    /// <param name="data"></param>
    /// <param name="march"></param>
    /// <returns></returns>
    public static MapMarchItem Create(PlayerRouteMarchData data, CallBack<MapMarchItem> march)
    {

        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/Menu_March.prefab");
        MapMarchItem item = go.GetComponent<MapMarchItem>();
        item.MarchTroopsData = data;
        item.March = march;
        return item;
    }
    /// <summary>
    /// 自己发出城市采集 传输 探索等目标行军列表
    /// </summary>
    /// <param name="data"></param>
    /// <param name="march"></param>
    /// <returns></returns>
    public static MapMarchItem Create(PlayerRouteDataBase  data,CallBack<MapMarchItem> march)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/Menu_March.prefab");
        MapMarchItem item = go.GetComponent<MapMarchItem>();
        item.Data = data;
        item.March = march;
        return item;
    }


    /// <summary>
    /// 设置数据自己的
    /// </summary>
    private void UpdateBaseData()
    {     
       
        if (Data == null)
            return;
        if (this == null)
            return;
        click.OnClick.AddListener(TouchHander);
        var progress = Data.GetProgressValue();
        MacrchBar.Percent = progress.ProgressValue;
        // Own routes take their icon from the route type rather than from march data, and the
        // image is resized to the sprite.
        Icon.sprite = GetMarchIconByRouteType();
        Icon.SetNativeSize();
      
    }


    /// <summary>
    /// 改变自己的数据
    /// </summary>
    private void ChangeBaseDataBar()
    {
        var progress = Data.GetProgressValue();
        MacrchBar.Percent = progress.ProgressValue;      

    }

    /// <summary>
    /// 设置icon图标根据行军类型
    /// </summary>
    /// <returns></returns>
    private Sprite GetMarchIconByRouteType()
    {

        Sprite icon = ResourceManager.Instance.GetAsset<Sprite>("map_march");
        // Falls back to map_march; only SCOUT and TRANSPORT routes get their own sprite.
        switch (Data.RouteType)
        {
            case RouteDataBase.RouteTypeEnum.SCOUT:
                icon = ResourceManager.Instance.GetAsset<Sprite>("shijie_zhencha_01");
                break;
            case RouteDataBase.RouteTypeEnum.TRANSPORT:
                icon = ResourceManager.Instance.GetAsset<Sprite>("map_img_25");
                break;
        }
        return icon;
    }

	protected override void OnDestroy()
	{
        base.OnDestroy();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Only ServerTime is handled, and the base handler is not called. Troop data takes
        // priority when both kinds of data are set.
        if ("ServerTime".Equals(cmd))
        {
            if (MarchTroopsData != null)
            {
                ChangeMarchBar();
            }
            else
            {
                if(Data!=null)
                ChangeBaseDataBar();
            }
        }
    }
}
