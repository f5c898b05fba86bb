/*
 * Holds the logged-in player's state as a lazily created singleton: identity, currencies,
 * resources, world position and one instance of each gameplay subsystem manager, all exposed
 * through read-only properties. Decode fills everything from one login ByteArray in a fixed order,
 * recreating some managers and resetting others, then computes the aggregated status properties
 * and announces the login. Mutator methods change currencies, resources, action points, name,
 * avatar, area and position, and most of them dispatch a named command through CMDCenter so
 * listeners can refresh. UpdateStatusProperty merges the properties from the city, technology,
 * VIP, legion technology, hero halos, base gains and ladies into one collection and derives
 * prosperity from it, collapsing repeated requests into one deferred recomputation.
 */
using System;
using Core;
using UnityEngine;

public class Player : Core.Singleton<Player>
{
    public static Player Instance
    {
        get
        {
            // The first access creates the instance; after Desotry clears sInstance, the next
            // access builds a fresh, undecoded Player.
            if (sInstance == null)
            {
                sInstance = new Player();
            }
            return sInstance;
        }
    }
    /// <summary>
    /// These indices match the indexer below: 0 gold, 1 wood, 2 iron, 3 silver.
    /// </summary>
    public const byte SOURCE_GOLD = 0;
    public const byte SOURCE_WOOD = 1;
    public const byte SOURCE_IRON = 2;
    public const byte SOURCE_SILVER = 3;
    /// <summary>
    /// Divisors used by GetResourcesByWeight to turn a carried weight into resource units.
    /// </summary>
    public const ushort WEIGHT_WOOD = 1;
    public const ushort WEIGHT_IRON = 1;
    public const ushort WEIGHT_SILVER = 1000;

    public const int ATTACK_ACTIONPOINT = 5;
    public const int SCOUT_ACTIONPOINT = 1;
    public const ushort HOLE_COLLECTTIME = 21600;
    public const ushort ProtectBuff = 50;

    /// <summary>
    /// Only Decode assigns this, from the first string in the login data.
    /// </summary>
    public string ServerVersion { private set; get; }
    /// <summary>
    /// True while a deferred status recomputation is queued, so further non-immediate requests are
    /// dropped until it runs.
    /// </summary>
    bool _isDirty = false;

    /// <summary>
    /// 资源：0：金币      1：木材        2：铁矿    3：银币
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int this[int index]
    {
        get
        {
            // Any index other than 0, 1 or 2, including negative ones, falls through to silver.
            switch (index)
            {
                case 0:
                    return _gold;
                case 1:
                    return _wood;
                case 2:
                    return _iron;
                default:
                    return _silver;
            }
        }
    }

    string _userName = "";
    int _userID = 0;
    string _name = "";
    int _gold = 0;       //--------------------            金币（非绑定）         --------------//
    int _subGold = 0;    //--------------------            金币（绑定）         --------------//
    int _rose = 0;        //--------------------            玫瑰（绑定）         --------------//
    string _headPhoto = null; //--------------------    头像                           ------------//

    ushort _areaCode = 0;
    ushort _actionPoints = 0;
    short _worldX = 0;
    short _worldY = 0;
    int _combatEffectiveness = 0;

    int _wood = 0;
    int _iron = 0;
    int _silver = 0;

    BindPlatForm _bindType = 0;  //账号绑定方式

    Int32 _createTime = 0;        //角色创建时间（标准时间）
    Int32 _serverOpenTime = 0;    //服务器开启时间（标准时间）

    int _prosperity = 0;
    /// <summary>
    /// Last aggregated status properties, rebuilt only by the immediate path of
    /// UpdateStatusProperty; readers such as GetFreeBuildTime see stale values until then.
    /// </summary>
    StatusPropertyCollect _property = new StatusPropertyCollect();
    VIPManager _vipMgr;


    City _city = new City();
    CityWall _wall = new CityWall();

