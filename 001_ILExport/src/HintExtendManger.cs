/*
 * Turns guide IDs into guide steps. IDs below 1000 are looked up in the HintExtend config and
 * become "Hint_Start" commands sent through CMDCenter. IDs from 1000 up run handlers from a table
 * that is filled in Awake. The lazily created singleton remembers the pending config entry or
 * special ID, plus its arguments. AgainHint replays that guide, which is how a step that first had
 * to switch scenes can finish. A special handler that returns false leaves its ID stored for that
 * replay; returning true clears it.
 */
using Core;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 扩展指引管理，主要增加一些需要跳转逻辑的指引前置代码
/// 管理层不增加服务器协议，以指引组件方式控制
/// </summary> 
public class HintExtendManger : TimerComponent
{
    /// <summary>
    /// 指引处理
    /// </summary>
    /// <param name="args">附带参数</param>
    /// <returns>是否执行完成 false则停留等待发出指引ID的窗口的发出可以继续指引的委托</returns>
    public delegate bool HintCall(params object[] args);

    /// <summary>
    /// 串行指引扩展处理代码
    /// </summary>
    Dictionary<ushort, HintCall> SpecialHintCalls = null;

    /// <summary>
    /// Backing field for Instance. It stays null until the first access creates the component.
    /// </summary>
    private static HintExtendManger _instance = null;

    /// <summary>
    /// 访问實例
    /// </summary>
    public static HintExtendManger Instance
    {
        get
        {
            if (_instance == null)
            {
                // Unity runs Awake during AddComponent on a new active GameObject, so
                // SpecialHintCalls is already filled when Instance returns.
                _instance = new GameObject(typeof(HintExtendManger).Name).AddComponent<HintExtendManger>();
                // Parents the manager under the UApplication object rather than leaving it at the
                // scene root.
                _instance.transform.SetParent(UApplication.Instance.transform);
            }
            return _instance;
        }
    }

    /// <summary>
    /// 用于打开后续待指引窗口的 指引项
    /// </summary>
    public const int HINT_SOURCE = 14;
    /// <summary>
    /// 特殊指引起始ID
    /// </summary>
    public const int SPECIAL_HINT = 1000;

    /// <summary>
    /// 暂存的指引extend
    /// </summary>
    HintExtend CurrentHint { set; get; }
    /// <summary>
    /// 暂存的特殊指引sid
    /// </summary>
    ushort CurrentHintSid { set; get; }
    /// <summary>
    /// 暂存的指引携带参数
    /// </summary>
    object[] CurrentArgs { set; get; }

    /// <summary>
    /// 是否含有过引导信息 防止 印象指引场景跳转 新手指引不会再次进行
    /// </summary>
    public bool HaveGuide
    {
        // True while a config entry or a special ID is still pending. The config path clears
        // CurrentHint unless it returned early to switch to the main scene. The special path
        // clears the ID only when its handler returns true. So this mostly reports guides that are
        // waiting for AgainHint.
        get
        {
            //需要判断其他的串行指引 特殊的也算是有指引了
            return CurrentHint != null || CurrentHintSid > 0;
        }
    }

    /// <summary>
    /// 无页签
    /// </summary>
    public const int DefaultPage = -1;

    protected void Awake()
    {
        // Builds the handler table. SpecialHint dereferences SpecialHintCalls without a null
        // check, so it depends on this running first.
        InitSpecialHint();
    }

