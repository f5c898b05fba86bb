/*
 * Draws one map grid cell, either from a numeric id (a mesh, a floor sprite or a city sprite) or,
 * once map data is attached, as a resource point, NPC, player base or league city. UpdateData is
 * the entry point: it clears buff icons, then switches on the data type, sets cellId to 901–904
 * and calls the matching Set...State method, which fills the sprite, the lazily created tag panel
 * and flag, effects and buff icons. GetState turns cellId and grid position into a color state and
 * relies on those same 901–904 codes. Occupied resource cells and player cells register for the
 * "ServerTime" command, and each one reruns ServerRunTime to refresh progress bars and timed
 * effects. LeaveUnused, or UpdateData with null data, hides overlays, stops effects and
 * unregisters that command.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

public class MapCell : MapDataCell
{
    /// <summary>
    /// Side relation shown on the tag panel; only Self, Legion and Enemy are assigned in this
    /// class, and untagged cells call the UpdateData overloads that take no state.
    /// </summary>
    public enum StateEnum : byte
    {
        Neutral = 0,
        Self = 1, //自己
        Legion = 2, //同盟
        Enemy = 3,  //敌人
    }

    /// <summary>
    /// 特效父级
    /// </summary>
    [SerializeField]
    Transform effectParent = null;
    /// <summary>
    /// NPC动画
    /// </summary>
    [SerializeField]
    FrameAnimation animator = null;

    /// <summary>
    /// Map Mesh显示
    /// </summary>
    [SerializeField]
    MeshFilter meshFilter = null;

    /// <summary>
    /// BUFF图标
    /// </summary>
    [SerializeField]
    Transform buffIcon = null;

    /// <summary>
    /// 保护特效
    /// </summary>
    FrameAnimation protectiveAni;
    /// <summary>
    /// 燃烧特效
    /// </summary>
    FrameAnimation fireEffect;

    /// <summary>
    /// Backing field, created only on first read of TagPanel; cleanup code checks this field
    /// directly so that hiding a cell never creates a panel it did not have.
    /// </summary>
    MapTagPanel tagPanel = null;

    /// <summary>
    /// Each read creates the panel under this cell if needed (SetParent with false keeps its local
    /// layout) and re-enables it, so any read makes the panel visible again.
    /// </summary>
    private MapTagPanel TagPanel
    {
        get
        {
            if (tagPanel == null)
            {
                tagPanel = MapTagPanel.Create();
                this.tagPanel.transform.SetParent(this.transform, false);
            }
            tagPanel.Enable = true;
            return tagPanel;
        }
    }

    MapFlag playMapFlag = null;

    /// <summary>
    /// Same lazy-create and re-enable pattern as TagPanel, used for the country flag.
    /// </summary>
    private MapFlag PlayMapFlag
    {
        get
        {
            if (playMapFlag == null)
            {
                playMapFlag = MapFlag.Create();
                playMapFlag.transform.SetParent(this.transform, false);
            }
            playMapFlag.Enable = true;
            return playMapFlag;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Set after base.Awake so the manager treats this cell as Normal.
        this.type = MapCellManager.MapCellType.Normal;
    }

    /// <summary>
    /// 更新外观
    /// </summary>
    protected override void UpdateId()
    {
        // Ids 101–115 use the mesh "Map_Cell_<id>" and clear both sprites; 201–1999 set the floor
        // sprite; any other positive id sets the city sprite. For example, 105 loads mesh
        // "Map_Cell_105" and 150 falls to the city-sprite branch.
        if (cellId > 0)
        {
            //MESH城市基础
            if (cellId > 100 && cellId < 116)
            {
                meshFilter.mesh = ResourceManager.Instance.GetAsset<Mesh>("Map_Cell_" + cellId);
                spriteFloor.sprite = null;
                spriteCity.sprite = null;
            }
            //地块类型
            else if (cellId > 200 && cellId < 2000)
            {
                spriteFloor.sprite = SpriteAtlasCache.Instance.GetSprite("Map_Cell_" + cellId, "Map_Terrain");
                meshFilter.mesh = null;
            }
            //地块类型小地图
            else
            {
                spriteCity.sprite = SpriteAtlasCache.Instance.GetSprite("Map_Cell_" + cellId, "Map_Terrain");
                meshFilter.mesh = null;
            }
        }
        else
        {
            meshFilter.mesh = null;
            spriteFloor.sprite = null;
            spriteCity.sprite = null;
        }
    }

    /// <summary>
    /// 获取格子的显示颜色状态
    /// </summary>
    /// <returns></returns>
    public override MapEnumManager.MapCellStateEnum GetState()
    {
        // Grid positions from 290 to 310 inclusive on both axes, a 21 by 21 square, are obstacles
        // whatever the id; for example, Gp (300, 295) returns Obstacle.
        if ((Gp.X >= 290 && Gp.Y >= 290 && Gp.X <= 310 && Gp.Y <= 310))
        {
            return MapEnumManager.MapCellStateEnum.Obstacle;
        }
        else if (cellId > 1000)
        {
            return MapEnumManager.MapCellStateEnum.Obstacle;
        }
        else if (cellId >= 0 && cellId <= 900)
        {
            if (Player.Instance.IsLegionJuris())
            {
                return MapEnumManager.MapCellStateEnum.LegionNormal;
            }
            return MapEnumManager.MapCellStateEnum.Normal;
        }
        else if (cellId == 901)
        {
            // Only reached with id 901, which UpdateData sets for Resources data: unowned
            // (PlayerSid 0), own, same league, otherwise enemy.
            MapDataResources data = mapData as MapDataResources;
            if (data.PlayerSid == 0) return MapEnumManager.MapCellStateEnum.NorResourse;
            if (data.PlayerSid == Player.Instance.UserID) return MapEnumManager.MapCellStateEnum.SelfResourse;
            if (Player.Instance.IsSameLeague(data.LegionId)) return MapEnumManager.MapCellStateEnum.FriendResourse;
            return MapEnumManager.MapCellStateEnum.EnemyResourse;
        }
        else if (cellId == 902)
        {
            return MapEnumManager.MapCellStateEnum.Npc;
        }
        else if (cellId == 903)
        {
            MapDataPlayer data = mapData as MapDataPlayer;
            if (data.Sid == Player.Instance.UserID) return MapEnumManager.MapCellStateEnum.Self;

            if (Player.Instance.IsSameLeague(data.LegionId) )
            {
                return MapEnumManager.MapCellStateEnum.Friend;
            }
            //盟坡区域内，玩家等级小于6级的颜色为蓝色
            else if (Player.Instance.IsLegionJuris() && Player.Instance.IsInLegionRegion(data.X, data.Y) && data.Level < 6)
            {
                return MapEnumManager.MapCellStateEnum.LegionEnemyPlayer;
            }
            return MapEnumManager.MapCellStateEnum.Enemy;
        }
        else if (cellId == 904)
        {
            MapDataLegion data = mapData as MapDataLegion;
            // A league city is highlighted only for members of that league; everyone else sees it
            // as an obstacle.
            if (Player.Instance.IsSameLeague(data.Id))
            {
                return MapEnumManager.MapCellStateEnum.LegionCity;
            }
            return MapEnumManager.MapCellStateEnum.Obstacle;
        }
        else
        {
            return MapEnumManager.MapCellStateEnum.Obstacle;
        }
    }

    /// <summary>
    /// 保护状态与被占领状态
    /// </summary>
    void CheckPlayerTime()
    {
        // Each effect shows while its end time is not yet earlier than server UTC; for example,
        // ProtectiveTime equal to ServerUTC still shows protection, and one second later it is
        // hidden.
        if (mapData.DataType != MapDataBase.MapDataType.Player) return;
        MapDataPlayer data = mapData as MapDataPlayer;
        if (data.ProtectiveTime < ServerDateSync.Instance.ServerUTC)
        {
            ProtectiveEffectSwitch(false);
        }
        else
        {
            ProtectiveEffectSwitch(true);
        }

        if (data.FireTime < ServerDateSync.Instance.ServerUTC)
        {
            FireEffectSwitch(false);
        }
        else
        {
            FireEffectSwitch(true);
        }
    }

    /// <summary>
    /// 保护状态
    /// </summary>
    public void ProtectiveEffectSwitch(bool isShow)
    {
        if (isShow)
        {
            // The effect is created once, synchronously, under effectParent and reused; Play is
            // skipped while it is already playing, so repeated ServerTime ticks do not restart the
            // animation.
            if (protectiveAni == null)
            {
                //特效实例化
                var gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapProtectSp.prefab", null, false);
                gameObject.transform.SetParent(effectParent, false);

                protectiveAni = gameObject.GetComponent<FrameAnimation>();
            }
            if (!protectiveAni.IsPlay)
            {
                protectiveAni.Play("Map_Protect");
            }
        }
        else
        {
            // Hiding only stops the animation; the instance is kept for the next show.
            if (protectiveAni != null)
            {
                protectiveAni.Stop();
            }
        }
    }

    /// <summary>
    /// BUFF状态图标
    /// </summary>
    public void InitCellBuffIcon()
    {
        // Walks the id list in order and shows an icon for the first id that matches an active
        // gain's Sid; the two breaks limit it to one icon per call. For example, with active gains
        // 1102 and 1003, 1003 is shown because it comes earlier in the list.
        ClearBuffIcons();
        bool isSpecialArea = false;
        int[] guideBuffIds = new int[] { 1000, 1001, 1002, 1003, 1004, 1005, 1006, 1101, 1102, 1103, 1104, 1105, 1006 };
        List<BaseGain> baseGainList = Player.Instance.BaseGainMgr.GetUsefulDatas();
        for (int i = 0; i < guideBuffIds.Length; i++)
        {
            for (int j = 0; j < baseGainList.Count; j++)
            {
                if (guideBuffIds[i] == baseGainList[j].Sid)
                {
                    //实例化
                    var buffIconPrefab = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapCellBuffIcon.prefab", null, false);
                    // Icons are added under buffIcon; earlier ones are cleared at the start of
                    // each call.
                    buffIconPrefab.transform.SetParent(buffIcon.transform, false);
                    //图标
                    buffIconPrefab.GetComponent<SpriteRenderer>().sprite =
                    SpriteAtlasCache.Instance.GetSprite(BaseConfig<BaseGain, BaseGainFactory>.CreateEntity(baseGainList[j].Sid).Icon, "Map_Terrain");
                    //底板
                    buffIconPrefab.transform.Find("BuffIconBg").GetComponent<SpriteRenderer>().sprite =
                       SpriteAtlasCache.Instance.GetSprite("map_miracleBuffBg", "Map_Terrain");

                    isSpecialArea = true;
                    break;
                }
            }
            if (isSpecialArea) break;
        }
    }

    private void ClearBuffIcons()
    {
        // Walks from the last child down so indices stay valid while every child of buffIcon is
        // destroyed.
        for (int i = buffIcon.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(buffIcon.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 火焰效果
    /// </summary>
    /// <param name="isShow"></param>
    public void FireEffectSwitch(bool isShow)
    {
        if (isShow)
        {
            if (fireEffect == null)
            {
                //特效实例化
                var gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapFireEffectPrefab.prefab", null, false);
                gameObject.transform.SetParent(effectParent, false);
                //获取特效组件
                fireEffect = gameObject.GetComponent<FrameAnimation>();
            }
            // Unlike the protective effect, Play is called on every show without an IsPlay check,
            // so every CheckPlayerTime tick calls Play("MapFire") again.
            fireEffect.Play("MapFire");
        }
        else
        {
            if (fireEffect != null)
            {
                fireEffect.Stop();
            }
        }
    }

    /// <summary>
    /// 资源点
    /// </summary>
    void SetResourcesState()
    {
        StateEnum sideState;
        MapDataResources data = mapData as MapDataResources;
        // The sprite comes from the resource model's icon; an occupied point gets a side-colored
        // tag plus timed progress, while an unowned point shows its level only.
        spriteCity.sprite = SpriteAtlasCache.Instance.GetSprite(data.Model.Icon, "Map_Terrain");
        if (data.IsPlayer())
        {
            if (data.PlayerSid == Player.Instance.UserID)
                sideState = StateEnum.Self;
            else if (Player.Instance.IsSameLeague(data.LegionId))
                sideState = StateEnum.Legion;
            else
                sideState = StateEnum.Enemy;

            TagPanel.UpdateData(mapData.Level, sideState);

            // Run once right away so progress is filled before the first ServerTime tick arrives.
            ServerRunTime();
            AddServerTimeListen();
        }
        else
        {
            TagPanel.UpdateData(mapData.Level);
        }
    }

    /// <summary>
    /// 玩家
    /// </summary>
    void SetPlayerState()
    {
        StateEnum sideState;
        MapDataPlayer data = mapData as MapDataPlayer;
        Sprite sprite;

        // Base art by level: 1–7 uses Map_Base_01, 8–16 uses Map_Base_02, higher levels use
        // Map_Base_03; level 12, for example, gives Map_Base_02.
        if (data.Level <= 7)
        {
            sprite = SpriteAtlasCache.Instance.GetSprite(string.Format("Map_Base_01"), "Map_Terrain");
        }
        else if (data.Level <= 16)
        {
            sprite = SpriteAtlasCache.Instance.GetSprite(string.Format("Map_Base_02"), "Map_Terrain");
        }
        else
        {
            sprite = SpriteAtlasCache.Instance.GetSprite(string.Format("Map_Base_03"), "Map_Terrain");
        }

        var playerName = data.Name;

        // The local player's own base shows a translated label instead of its name, but still gets
        // the league prefix below; for example, LegionId 5, short name "ABC" and name "Bob" give
        // "(ABC)Bob".
        if (data.Sid == Player.Instance.UserID)
        {
            sideState = StateEnum.Self;
            playerName = Language.Trans("##3123");
        }
        else if (Player.Instance.IsSameLeague(data.LegionId))
            sideState = StateEnum.Legion;
        else
            sideState = StateEnum.Enemy;

        if (data.LegionId > 0)
        {
            //部落名字显示
            playerName = "(" + data.LeginShortName + ")" + playerName;
        }

        spriteCity.sprite = sprite;

        //玩家等级、名字与状态
        TagPanel.UpdateData(mapData.Level, playerName, sideState);

        // Effects and buff icons are refreshed now, and the listener keeps CheckPlayerTime running
        // on each ServerTime tick.
        CheckPlayerTime();

        InitCellBuffIcon();

        AddServerTimeListen();

        //国家标识
        PlayMapFlag.CountrySid = data.CountryId;
    }
    /// <summary>
    /// NPC
    /// </summary>
    void SetNpcState()
    {

        MapDataNpc data = mapData as MapDataNpc;
        // NPC cells only play the model's animation and show level and name; they register no time
        // listener.
        animator.Play(data.Model.Animator);
        TagPanel.UpdateData(data.Level, data.Name);
    }

    /// <summary>
    /// 城池
    /// </summary>
    void SetLegionState()
    {
        MapDataLegion data = mapData as MapDataLegion;
        spriteCity.sprite = SpriteAtlasCache.Instance.GetSprite("Map_League_Base", "Map_Terrain");

        StateEnum sideState;
        // League cities are Legion for members and Enemy for everyone else, with no Self case.
        if (Player.Instance.IsSameLeague(data.Id))
        {
            sideState = StateEnum.Legion;
        }
        else
        {
            sideState = StateEnum.Enemy;
        }
        TagPanel.UpdateData(data.Name, sideState);
    }

    void ServerRunTime()
    {
        // For the local player's own occupation, it looks up the player's march at this cell's
        // grid position and shows its CurrentValue and progress; if none is found, the tag is left
        // unchanged. For other owners, progress is elapsed time over (OverTime − BeginTime),
        // capped at 1: Begin 1000, Over 1600 and now 1300 give 0.5, and now 1800 gives 1.33,
        // capped to 1.
        if (mapData == null) return;
        if (mapData.DataType == MapDataBase.MapDataType.Resources)
        {
            MapDataResources data = mapData as MapDataResources;
            if (data.PlayerSid > 0)
            {
                //我自己
                if (data.PlayerSid == Player.Instance.UserID)
                {
                    PlayerRouteMarchData mData = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetMarchByPosition(Gp.X, Gp.Y) as PlayerRouteMarchData;
                    int mNum = 0;
                    if (mData != null)
                    {
                        mNum = mData.CurrentValue;
                        TagPanel.SetName(Core.Language.Trans("##3172") + " " + mNum.ToString());
                        TagPanel.SetProgressValue(mData.CurrentProgress);
                    }
                }
                else
                {
                    float nowTime = ServerDateSync.Instance.ServerUTC - data.BeginTime;
                    float totalTime = data.OverTime - data.BeginTime;
                    float progressTime = nowTime / totalTime;
                    progressTime = progressTime > 1 ? 1 : progressTime;
                    TagPanel.SetProgressValue(progressTime);
                }
            }
        }
        else if (MapData.DataType == MapDataBase.MapDataType.Player)
        {
            CheckPlayerTime();
        }
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="isJoin"></param>
    void UpdateLegionData(int playerId, bool isJoin)
    {
        // Reacts to a player joining or leaving a league. A player cell with that id takes the
        // local player's league id and short name on join (0 on leave) and is redrawn; a resource
        // owned by that player is updated the same way; a league city is redrawn only when the
        // local player changed.
        if (mapData == null) return;
        MapDataPlayer player;
        if ((player = mapData as MapDataPlayer) != null)
        {
            if (player.Sid == playerId)
            {
                player.UpdateLegionId(isJoin ? Player.Instance.LegionMgr.Self.Id : 0);
                if (isJoin) player.UpdateLegionName(Player.Instance.LegionMgr.Self.ShortName);
                SetPlayerState();
            }
            return;
        }
        MapDataResources resources;
        if ((resources = mapData as MapDataResources) != null)
        {
            if (resources.PlayerSid == playerId)
            {
                resources.UpdateLegionId(isJoin ? Player.Instance.LegionMgr.Self.Id : 0);
                SetResourcesState();
            }
            return;
        }
        MapDataLegion legion;
        if ((legion = mapData as MapDataLegion) != null)
        {
            if (playerId == Player.Instance.UserID)
            {
                SetLegionState();
            }
            return;
        }
    }

    void AddServerTimeListen()
    {
        // Registers this cell for "ServerTime", so HandlerCmd receives each tick.
        this.RegistCmd("ServerTime");
    }

    void RemoveAllListen()
    {
        this.UnRegistCmd("ServerTime");
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            // Only "ServerTime" is handled; any other command is ignored.
            case "ServerTime":
                ServerRunTime();
                break;
        }
    }

    public override void UpdateData()
    {
        // Icons are cleared first so a cell that changes data type keeps none from its previous
        // content; null data then hides every overlay and stops listening.
        ClearBuffIcons();
        if (mapData == null)
        {
            animator.Stop();
            if (playMapFlag != null) playMapFlag.Enable = false;
            if (tagPanel != null) tagPanel.Enable = false;
            ProtectiveEffectSwitch(false);
            FireEffectSwitch(false);
            RemoveAllListen();
            return;
        }
        //在显示地块的时候需要隐藏地块基石mesh。
        meshFilter.mesh = null;
        // The cellId written here selects the matching GetState branch; an unknown type sets 0 and
        // only logs, leaving the rest of the visuals as they were.
        switch (mapData.DataType)
        {
            case MapDataBase.MapDataType.Resources:
                cellId = 901;
                SetResourcesState();
                break;
            case MapDataBase.MapDataType.NPC:
                cellId = 902;
                SetNpcState();
                break;
            case MapDataBase.MapDataType.Player:
                cellId = 903;
                SetPlayerState();
                break;
            case MapDataBase.MapDataType.League:
                cellId = 904;
                SetLegionState();
                break;
            default:
                cellId = 0;
                Debug.LogFormat("Mapcell DataType is error:{0}", mapData.DataType);
                break;
        }
    }

    public override void LeaveUnused()
    {
        // Unlike UpdateData with null data, this also clears the mesh and sets mapData to null, so
        // later ServerRunTime calls return at once.
        base.LeaveUnused();
        if (playMapFlag != null) playMapFlag.Enable = false;
        if (tagPanel != null) tagPanel.Enable = false;
        this.meshFilter.mesh = null;
        ClearBuffIcons();
        ProtectiveEffectSwitch(false);
        FireEffectSwitch(false);
        mapData = null;
        animator.Stop();
        RemoveAllListen();
    }
}