    LadyManager _ladymgr = new LadyManager();

    PropManager _propMgr = new PropManager();

    BattalionManager _battalionMgr = new BattalionManager();
    HospitalManager _hospitalMgr = new HospitalManager();
    TentManager _tentMgr = new TentManager();
    Market _market = new Market();


    ChatManager _chatMgr = new ChatManager();
    MailManager _mailMgr = new MailManager();

    TechnologyManager _technologyMgr = new TechnologyManager();

    HeroManager _heroMgr = new HeroManager();
    TowerManager _towerMgr = new TowerManager();

    /// <summary>
    /// The arguments 10 and 20 are passed to the state constructors as given; these two objects
    /// live for the whole Player and are refilled by Decode rather than recreated.
    /// </summary>
    DailyState _dailyState = new DailyState(10);
    MainState _mainState = new MainState(20);
    CityState _cityState;
    HeroEquipManager _heroEquipManager = new HeroEquipManager();
    ChapterMissionManager _chapterMission = new ChapterMissionManager();

    ChapterBattleManager _chapterBattle = new ChapterBattleManager();

    //legion
    LegionManager _legionMgr;

    MissionManager _missionMgr = new MissionManager();
    EpicMissionManager _epicMissionMgr = new EpicMissionManager();
    DailyActiveManager _dailyMgr = new DailyActiveManager();
    RankManager _rankMgr = new RankManager();
    PlayerStatisticaManager _statisticaMgr;//统计数据管理器
    BaseGainManager _baseGainMgr = new BaseGainManager();
    AchievementManager _achievementMgr = new AchievementManager();

    LimitActivityManager _fixedActivityMgr = new LimitActivityManager();//限时活动
    CommonActivityManager _commonActivityMgr = new CommonActivityManager();
    TimeGiftManager _timeGiftMgr = new TimeGiftManager();
    SetManager _setManager;

    PlayerRouteGroup routeGroup;//行军线路管理

    PayGroup payGroup;
    PayGiftManager payGiftManager;
    ViewStates _viewStates = new ViewStates();//界面状态管理

    public string UserName
    {
        get
        {
            return _userName;
        }
    }

    public int UserID
    {
        get
        {
            return _userID;
        }
    }

    public string Name
    {
        get
        {
            return _name;
        }
    }

    /// <summary>
    /// _vipMgr is created only in Decode, so this and VIPPoint dereference null if read before the
    /// first Decode.
    /// </summary>
    public byte VIPLevel
    {
        get
        {
            return _vipMgr.Level;
        }
    }

    public int VIPPoint
    {
        get
        {
            return _vipMgr.Point;
        }
    }

    public string HeadPhoto
    {
        get
        {
            return _headPhoto;
        }
    }

    public ushort AreaCode
    {
        get
        {
            // A stored area code of 0 is reported as 1, so callers never see 0.
            return _areaCode == 0 ? (ushort)1 : _areaCode;
        }
    }

    public short WorldX
    {
        get
        {
            return _worldX;
        }
    }

    public short WorldY
    {
        get
        {
            return _worldY;
        }
    }

    public int CombatEffectiveness
    {
        get
        {
            return _combatEffectiveness;
        }
    }

    public int CreateTime
    {
        get { return _createTime; }
    }

    public int ServerOpenTime
    {
        get { return _serverOpenTime; }
    }

    public int Gold
    {
        get
        {
            return _gold;
        }
    }
    /// <summary>
    /// 金币（绑定）
    /// </summary>
    public int SubGold
    {
        get
        {
            return _subGold;
        }
    }
    public int Rose
    {
        get
        {
            return _rose;
        }
    }



    public int Wood
    {
        get
        {
            return _wood;
        }
    }

    public int Iron
    {
        get
        {
            return _iron;
        }
    }

    public int Silver
    {
        get
        {
            return _silver;
        }
    }

    public City City
    {
        get
        {
            return _city;
        }
    }