    /// <summary>
    /// 根据指引ID 播放指引
    /// </summary>
    public void Hint(ushort sid, params object[] args)
    {
        // Arguments are stored before branching, so AgainHint replays either kind of guide with
        // the same arguments.
        CurrentArgs = args;
        // For example, sid 14 is loaded from the HintExtend config, while sid 1004 goes to the
        // ToMapBuilding handler.
        if (sid < SPECIAL_HINT)
        {
            // A missing config entry yields null. The private overload then does nothing, but
            // CurrentArgs has already been replaced.
            Hint(BaseConfig<HintExtend, HintExtendFactory>.GetConfig(sid), args);
        }
        else
        {
            // Stored before the handler runs, so a handler that returns false leaves this ID
            // pending.
            CurrentHintSid = sid;
            SpecialHint(sid, args);
        }
    }
    /// <summary> 
    /// 根据指引ID 播放指引
    /// </summary>
    public void Hint(HintConst hintConst, params object[] args)
    {
        // The enum value is cast to ushort, so its number alone decides between the config path
        // and the special path.
        Hint((ushort)hintConst, args);
    }
    /// <summary>
    /// 根据当前暂存指引 在播放指引
    /// </summary>
    public void AgainHint()
    {
        // When both a config entry and a special ID are pending, the config entry wins.
        if (CurrentHint != null)
        {
            // The lambda reads CurrentHint and CurrentArgs when the 0.3 second delay fires, not
            // when it is scheduled. Anything stored in between is what gets replayed.
            DelayTime(.3f, (f) =>
            {
                Hint(CurrentHint, CurrentArgs);
            }, true);
        }
        else if (CurrentHintSid != 0)
        {
            DelayTime(.3f, (f) =>
            {
                SpecialHint(CurrentHintSid, CurrentArgs);
            }, true);
        }
    }

    #region 实际流程处理

    private void Hint(HintExtend extend, params object[] args)
    {
        if (extend == null)
        {
            return;
        }

        // Set before the scene check, so the early return below keeps the entry for AgainHint.
        CurrentHint = extend;
        int HintId = extend.hintSid;
        // Only hintSid values below 100 require the main scene. For example, hintSid 14 outside
        // the main scene triggers GoToMainScene and returns with CurrentHint kept; hintSid 150
        // skips the check.
        if (HintId < 100 && !UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return;
        }
        switch (HintId)
        {
            // Items 14, 15 and 16 resolve a building location through GetSourceOrLoc. All three
            // dispatch with HINT_SOURCE (14), not their own ID. If no location is found, nothing
            // is sent, yet CurrentHint is still cleared.
            case HINT_SOURCE:
            case 15:
            case 16:
                byte buildingLocation = 0;
                if (Player.Instance.City.GetSourceOrLoc((int)HintId, out buildingLocation))
                {
                    CMDCenter.DispatchCmd("Hint_Start", HINT_SOURCE, buildingLocation, extend.hintArg);
                }
                break;
            default:
                {
                    // Other items close every window first, then send the raw hintSid and hintArg.
                    UIManager.Instance.CloseAllWindows();
                    Debug.LogFormat("菜单指引项ID：{0}，指引参数：{1}", HintId, extend.hintArg);
                    CMDCenter.DispatchCmd("Hint_Start", HintId, extend.hintArg);
                }
                break;
        }
        //已经执行 不需要了
        CurrentHint = null;
    }

    /// <summary>
    /// 特殊指引寻找流程 不是单纯的关闭窗口+打开信息窗口
    /// </summary>
    /// <param name="sid">指引项ID</param>
    /// <param name="args">需要扩展的参数</param>
    private void SpecialHint(ushort sid, params object[] args)
    {
        HintCall hintcall;
        // An ID with no registered handler is dropped by clearing CurrentHintSid, so AgainHint
        // will not retry it.
        if (SpecialHintCalls.TryGetValue(sid, out hintcall))
        {
            // The handler's return value decides whether the ID stays pending. False means it is
            // waiting, usually for a scene change.
            if (hintcall(args))
            {
                //已经执行完成
                CurrentHintSid = 0;
            }
        }
        else
        {
            CurrentHintSid = 0; // 没有指引了就不要了
        }
    }

    private void InitSpecialHint()
    {
        // Dictionary.Add throws on a repeated key, so registering an ID twice would fail in Awake.
        // 1009 has no entry and is dropped when requested.
        SpecialHintCalls = new Dictionary<ushort, HintCall>();
        SpecialHintCalls.Add(1001, HintUpgrade);
        SpecialHintCalls.Add(1002, OpenUpgrade);
        SpecialHintCalls.Add(1003, ToMapNpc);
        SpecialHintCalls.Add(1004, ToMapBuilding);
        SpecialHintCalls.Add(1005, GetTimePropHint);
        SpecialHintCalls.Add(1006, GetResBuildingHint);
        SpecialHintCalls.Add(1007, HintProp);
        SpecialHintCalls.Add(1008, HintTechnology);
        SpecialHintCalls.Add(1010, HintMapSearch);
        SpecialHintCalls.Add(1011, MaxBarracks);
        SpecialHintCalls.Add(1012, LegionShop);   //近卫军商城
        SpecialHintCalls.Add(1013, ChangeNeme);   //修改昵称
        SpecialHintCalls.Add(1014, ChangeHead);   //修改头像
        SpecialHintCalls.Add(1015, HeadMore);   //头像更改
        SpecialHintCalls.Add(1016, HintSourcefield);   //开启郡令厅4级
        SpecialHintCalls.Add(1017, HintEquipmentWindow);   //穿戴一级四星兵械
    }