    public CityWall Wall
    {
        get
        {
            return _wall;
        }
    }

    public LadyManager LadyMgr
    {
        get
        {
            return _ladymgr;
        }
    }

    public PropManager PropMgr
    {
        get
        {
            return _propMgr;
        }
    }


    public BattalionManager BattalionMgr
    {
        get
        {
            return _battalionMgr;
        }
    }

    public HospitalManager HospitalMgr
    {
        get
        {
            return _hospitalMgr;
        }
    }

    public TentManager TentMgr
    {
        get
        {
            return _tentMgr;
        }
    }

    public Market Market
    {
        get
        {
            return _market;
        }
    }

    public ChatManager ChatMgr
    {
        get
        {
            return _chatMgr;
        }
    }

    public MailManager MailMgr
    {
        get
        {
            return _mailMgr;
        }
    }

    public TechnologyManager TecMgr
    {
        get
        {
            return _technologyMgr;
        }
    }

    public TowerManager TowerMgr
    {
        get
        {
            return _towerMgr;
        }
    }

    public HeroManager HeroMgr
    {
        get { return _heroMgr; }
    }

    /// <summary>
    /// 统计数据
    /// </summary>
    public PlayerStatisticaManager StatisticaMgr
    {
        get
        {
            return _statisticaMgr;
        }
    }
    public HeroEquipManager EquipMgr
    {
        get
        {
            return _heroEquipManager;
        }
    }
    public SetManager SetMgr
    {
        get
        {
            return _setManager;
        }
    }
    public ChapterMissionManager ChapterMission
    {
        get
        {
            return _chapterMission;
        }
    }

    public ChapterBattleManager ChapterBattleMgr
    {
        get
        {
            return _chapterBattle;
        }
    }

    /// <summary>
    /// _legionMgr, like the route group, pay, ID-binding, guide census, set, statistics and
    /// city-state managers, is created only in Decode, so these getters return null until the first
    /// Decode.
    /// </summary>
    public LegionManager LegionMgr
    {
        get
        {
            return _legionMgr;
        }
    }

    public MissionManager MissionMgr
    {
        get
        {
            return _missionMgr;
        }
    }

    public EpicMissionManager EpicMissionMgr
    {
        get
        {
            return _epicMissionMgr;
        }
    }

    public AchievementManager AchievementMgr
    {
        get
        {
            return _achievementMgr;
        }
    }


    /// <summary>
    /// 限时活动
    /// </summary>
    public LimitActivityManager FixedActivityMgr
    {
        get
        {
            return _fixedActivityMgr;
        }
    }

    public CommonActivityManager CommonActivityMgr
    {
        get
        {
            return _commonActivityMgr;
        }
    }

    public TimeGiftManager TimeGiftMgr
    {
        get
        {
            return _timeGiftMgr;
        }
    }
    public DailyActiveManager DailyManager
    {
        get
        {
            return _dailyMgr;
        }
    }


    public RankManager RankMgr
    {
        get
        {
            return _rankMgr;
        }
    }

    public BaseGainManager BaseGainMgr
    {
        get
        {
            return _baseGainMgr;
        }
    }


    public DailyState DailyState
    {
        get
        {
            return _dailyState;
        }
    }

    //主线任务进度
    public MainState MainState
    {
        get
        {
            return _mainState;
        }

    }

    public CityState CityState
    {
        get
        {
            return _cityState;
        }
    }


    public ViewStates ViewStates
    {
        get
        {
            return _viewStates;
        }
    }


    public StatusPropertyCollect Property
    {
        get
        {
            // Returns the result of adding _property onto a newly created empty collection rather
            // than handing out the field itself.
            return new StatusPropertyCollect() + _property;
        }
    }

    public VIPManager VIPMgr
    {
        get
        {
            return _vipMgr;
        }
    }

    public PlayerRouteGroup RouteGroup
    {
        get
        {
            return routeGroup;
        }
    }

    public int Prosperity
    {
        get
        {
            return _prosperity;
        }
    }

    public ushort ActionPoints
    {
        get { return _actionPoints == 0 ? (ushort)0 : _actionPoints; }
    }

    public BindPlatForm BindType
    {
        get { return _bindType; }
    }
    public PayGroup PayGroup
    {
        get
        {
            return this.payGroup;
        }
    }
    public PayGiftManager PayGiftManager
    {
        get
        {
            return this.payGiftManager;
        }
    }

    IDBindingManager idBindingManager;
    public IDBindingManager IdBindingManager
    {
        get { return this.idBindingManager; }
    }
    GuideCensusManager guideCensusManager;
    public GuideCensusManager GuideCensusManager
    {
        get { return this.guideCensusManager; }
    }
    public int GetFreeBuildTime()
    {
        // Read from the cached _property, so it reflects the last completed UpdateStatusProperty.
        return (int)_property.GetValue(StatusPropertyType.BuildingFreeTime);
    }
    public void UpdateStatusProperty(bool immediately = false, bool showFight = false, bool delay = false)
    {
        // Non-immediate calls only schedule work: the first sets _isDirty and queues a
        // zero-interval timer that re-enters with immediately true, and later calls return early
        // until then, so several changes in one pass cause one recomputation using the first
        // caller's showFight and delay.
        if (!immediately)
        {
            if (_isDirty)
                return;
            _isDirty = true;
            TimerManager.AddTimer(0, (intervalTime) =>
            {
                UpdateStatusProperty(true, showFight, delay);
            }, true);
            return;
        }
        // The prosperity before recomputation is kept so the change can be shown and sent with the
        // command.
        int totalFight = this.Prosperity;
        _isDirty = false;
        // Rebuilding starts from the city's collection and adds every other source, so the order
        // of the additions does not change the final sum as long as + is additive; _vipMgr and
        // _legionMgr must already exist, which holds only after Decode.
        _property = _city.GetAllStatusProperty();
        _property += _technologyMgr.GetAllStatusProperty();

        _property += _vipMgr.GetAllStatusProperty();

        // Legion technology counts only while the player belongs to a legion.
        if (_legionMgr.Self != null)
        {
            _property += _legionMgr.Self.TechMgr.GetAllStatusProperty();
        }

        _property += _heroMgr.GetAllHaloStatusProperty();

        _property += _baseGainMgr.GetAllStatusProperty();

        _property += _ladymgr.GetAllProperty();


        // Prosperity is the summed Prosperity property plus the heroes' and battalions' own
        // prosperity, for example 1200 from properties, 300 from heroes and 500 from battalions
        // give 2000.
        _prosperity = (int)(_property.GetValue(StatusPropertyType.Prosperity) + _heroMgr.GetAllProsperity());
        _prosperity += _battalionMgr.GetAllProsperity();
        // The wall's maximum is refreshed after the properties change, since it is derived from
        // the new totals.
        _wall.UpdateWallMaxValue();



        if (showFight)
        {
            // With no window open the power-up display is animated and the command is sent after 3
            // or 1.5 depending on delay; with a window open it is shown without those options and
            // sent with 0.
            if (UIManager.Instance.GetWindowCount() < 1)
            {
                PowerUpItem.Show(this.Prosperity - totalFight, true, delay);
                CMDCenter.DispatchAsynCmd("Player_UpdateStatusProperty", delay ? 3 : 1.5d, totalFight, this.Prosperity);
            }
            else
            {
                PowerUpItem.Show(this.Prosperity - totalFight, false, false);
                CMDCenter.DispatchAsynCmd("Player_UpdateStatusProperty", 0, totalFight, this.Prosperity);
            }
        }
        else
        {
            // Listeners always receive the old and new prosperity, even when nothing is shown.
            CMDCenter.DispatchAsynCmd("Player_UpdateStatusProperty", 0, totalFight, this.Prosperity);
        }
    }