    /// <summary>
    /// Differs from OpenUpgrade only in the flag it passes: false sends page -1, true sends the
    /// building's upgrade page.
    /// </summary>
    private bool HintUpgrade(params object[] args)
    {
        // Windows are closed before the scene check, so they close even when the handler returns
        // false to switch scenes.
        UIManager.Instance.CloseAllWindows();
        if (!UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return false;
        }
        UpgradeBuilding(false);
        return true;
    }
    private bool OpenUpgrade(params object[] args)
    {
        UIManager.Instance.CloseAllWindows();
        if (!UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return false;
        }
        UpgradeBuilding(true);
        return true;
    }

    /// <summary>
    /// args[0] 研究科技表Sid
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HintTechnology(params object[] args)
    {
        // args[0] must be a boxed ushort. Unboxing with a different numeric type throws
        // InvalidCastException.
        Technology Info = Player.Instance.TecMgr.GetTechnology((ushort)args[0]);
        UIManager.Instance.ShowWindow(WINDOW_DEF.TechnologyInfoWindow, Info);
        return true;
    }

    /// <summary>
    /// args[0] 打开使用道具窗口
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HintProp(params object[] args)
    {
        // args[0] must be a boxed ushort. The market window is then opened with the fixed argument
        // 1.
        Prop Info = BaseConfig<Prop, PropFactory>.CreateEntity((ushort)args[0]);
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 1);
        return true;
    }

    /// <summary>
    /// args[0] 进入地图外交
    /// args[1] 地图配置格子
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool ToMapNpc(params object[] args)
    {
        // args[0] must be a boxed ushort and args[1] a boxed byte; other boxed types throw when
        // unboxed.
        new NetMapMissionWanted((ushort)args[0],(byte)args[1]).Exec();
        return true;
    }

    /// <summary>
    /// args[0] 前往地图公共建筑
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool ToMapBuilding(params object[] args)
    {
        UIManager.Instance.CloseAllWindows();
        ushort buildingId = (ushort)args[0];
        // An unknown building ID gives null. The handler then does nothing but still returns true,
        // which clears the stored ID.
        MapSpecialPositionModel specialPositionModel = BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>.GetConfig(buildingId);
        if (specialPositionModel != null)
        {
            if (!UIManager.Instance.IsScene(SCENE_DEF.BattleMapScene))
            {
                // Half a unit is added to each coordinate; for example, X 10 and Y 20 give (10.5,
                // 20.5).
                Vector2 v2 = new Vector2(specialPositionModel.X + .5f, specialPositionModel.Y + .5f);
                MapManager.Instance.EnterMap(v2);
            }
            else
            {
                Vector2 vector2 = new Vector2(specialPositionModel.X + .5f, specialPositionModel.Y + .5f);
                MapManager.Instance.EnterMap(vector2);
            }
        }
        return true;
    }

    /// <summary>
    /// 建造、科研、产兵立即完成
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool GetTimePropHint(params object[] args)
    {
        // Checks run in priority order: construction queue, technology queue, cavalry, infantry
        // and artillery training, and finally the generic upgrade guide.
        if (!UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return false;
        }
        BuildInfosMgr buildInfo = Player.Instance.City.BuildInfosMgr;
        TechnologyUpgradingManager buildingQueue = Player.Instance.TecMgr.UpgradingMgr;
        RecruitInfo zbhInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.QiBingYing);
        RecruitInfo bbhInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing);
        RecruitInfo gbhInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.PaoBingYing);
        if (buildInfo.Count > 0)
        {
            // Only the building ID of the queue entry from GetFastCompleteQueue is sent, with no
            // page argument.
            int bulid = buildInfo.GetFastCompleteQueue().BuildingId;
            CMDCenter.DispatchCmd("Hint_Start", bulid);
        }
        else if (buildingQueue.GetCount() > 0)
        {
            // Takes the first queued technology, looks up its TechnologyTreePos config and sends
            // that entry's unit together with the BingGongChang building type.
            int tid = BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.GetConfig(buildingQueue.GetQueue()[0].TechnologySid).unit;
            CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.BingGongChang, tid);
        }
        else if (zbhInfo != null && zbhInfo.IsTraining())
        {
            // Re-enters the public Hint with the same args, so CurrentArgs is overwritten with an
            // identical value.
            Hint(HintConst.RECRUIT_CAVALRY, args);
        }
        else if (bbhInfo != null && bbhInfo.IsTraining())
        {
            Hint(HintConst.RECRUIT_INFANTRY, args);
        }
        else if (gbhInfo != null && gbhInfo.IsTraining())
        {
            Hint(HintConst.RECRUIT_ARTILLERY, args);
        }
        else
        {
            Hint(HintConst.GO_UPGRADE, args);
        }
        return true;
    }

    /// <summary>
    /// 能否在主城内收集资源
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool GetResBuildingHint(params object[] args)
    {
        // Only the count returned by GetCollectionRresourcesLocNum is passed on to
        // HintEmlent.Hint.
        int loc = Player.Instance.City.GetCollectionRresourcesLocNum(out byte buildingLocation);
        HintEmlent.Hint(loc);
        return true;
    }

    /// <summary>
    /// 地图搜索
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HintMapSearch(params object[] args)
    {
        // Returning false after EnterMap keeps the ID pending, so AgainHint can open the
        // coordinate window once the map scene is shown.
        if (!UIManager.Instance.IsScene(SCENE_DEF.BattleMapScene))
        {
            MapManager.Instance.EnterMap();
            return false;
        }

        UIManager.Instance.ShowWindow(WINDOW_DEF.MapCoordinateWindow);
        return true;
    }

    /// <summary>
    /// 最高兵营
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool MaxBarracks(params object[] args)
    {
        if (!UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return false;
        }
        UIManager.Instance.CloseAllWindows();
        // Starting at -1 lets a level 0 barracks win. Ties keep the earlier type in the array. For
        // example, levels 5, 5 and 3 choose infantry. With no barracks at all, max stays -1,
        // nothing is sent and the handler still returns true.
        int max = -1;
        BuildingType[] army = { BuildingType.BuBingYing, BuildingType.QiBingYing, BuildingType.PaoBingYing };
        BuildingType building = BuildingType.BuBingYing;
        foreach (BuildingType t in army)
        {
            Building b = Player.Instance.City.GetFuncBuilding(t);
            if (b != null && b.Level > max)
            {
                building = t;
                max = b.Level;
            }
        }
        if (max >= 0)
        {
            switch (building)
            {
                case BuildingType.BuBingYing:
                    {
                        Hint(HintConst.RECRUIT_INFANTRY, args);
                    }
                    break;
                case BuildingType.QiBingYing:
                    {
                        Hint(HintConst.RECRUIT_CAVALRY, args);
                    }
                    break;
                case BuildingType.PaoBingYing:
                    {
                        Hint(HintConst.RECRUIT_ARTILLERY, args);
                    }
                    break;
            }
        }
        return true;
    }
    /// <summary>
    /// 近卫军商城
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool LegionShop(params object[] args)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionStoreWindow);
        return true;
    }
    /// <summary>
    /// 修改昵称
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool ChangeNeme(params object[] args)
    {
        ModifyNamePrompt.Show();
        return true;
    }
    /// <summary>
    /// 修改头像
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool ChangeHead(params object[] args)
    {
        PhotoSourceSelectPrompt.Show();
        return true;
    }
    /// <summary>
    /// 修改头像 展开头像选择
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HeadMore(params object[] args)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow);
        
        return true;
    }
    /// <summary>
    /// 开启郡令厅4级
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HintSourcefield(params object[] args)
    {
        if (!UIManager.Instance.IsScene(SCENE_DEF.MainScene))
        {
            MapManager.Instance.GoToMainScene();
            return false;
        }
        byte buildingLocation = 0;
        // args[0] must be a boxed ushort. A positive value searches for an empty slot; an empty
        // args array or 0 takes the next slot above SourceField.
        if ((args.Length > 0) && (ushort)args[0] > 0)
        {
            // Locations from 1 up to and including the SourceField value are checked in order. The
            // first empty slot is sent with the Upgrade page.
            buildingLocation = (byte)Player.Instance.Property.GetValue(StatusPropertyType.SourceField);

            // Slots from 1 to SourceField are scanned in order. For example, with SourceField 6
            // and slots 1 to 3 built, slot 4 is sent with the Upgrade page.
            for (int i = 1; i <= buildingLocation; i++)
            {
                if (Player.Instance.City.GetBuildingByLoc((byte)i) == null)
                {
                    CMDCenter.DispatchCmd("Hint_Start", HINT_SOURCE, (byte)i, SourceBuildingWindow.PageIndex.Upgrade);
                    return true;
                }
            }
            // If every slot is built, the last one is sent, capped at 15. For example, 20 becomes
            // 15 and 6 stays 6.
            buildingLocation = buildingLocation > 15 ? (byte)15 : buildingLocation;
            CMDCenter.DispatchCmd("Hint_Start", HINT_SOURCE, buildingLocation, SourceBuildingWindow.PageIndex.Upgrade);
        }
        else
        {
            // Targets the slot after SourceField with page -1, clamped to 1..15. For example,
            // SourceField 4 gives slot 5, and a byte result of 0 is raised to 1.
            buildingLocation = (byte)(Player.Instance.Property.GetValue(StatusPropertyType.SourceField) + 1);
            buildingLocation = buildingLocation < 1 ? (byte)1 : buildingLocation;
            buildingLocation = buildingLocation > 15 ? (byte)15 : buildingLocation;
            CMDCenter.DispatchCmd("Hint_Start", HINT_SOURCE, buildingLocation, -1);
        }
        return true;
    }

    /// <summary>
    /// 穿戴1阶4星兵械
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    private bool HintEquipmentWindow(params object[] args)
    {
        UIManager.Instance.CloseAllWindows();
        // Heroes are checked in list order. The first one with EquipCount above 0 gets its info
        // window; if none has any, the equipment window opens with (byte)0 and null.
        List<Hero> heros = Player.Instance.HeroMgr.GetHeroList();
        for (int i = 0; i < heros.Count; i++)
        {
            if (heros[i].EquipCount > 0)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.HeroInfoWindow, heros[i]);
                return true;
            }
        }
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroEquipmentWindow, (byte)0,null);
        return true;
    }
    /// <summary>
    /// GetRecommendUpgrade returns a building ID and a location. A location above 0 targets a slot
    /// through HINT_SOURCE with page 1 or -1. Otherwise the building ID is sent with its
    /// GetUpgradePage tab, or with -1 when open is false.
    /// </summary>
    void UpgradeBuilding(bool open)
    {
        int buildingId = Player.Instance.City.GetRecommendUpgrade(out byte buildingLocation);
        if (buildingLocation > 0)
            CMDCenter.DispatchCmd("Hint_Start", HINT_SOURCE, buildingLocation, open ? 1 : -1);
        else
            CMDCenter.DispatchCmd("Hint_Start", buildingId, open ? GetUpgradePage((BuildingType)buildingId) : -1);
    }

    /// <summary>
    ///  根据建筑类型获取升级页页签索引
    /// </summary>
    /// <param name="buildingType"></param>
    /// <returns></returns>
    public static int GetUpgradePage(BuildingType buildingType)
    {
        // Maps a building type to its upgrade tab index; for example, YiYuan gives 2 and JunYing
        // gives 3. Any type not listed gives -1, the same value as DefaultPage.
        switch (buildingType)
        {
            case BuildingType.ShiZhengTing:
                return 1;
            case BuildingType.YiYuan:
                return 2;
            case BuildingType.BuBingYing:
                return 1;
            case BuildingType.QiBingYing:
                return 1;
            case BuildingType.PaoBingYing:
                return 1;
            case BuildingType.BingGongChang:
                return 3;
            case BuildingType.LiaoWangTa:
                return 1;
            case BuildingType.CanMouBu:
                return 2;
            case BuildingType.CangKu:
                return 1;
            case BuildingType.JunYing:
                return 3;
            case BuildingType.FaMuChang:
            case BuildingType.TieKuangChang:
            case BuildingType.ZhuBiChang:
                return 1;
        }
        return -1;
    }

    #endregion
}