    /// <summary>
    /// 资源变化
    /// </summary>
    /// <param name="gold">金币</param>
    public void UpdateSource(int gold, Condition condition = null)
    {
        // Gold is replaced by the absolute value given, while the condition's costs are subtracted
        // from wood, iron and silver.
        int oldGold = _gold;
        _gold = gold;
        if(condition != null)
        {

            _wood -= condition.wood;
            // Each resource is clamped at zero, for example 100 wood minus a cost of 150 gives 0
            // rather than -50.
            _wood = _wood < 0 ? 0 : _wood;
            _iron -= condition.iron;
            _iron = _iron < 0 ? 0 : _iron;
            _silver -= condition.silver;
            _silver = _silver < 0 ? 0 : _silver;
        }

        // The tip shows the signed gold change, for example 500 to 450 shows -50; it is skipped
        // when gold is unchanged, but the change command is always sent.
        if (_gold - oldGold != 0)
        {
            TipsTools.ShowGoldChange(_gold - oldGold);
        }
        CMDCenter.DispatchCmd("Player_SourceChanged");
    }

    /// <summary>
    /// 资源增加
    /// </summary>
    /// <param name="gold">金币</param>
    /// <param name="wood">木材</param>
    /// <param name="iron">铁矿</param>
    /// <param name="silver">白银</param>
    public void UpdateSource(int gold, int wood, int iron, int silver)
	{
		int lastGold = _gold;
		// Unlike the overload above, all four values are deltas added to the current amounts, with
		// no clamping at zero.
		_gold += gold;
		_wood += wood;
		_iron += iron;
		_silver += silver;
		if (_gold - lastGold != 0) 
		{
			TipsTools.ShowGoldChange(_gold - lastGold);
		}
		CMDCenter.DispatchCmd ("Player_SourceChanged");
	}

	/// <summary>
	/// 设置资源值
	/// </summary>
	/// <param name="wood">木材</param>
	/// <param name="iron">铁矿</param>
	/// <param name="silver">白银</param>
	public void SetSource(int wood, int iron, int silver)
	{
		// Replaces the three resources but leaves gold alone, so no gold tip is shown.
		_wood = wood;
		_iron = iron;
		_silver = silver;
		CMDCenter.DispatchCmd ("Player_SourceChanged");
	}



    public void SetSubGold(int subGold)
    {
        // Despite the name, the argument is added to the bound gold rather than replacing it.
        _subGold += subGold;

        CMDCenter.DispatchCmd("Player_SourceChanged");
    }

    public void SetActionPoint(ushort actionPoint = 1)
    {
        // Adds to the current action points rather than setting them; the default adds one.
        _actionPoints += actionPoint;

        CMDCenter.DispatchCmd("Add_ActionPoint");
    }

    /// <summary>
    /// 资源设置
    /// </summary>
    /// <param name="coin">钱币</param>
    /// <param name="wood">木材</param>
    /// <param name="iron">铁矿</param>
    /// <param name="silver">白银</param>
    public void SetSource(int coin, int wood, int iron, int silver)
    {
        int lastGold = _gold;
        // Replaces gold and all three resources; the gold tip still reflects the difference from
        // the previous gold.
        _gold = coin;

        _wood = wood;
        _iron = iron;
        _silver = silver;
        if (_gold - lastGold != 0)
        {
            TipsTools.ShowGoldChange(_gold - lastGold);
        }
        CMDCenter.DispatchCmd("Player_SourceChanged");
    }

    public void UpdatePositon(short x, short y)
    {
        _worldX = x;
        _worldY = y;

        // Moving the city resets the wall by calling SetWallStatus with its current MaxWallValue
        // and 0.
        _wall.SetWallStatus(_wall.MaxWallValue, 0);

        CMDCenter.DispatchCmd("Player_UpdatePosition");
    }

    public void SetGold(int value)
    {
        // Same as SetCoin.
        SetCoin(value);
    }

    public void SetCoin(int coin)
    {
        int lastGold = _gold;
        _gold = coin;
        // Unlike the other resource setters, the change command is sent only when gold actually
        // changed.
        if (_gold - lastGold != 0)
        {
            TipsTools.ShowGoldChange(_gold - lastGold);
            CMDCenter.DispatchCmd("Player_SourceChanged");
        }

    }

    public void SetRose(int value)
    {
        _rose = value;
        // Both rose methods dispatch asynchronously, unlike most other setters here; SetRose
        // replaces the value and UpdateRose adds to it.
        CMDCenter.DispatchAsynCmd("Player_RoseUpdate");
    }
    public void UpdateRose(int value)
    {
        _rose += value;
        CMDCenter.DispatchAsynCmd("Player_RoseUpdate");
    }

    public void UpdateHeadPhoto(string newHeadPhoto)
    {
        _headPhoto = newHeadPhoto;
        CMDCenter.DispatchCmd("HeadPhoto_MyChange");
    }

    public void SetAreaCode(ushort newAreaCode)
    {
        _areaCode = newAreaCode;
        CMDCenter.DispatchCmd("Player_AreaChanged");
        // Shows a localized success tip after the change is announced.
        TipsCoontrol.Show(Language.Trans("##Public_ModifySucc"), 24);
    }

    public void SetPlayerName(string newName)
    {
        _name = newName;
        CMDCenter.DispatchCmd("Player_NameChanged");
    }


    /// <summary>
    /// 增加or减少行动力
    /// </summary>
    /// <param name="value"></param>
    public void AddActionPoint(int value)
    {
        Debug.Log("action point"+ value);

        // The sum is formed as int and clamped at zero before narrowing to ushort, for example 3
        // points with value -5 gives 0.
        int temp = _actionPoints + value;
        temp = temp < 0 ? 0 : temp;
        _actionPoints = (ushort)temp;
        CMDCenter.DispatchCmd("Add_ActionPoint");
    }

    public bool IsSameLeague(int teamId)
    {
        // False when the player has no legion, otherwise compares the legion Id with teamId.
        if (_legionMgr.Self != null)
        {
            if (_legionMgr.Self.Id == teamId)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsInLegion()
    {
        return _legionMgr.Self != null;
    }

    /// <summary>
    /// 联盟管理权限
    /// </summary>
    /// <returns></returns>
    public bool IsLegionJuris()
    {
        if (_legionMgr.Self == null)
            return false;
        else if ((_legionMgr.Self.SelfMemberInfo.Post.Jurisdiction & 2) > 0)
        {
            return true;
        }
        else
            return false;
    }

    public bool IsInLegionRegion(int x, int y)
    {
        if (_legionMgr.Self == null)
            return false;
        else
        {
            int centerX = _legionMgr.Self.HallX;
            int centerY = _legionMgr.Self.HallY;
            // The region is a square centred on the legion hall with half-width equal to the
            // legion radius, bounds inclusive: hall (100,200) with R 5 accepts x 95 to 105 and y
            // 195 to 205.
            int R = _legionMgr.Self.TechMgr.GetLegionRadius();
            if (x >= centerX - R && x <= centerX + R && y >= centerY - R && y <= centerY + R)
            {
                return true;
            }

            return false;
        }

    }






    public void Decode(ByteArray data)
    {
        // Reset clears the state of the managers that persist across logins before anything is
        // read, and CMDCenter.Sleep here is paired with CMDCenter.Awake near the end of decoding.
        Reset();
        CMDCenter.Sleep();

        // The previous legion and pay-gift managers have UnRegistAllCmd called before they are
        // replaced by new instances.
        if (_legionMgr != null)
            this._legionMgr.UnRegistAllCmd();
        _legionMgr = new LegionManager();
        routeGroup = new PlayerRouteGroup();

        if (this.payGiftManager != null)
            this.payGiftManager.UnRegistAllCmd();

        this.payGiftManager = new PayGiftManager();
        this.payGiftManager.Refresh();
        idBindingManager = new IDBindingManager();
        guideCensusManager = new GuideCensusManager();
        _setManager = new SetManager();
        _statisticaMgr = new PlayerStatisticaManager();
        _cityState = new CityState();

        // Everything below reads sequentially from one stream, so the order of these reads must
        // match the layout of the login data exactly; moving or removing a read shifts every later
        // field.
        ServerVersion = data.ReadUTF8();
        _userName = data.ReadUTF8();
        _userID = data.ReadInt32();
        _name = data.ReadUTF8();
        _gold = data.ReadInt32();
        // Action points are read as 16 bits and the bind type as 8 bits, matching the field types.
        _actionPoints = data.ReadUInt16();
        _bindType = (BindPlatForm)data.ReadUInt8();

        _createTime = data.ReadInt32();
        _serverOpenTime = data.ReadInt32();

        // Main-quest state and the VIP block sit between the timestamps and the avatar in the
        // stream, so they are read here rather than with the other managers.
        _mainState.BytesRead(data);

        _vipMgr = new VIPManager();
        _vipMgr.BytesRead(data);
        _headPhoto = data.ReadUTF8();
        _worldX = data.ReadInt16();
        _worldY = data.ReadInt16();
        _combatEffectiveness = data.ReadInt32();
        _subGold = data.ReadInt32();
        _rose = data.ReadInt32();
        _wall.BytesRead(data);
        _areaCode = data.ReadUInt16();

        _wood = data.ReadInt32();
        _iron = data.ReadInt32();
        _silver = data.ReadInt32();


        // Logs the decoded header fields, including VIP activation and wall details, once they are
        // all read.
        Debug.Log(
            "Player base info => " + string.Format("\n\t{0}:{1}", "ServerVersion", ServerVersion) +
                                    string.Format("\n\t{0}:{1}", "_userName", _userName) +
                                    string.Format("\n\t{0}:{1}", "_userID", _userID) +
                                    string.Format("\n\t{0}:{1}", "_name", _name) +
                                    string.Format("\n\t{0}:{1}", "_gold", _gold) +
                                    string.Format("\n\t{0}:{1}", "_areaCode", _areaCode) +
                                    string.Format("\n\t{0}:{1}", "_vipLevel", _vipMgr.Level) +
                                    string.Format("\n\t{0}:{1}", "_vipPoint", _vipMgr.Point) +
                                    string.Format("\n\t{0}:{1}", "vip是否已激活", _vipMgr.IsActiving()) +
                                    string.Format("\n\t{0}:{1}", "_headPhoto", _headPhoto) +
                                    string.Format("\n\t{0}:{1}", "_worldX", _worldX) +
                                    string.Format("\n\t{0}:{1}", "_worldY", _worldY) +
                                    string.Format("\n\t{0}:{1}", "_wood", _wood) +
                                    string.Format("\n\t{0}:{1}", "_iron", _iron) +
                                    string.Format("\n\t{0}:{1}", "_silver", _silver) +
                                    string.Format("\n\t{0}:{1}", "城防编队", _wall.DefenseTroopID) +
                                    string.Format("\n\t{0}:{1}", "城防值", _wall.WallValue) +
                                    string.Format("\n\t{0}:{1}", "城防着火结束时间", _wall.OutFireDate)
            );

        // Subsystem blocks follow the header; troops, recruiting, hospital treatment and unit
        // unlocks are read in separate places because their data is split across the stream.
        _battalionMgr.TroopsBytesRead(data);
        _battalionMgr.BytesRead(data);
        _hospitalMgr.InitBytesRead(data);
        _tentMgr.BytesRead(data);

        _city.Decode(data);

        _battalionMgr.RecruitMgr.BytesRead(data);

        _hospitalMgr.InitBytesReadTreat(data);
        _hospitalMgr.InitBytesReadFreeTreat(data);

        _propMgr.BytesRead(data);

        _technologyMgr.BytesRead(data);
        _technologyMgr.UpgradingMgr.BytesRead(data);

        _heroMgr.BytesRead(data);

        _ladymgr.BytesRead(data);
        // Route data is also split: marches are read here, transports and scouts further down.
        routeGroup.BytesReadMarch(data);

        _towerMgr.BytesRead(data);

        _heroEquipManager.BytesRead(data);
        _missionMgr.ByteRead(data);
        _epicMissionMgr.ReadBytes(data, false);

        _dailyMgr.ReadByte(data);
        _baseGainMgr.ReadByte(data);

        routeGroup.BytesReadTransport(data);
        routeGroup.BytesReadScout(data);

        _commonActivityMgr.ReadByte(data);
        _timeGiftMgr.ReadByte(data);

        _chapterBattle.ReadBytes(data);
        _cityState.BytesRead(data);

        _battalionMgr.UnlockBytesRead(data);

        _dailyState.BytesRead(data);
        idBindingManager.ReadByte(data);
        _legionMgr.Decode(data);
        _mailMgr.StatusBytesRead(data);
        // A new PayGroup is created on every Decode, after all reads.
        this.payGroup = new PayGroup();
        // Aggregated properties are computed synchronously only after every contributing manager,
        // including the legion, has been read.
        UpdateStatusProperty(true);
        routeGroup.InitMarchData();
        // The login command is queued, command handling is resumed, then local user data is set up
        // with the user ID and server UTC, and guide, census and pending payments are initialised
        // last.
        CMDCenter.DispatchAsynCmd("PlayerLogin");
        CMDCenter.Awake();
        LocalUserData.Instance.InitPlayerData(UserID, ServerDateSync.Instance.ServerUTC);
        GuideTriggerControl.Instance.Init();
        this.guideCensusManager.Init();
        this.payGroup.PayResidual();
    }

    /// <summary>
    /// 将物品重量转换成单位资源重量
    /// </summary>
    /// <param name="rtype"> 1:木材 2:铁矿 3银币</param>
    /// <param name="value">重量</param>
    /// <returns>单位资源</returns>
    public static float GetResourcesByWeight(int rtype, float value)
    {
        // Weight defaults to the wood divisor, so any rtype other than 1, 2 or 3 (gold included)
        // divides by 1.
        ushort weight = WEIGHT_WOOD;
        switch (rtype)
        {
            case 1:
                weight = WEIGHT_WOOD;
                break;
            case 2:
                weight = WEIGHT_IRON;
                break;
            case 3:
                weight = WEIGHT_SILVER;
                break;
        }
        // For example rtype 3 with value 5000 gives 5000 / 1000 = 5 units of silver, while wood
        // and iron return the value unchanged.
        float result = value * 1f / weight;
        return result;
    }

    public void BindPlatForm(byte bindSid)
    {
        // Stores the raw byte as the bind type without any range check.
        _bindType = (BindPlatForm)bindSid;
    }

    void Reset()
    {
        // Clearing _isDirty lets the next non-immediate UpdateStatusProperty queue a new
        // recomputation.
        _isDirty = false;
        _city.Reset();
        _market.Reset();
        _wall.Reset();
        _mailMgr.Reset();
        _viewStates.Clear();
        _chatMgr.Reset();
        _hospitalMgr.Reset();
        _tentMgr.Reset();
        _towerMgr.Reset();
        _baseGainMgr.Reset();
        _dailyMgr.Reset();
        // The gambling manager singleton is reset alongside the player's own managers.
        GamblingManager.Instance.Reset();
    }

    public static void Desotry()
    {
        // Only drops the singleton reference; the old instance's managers are left as they are.
        sInstance = null;
    }
}
