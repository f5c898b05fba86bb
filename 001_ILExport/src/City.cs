/*
 * Keeps the player's city buildings in two tables. Function buildings are keyed by BuildingType
 * and recreated as a fixed set on each Reset; source buildings are keyed by location number and
 * added while decoding. Decode always calls Reset first, then updates function buildings in place
 * or creates source buildings from the factory, and finally hands the rest of the stream to the
 * BuildInfosMgr. Lookup helpers search both tables by id, sid or location, and GetRecommendUpgrade
 * combines them with the build queue data to suggest the next building to upgrade. Most members
 * first check a static slot and, when it is set, hand the call to FixerEx instead.
 */
using HotIL;
using HotIL.Generated;
using Core;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 城池
/// </summary>
public class City : ICmdReceiver
{
	/// <summary>
	/// One function building per BuildingType. The reference is readonly, so Reset clears and
	/// refills this same dictionary.
	/// </summary>
	protected readonly Dictionary<BuildingType, Building> funcBuildingQTable;
    /// <summary>
    /// Source buildings keyed by location number (the int key holds a byte LocNumber). A location
    /// holds at most one building, while several buildings may share a sid.
    /// </summary>
    protected readonly Dictionary<int, SourceBuilding> sourceBuildingQTable;
    /// <summary>
    /// Build queue data, decoded after the buildings; it is exposed both directly and through the
    /// BuildInfosMgr property.
    /// </summary>
    public readonly BuildInfosMgr buildInfoMgr;

    #region Hotfix
    // Hotfix: BuildInfosMgr
    private static object __fix_get_BuildInfosMgr__;

    // Hotfix: City
    private static object __c_fix_ctor__;

    // Hotfix: TestUnlockBuilding
    private static object __fix_TestUnlockBuilding__;

    // Hotfix: GetBuilding
    private static object __fix_GetBuilding__;

    // Hotfix: GetBuildingBySid
    private static object __fix_GetBuildingBySid__;

    // Hotfix: GetBuildingByLoc
    private static object __fix_GetBuildingByLoc__;

    // Hotfix: GetFuncBuilding
    private static object __fix_GetFuncBuilding_0__;

    // Hotfix: GetFuncBuilding
    private static object __fix_GetFuncBuilding_1__;

    // Hotfix: GetSourceBuilding
    private static object __fix_GetSourceBuilding__;

    // Hotfix: GetRecommendUpgrade
    private static object __fix_GetRecommendUpgrade__;

    // Hotfix: GetCollectionRresourcesLocNum
    private static object __fix_GetCollectionRresourcesLocNum__;

    // Hotfix: GetSourceBuildings
    private static object __fix_GetSourceBuildings__;

    // Hotfix: GetMaxSourceBuilding
    private static object __fix_GetMaxSourceBuilding_1__;

    // Hotfix: GetMaxSourceBuilding
    private static object __fix_GetMaxSourceBuilding_0__;

    // Hotfix: GetSourceOrLoc
    private static object __fix_GetSourceOrLoc_0__;

    // Hotfix: GetSourceOrLoc
    private static object __fix_GetSourceOrLoc_1__;

    // Hotfix: GetSourceBuildingCount
    private static object __fix_GetSourceBuildingCount__;

    // Hotfix: GetMaxSourceBuildingLevel
    private static object __fix_GetMaxSourceBuildingLevel_0__;

    // Hotfix: GetMaxSourceBuildingLevel
    private static object __fix_GetMaxSourceBuildingLevel_1__;

    // Hotfix: AddSourceBuilding
    private static object __fix_AddSourceBuilding__;

    // Hotfix: GetAllStatusProperty
    private static object __fix_GetAllStatusProperty__;

    // Hotfix: Decode
    private static object __fix_Decode__;

    // Hotfix: IsSourceBuilding
    private static object __fix_IsSourceBuilding__;

    // Hotfix: Reset
    private static object __fix_Reset__;

    // Hotfix: HandlerCmd
    private static object __fix_HandlerCmd__;
    #endregion

    // Hotfix: BuildInfosMgr
    public BuildInfosMgr BuildInfosMgr {
        get {
            if (__fix_get_BuildInfosMgr__ != null) return (BuildInfosMgr)FixerEx.__FixFunction_13__ ((Fixer)__fix_get_BuildInfosMgr__, this);
            return buildInfoMgr;
        }
    }

    // Hotfix: City
    public City() {
        funcBuildingQTable = new Dictionary<BuildingType, Building>();
        sourceBuildingQTable = new Dictionary<int, SourceBuilding>();
        buildInfoMgr = new BuildInfosMgr();
        // Registers the "ServerTime" command name for this receiver; HandlerCmd checks for that
        // same name.
        this.RegistCmd("ServerTime");
        // The tables are created but left empty here, so function building lookups return null
        // until Reset or Decode has run.
        if (__c_fix_ctor__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__c_fix_ctor__, this); return; }
    }
    
    // Hotfix: TestUnlockBuilding
    public void TestUnlockBuilding() {
        if (__fix_TestUnlockBuilding__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__fix_TestUnlockBuilding__, this); return; }
		// Acts on at most one building per call. The first open function building still at level 0
		// gets a build request on a free queue from the player's city, the player sees a tip with
		// its name, and the loop stops.
		foreach (KeyValuePair<BuildingType, Building> pair in funcBuildingQTable) {
			Building building = pair.Value;
			if (building.Level == 0 && building.IsOpen()) {
				new RqtBuildBuilding(building, 0, false, Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
                TipsCoontrol.Show(Language.Trans("##1097", building.Name), 24);
				break;
			}
		}
    }

    public Building GetBuilding(ushort buildingId) {
        if (__fix_GetBuilding__ != null) return (Building)FixerEx.__FixFunction_30__ ((Fixer)__fix_GetBuilding__, this, buildingId);
        // Matches by instance Id, searching function buildings first and then source buildings; it
        // returns null when neither table holds the id.
        foreach (KeyValuePair<BuildingType, Building> pair in funcBuildingQTable) {
            if (pair.Value.Id == buildingId) {
                return pair.Value;
            }
        }
        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable) {
            if (pair.Value.Id == buildingId) {
                return pair.Value;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 根据SID获取建筑，如资源建筑可能不止有一个，将获取等级最高的一个
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public Building GetBuildingBySid(ushort sid) {
        if (__fix_GetBuildingBySid__ != null) return (Building)FixerEx.__FixFunction_30__ ((Fixer)__fix_GetBuildingBySid__, this, sid);

        // A function building matches by sid directly. Otherwise the sid is taken as a source
        // type, and the highest-level building of that type is returned, or null if there is none.
        foreach (KeyValuePair<BuildingType, Building> pair in funcBuildingQTable) {
            if (pair.Value.Sid == sid) {
                return pair.Value;
            }
        }
        return GetMaxSourceBuilding(sid);
    }
    
    public Building GetBuildingByLoc(byte locNumber) {
        if (__fix_GetBuildingByLoc__ != null) return (Building)FixerEx.__FixFunction_70__ ((Fixer)__fix_GetBuildingByLoc__, this, locNumber);

        // Matches by location, again checking function buildings before source buildings; it
        // returns null for an unused location.
        foreach (KeyValuePair<BuildingType, Building> pair in funcBuildingQTable) {
            if (pair.Value.LocNumber == locNumber) {
                return pair.Value;
            }
        }
        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable) {
            if (pair.Value.LocNumber == locNumber) {
                return pair.Value;
            }
        }
        return null;
    }
    
    // Hotfix: GetFuncBuilding
    public Building GetFuncBuilding(BuildingType buildingType) {
        if (__fix_GetFuncBuilding_0__ != null) return (Building)FixerEx.__FixFunction_378__ ((Fixer)__fix_GetFuncBuilding_0__, this, buildingType);
        Building building;
		// TryGetValue leaves building null when the type is missing, which is always the case
		// before the first Reset.
		funcBuildingQTable.TryGetValue(buildingType, out building);
		return building;
    }
    
    /// <summary>
    /// 根据SID获取功能性建筑
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public Building GetFuncBuilding(ushort sid) {
        if (__fix_GetFuncBuilding_1__ != null) return (Building)FixerEx.__FixFunction_30__ ((Fixer)__fix_GetFuncBuilding_1__, this, sid);
        // Relies on sid values equal to BuildingType numbers; Decode uses this to tell function
        // buildings from source buildings.
        return GetFuncBuilding((BuildingType)sid);
    }
    
    // Hotfix: GetSourceBuilding
    public SourceBuilding GetSourceBuilding(byte locNumber) {
        if (__fix_GetSourceBuilding__ != null) return (SourceBuilding)FixerEx.__FixFunction_70__ ((Fixer)__fix_GetSourceBuilding__, this, locNumber);
        SourceBuilding building;
		// The location number is the table key, so this is a direct lookup that gives null for an
		// empty location.
		sourceBuildingQTable.TryGetValue(locNumber, out building);
        return building;
    }

    // Hotfix: GetRecommendUpgrade
    public ushort GetRecommendUpgrade(out byte locNumber) {
        if (__fix_GetRecommendUpgrade__ != null) return FixerEx.__FixFunction_384__ ((Fixer)__fix_GetRecommendUpgrade__, this, out locNumber);
        // Both the out value and the result default to 0, which is what the caller gets when no
        // building qualifies.
        locNumber = 0;
        //等级最低的功能建筑
        int funcMinLevel= 25; // 最大可达25级
        ushort result = 0;

        ushort jumpSid = 0;
        List<BuildingBuildInfo> infos = BuildInfosMgr.Infos;
        if (infos != null && infos.Count > 0) {
            // jumpSid is the sid of the building in the first build queue entry; that building is
            // left out of the suggestion.
            jumpSid = GetBuilding(infos[0].BuildingId).Sid;
            Debug.Log("JumpSid = " + jumpSid);
        }

        foreach (Building building in funcBuildingQTable.Values) {
            // Skips closed buildings, the first queued one, and buildings whose maxLevel is 1 or
            // less.
            if (!building.IsOpen() || building.Sid == jumpSid || (building.maxLevel <= 1))// 屏蔽没有等级的功能性建筑
                continue;
            if (building.Level < building.maxLevel) {
                
                // Buildings that already have build queue info are skipped too. Among the rest,
                // the lowest level wins, and ties keep the first one found.
                if (buildInfoMgr.GetByBuildingId(building.Sid) == null) {
                    if (building.Level < funcMinLevel) {
                        funcMinLevel = building.Level;
                        result = building.Sid;
                    }
                }
            }
        }
        //等级最低的资源建筑
        for (ushort sid = (ushort)SourceBuildingType.FaMuChang; sid <= (ushort)SourceBuildingType.ZhuBiChang; sid++) {
            if (jumpSid == sid) {//容错处理
                continue;
            }

            byte loc;
		    // A source type with no building at all returns at once with a free location, ahead of
		    // any level comparison.
		    if (!GetSourceOrLoc(sid, out loc)){
                locNumber = loc;
                return sid;
            }
            if (GetMaxSourceBuildingLevel((SourceBuildingType)sid) < funcMinLevel) {
                result = sid;
                locNumber = loc;
            }
		}
        return result;
    }
    
    // Hotfix: GetCollectionRresourcesLocNum
    public ushort GetCollectionRresourcesLocNum(out byte locNumber) {
        if (__fix_GetCollectionRresourcesLocNum__ != null) return FixerEx.__FixFunction_384__ ((Fixer)__fix_GetCollectionRresourcesLocNum__, this, out locNumber);
        // Copies the values into a list so the fallback can index it. The first collectible
        // building is returned; if none is collectible, the first in the list is returned. With no
        // source buildings, list[0] throws ArgumentOutOfRangeException.
        List<SourceBuilding> list = sourceBuildingQTable.Values.ToList();
		foreach (SourceBuilding building in list) {
			if (building.Collectible) {
				locNumber = building.LocNumber;
				return building.Sid;
			}
		}
		locNumber = list[0].LocNumber;
		return list[0].Sid;
    }

	
	public List<SourceBuilding> GetSourceBuildings(SourceBuildingType type)
    {
        // The body returns an empty list, not null, when no building has this sid.
        if (__fix_GetSourceBuildings__ != null) return (List<SourceBuilding>)FixerEx.__FixFunction_350__ ((Fixer)__fix_GetSourceBuildings__, this, type);
        ushort sid = (ushort)type;
        List<SourceBuilding> list = new List<SourceBuilding>();
        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable)
        {
            if (pair.Value.Sid == sid)
            {
                list.Add(pair.Value);
            }
        }
        return list;
    }

    public SourceBuilding GetMaxSourceBuilding(ushort sid) {
        if (__fix_GetMaxSourceBuilding_1__ != null) return (SourceBuilding)FixerEx.__FixFunction_30__ ((Fixer)__fix_GetMaxSourceBuilding_1__, this, sid);
        // Casts the sid to SourceBuildingType and uses the enum overload, so both overloads give
        // the same result.
        return GetMaxSourceBuilding((SourceBuildingType)sid);
    }
    // Hotfix: GetMaxSourceBuilding
    public SourceBuilding GetMaxSourceBuilding(SourceBuildingType buildingType) {
        if (__fix_GetMaxSourceBuilding_0__ != null) return (SourceBuilding)FixerEx.__FixFunction_350__ ((Fixer)__fix_GetMaxSourceBuilding_0__, this, buildingType);
        SourceBuilding maxBuilding = null;

        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable) {
            // Because the test is >=, the last one enumerated wins among equal levels; the result
            // is null when no building has this sid.
            if (pair.Value.Sid == (int)buildingType &&
                (maxBuilding == null || pair.Value.Level >= maxBuilding.Level)) {
                maxBuilding = pair.Value;
            }
        }

        return maxBuilding;
    }
    
    // Hotfix: GetSourceOrLoc
    public bool GetSourceOrLoc(SourceBuildingType buildingType, out byte locNumber) {
        if (__fix_GetSourceOrLoc_0__ != null) return FixerEx.__FixFunction_385__ ((Fixer)__fix_GetSourceOrLoc_0__, this, buildingType, out locNumber);
        // Returns true with the location of the highest-level building of this type.
        SourceBuilding building = GetMaxSourceBuilding(buildingType);
        if (building != null) {
            locNumber = building.LocNumber;
            return true;
        }
        // With no such building, it looks for the lowest free location from 1 to 15 and returns
        // false with it; for example, with locations 1 and 2 taken, locNumber is 3.
        for (byte loc = 1; loc <= 15; loc++) {
            if (!sourceBuildingQTable.ContainsKey(loc)) {
                locNumber = loc;
                return false;
            }
        }
        // When all 15 locations are taken, it falls back to 1 and still returns false, so a false
        // result does not prove that the location is free.
        locNumber = 1;
        return false;
    }

    // Hotfix: GetSourceOrLoc
    public bool GetSourceOrLoc(int type, out byte locNumebr) {
        if (__fix_GetSourceOrLoc_1__ != null) return FixerEx.__FixFunction_386__ ((Fixer)__fix_GetSourceOrLoc_1__, this, type, out locNumebr);
        // Casts the int to SourceBuildingType; GetRecommendUpgrade reaches the enum overload
        // through this path with its ushort sid.
        return GetSourceOrLoc((SourceBuildingType)type, out locNumebr);
    }

    // Hotfix: GetSourceBuildingCount
    public int GetSourceBuildingCount(ushort sid) {
        if (__fix_GetSourceBuildingCount__ != null) return FixerEx.__FixFunction_40__ ((Fixer)__fix_GetSourceBuildingCount__, this, sid);
        // Counts every source building with this sid; the result is 0 when there are none.
        int count = 0;
        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable) {
            if (pair.Value.Sid == sid) {
                count++;
            }
        }
        return count;
    }
    
    // Hotfix: GetMaxSourceBuildingLevel
    public int GetMaxSourceBuildingLevel(SourceBuildingType buildingType) {
        if (__fix_GetMaxSourceBuildingLevel_0__ != null) return FixerEx.__FixFunction_387__ ((Fixer)__fix_GetMaxSourceBuildingLevel_0__, this, buildingType);
        // Gives 0 when the city has no building of this type, so callers can compare the result
        // directly with other levels.
        int level = 0;
        SourceBuilding building = GetMaxSourceBuilding(buildingType);
        if (building != null) {
            level = building.Level;
        }
        return level;
    }
    
    // Hotfix: GetMaxSourceBuildingLevel
    public int GetMaxSourceBuildingLevel(ushort sid) {
        if (__fix_GetMaxSourceBuildingLevel_1__ != null) return FixerEx.__FixFunction_40__ ((Fixer)__fix_GetMaxSourceBuildingLevel_1__, this, sid);
        return GetMaxSourceBuildingLevel((SourceBuildingType)sid);
    }
    
    // Hotfix: AddSourceBuilding
    public void AddSourceBuilding(SourceBuilding info) {
        if (__fix_AddSourceBuilding__ != null) { FixerEx.__FixFunction_6__ ((Fixer)__fix_AddSourceBuilding__, this, info); return; }
        // Dictionary.Add throws if the location is already taken, so any existing entry there must
        // be removed first.
        sourceBuildingQTable.Add(info.LocNumber, info);
    }

    public void RemoveSourceBuilding(SourceBuilding info) {
        // Removes by location, not by instance: whatever building sits at that location is
        // removed.
        sourceBuildingQTable.Remove(info.LocNumber);
    }
    
    // Hotfix: GetAllStatusProperty
    public StatusPropertyCollect GetAllStatusProperty() {
        if (__fix_GetAllStatusProperty__ != null) return (StatusPropertyCollect)FixerEx.__FixFunction_13__ ((Fixer)__fix_GetAllStatusProperty__, this);
        // Sums the status properties of every building in both tables with StatusPropertyCollect's
        // + operator; with no buildings, the fresh collection is returned as created.
        StatusPropertyCollect property = new StatusPropertyCollect();
        
        foreach (KeyValuePair<BuildingType, Building> pair in funcBuildingQTable) {
            property += pair.Value.GetStatusProperty();
        }
        foreach (KeyValuePair<int, SourceBuilding> pair in sourceBuildingQTable) {
            property += pair.Value.GetStatusProperty();
        }
        return property;
    }

    public void Decode(ByteArray data) {
        if (__fix_Decode__ != null) { FixerEx.__FixFunction_6__ ((Fixer)__fix_Decode__, this, data); return; }
        // Reset first rebuilds the fixed function buildings and clears source buildings and
        // queues, so decoding always yields a full snapshot rather than a merge.
        Reset();
        Building building = null;
        // The count is one byte, so a message holds at most 255 buildings.
        ushort len = data.ReadUInt8();
        for (int i = 0; i < len; i++) {
            ushort buildingid = data.ReadUInt16();
            // An id that maps to a function building updates the existing object. Any other id is
            // treated as a source building, created by the factory and stored under the location
            // it has just read.
            building = GetFuncBuilding(buildingid);
            if (building != null){
                building.BytesRead (data);
            }else{
                //资源建筑工厂创建源工厂建筑
                building = BaseConfig<Building, BuildingFactory>.CreateEntity(buildingid);
                building.BytesRead (data);
                // The cast and the Add assume the factory returned a SourceBuilding at a free
                // location; a duplicate location makes Add throw.
                sourceBuildingQTable.Add(building.LocNumber, (SourceBuilding)building);
            }
        }
        // Build queue data follows the buildings in the same stream, so this call must come after
        // the loop has consumed every building.
        buildInfoMgr.Decode(data);
	}

    // Hotfix: IsSourceBuilding
    public bool IsSourceBuilding(ushort buildingSid) {
        if (__fix_IsSourceBuilding__ != null) return FixerEx.__FixFunction_31__ ((Fixer)__fix_IsSourceBuilding__, this, buildingSid);
        // Only these three sids count as source buildings here, compared by their numeric values.
        return buildingSid == (int)SourceBuildingType.FaMuChang ||
               buildingSid == (int)SourceBuildingType.TieKuangChang ||
               buildingSid == (int)SourceBuildingType.ZhuBiChang;
    }
    
    public void Reset() {
        if (__fix_Reset__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__fix_Reset__, this); return; }
        funcBuildingQTable.Clear();

		// Recreates 20 function buildings from the factory with fixed config ids (1 to 13, 17 to
		// 19, 201 to 204), each under its BuildingType key; Decode later matches incoming ids
		// against these keys.
		funcBuildingQTable.Add(BuildingType.ShiZhengTing     , BaseConfig<Building, BuildingFactory>.CreateEntity(1));
		funcBuildingQTable.Add(BuildingType.YiYuan           , BaseConfig<Building, BuildingFactory>.CreateEntity(2));
		funcBuildingQTable.Add(BuildingType.BuBingYing       , BaseConfig<Building, BuildingFactory>.CreateEntity(3));
		funcBuildingQTable.Add(BuildingType.QiBingYing       , BaseConfig<Building, BuildingFactory>.CreateEntity(4));
		funcBuildingQTable.Add(BuildingType.PaoBingYing      , BaseConfig<Building, BuildingFactory>.CreateEntity(5));
		funcBuildingQTable.Add(BuildingType.BingGongChang    , BaseConfig<Building, BuildingFactory>.CreateEntity(6));
		funcBuildingQTable.Add(BuildingType.LiaoWangTa       , BaseConfig<Building, BuildingFactory>.CreateEntity(7));
		funcBuildingQTable.Add(BuildingType.ZhanZhengDiaoXiang,BaseConfig<Building, BuildingFactory>.CreateEntity(8));
		funcBuildingQTable.Add(BuildingType.CanMouBu         , BaseConfig<Building, BuildingFactory>.CreateEntity(9));
		funcBuildingQTable.Add(BuildingType.CangKu           , BaseConfig<Building, BuildingFactory>.CreateEntity(10));
		funcBuildingQTable.Add(BuildingType.DuChang          , BaseConfig<Building, BuildingFactory>.CreateEntity(11));
		funcBuildingQTable.Add(BuildingType.JunYing          , BaseConfig<Building, BuildingFactory>.CreateEntity(12));
		funcBuildingQTable.Add(BuildingType.ShangDian        , BaseConfig<Building, BuildingFactory>.CreateEntity(13));
        funcBuildingQTable.Add(BuildingType.GeJuYuan         , BaseConfig<Building, BuildingFactory>.CreateEntity(17));
        funcBuildingQTable.Add(BuildingType.DaiBiShangCheng  , BaseConfig<Building, BuildingFactory>.CreateEntity(18));
        funcBuildingQTable.Add(BuildingType.PaoMaChang       , BaseConfig<Building, BuildingFactory>.CreateEntity(19));
        funcBuildingQTable.Add(BuildingType.PaiHangBang      , BaseConfig<Building, BuildingFactory>.CreateEntity(201));
        funcBuildingQTable.Add(BuildingType.LiBaoZhongXin    , BaseConfig<Building, BuildingFactory>.CreateEntity(202));
        funcBuildingQTable.Add(BuildingType.YouTong          , BaseConfig<Building, BuildingFactory>.CreateEntity(203));
        funcBuildingQTable.Add(BuildingType.FuLiZhongXin     , BaseConfig<Building, BuildingFactory>.CreateEntity(204));
        // Source buildings are not recreated here; they come back only through Decode or
        // AddSourceBuilding.
        sourceBuildingQTable.Clear();
        buildInfoMgr.Reset();
    }
    
    // Hotfix: HandlerCmd
    public void HandlerCmd(string cmd, params object[] args) {
        if (__fix_HandlerCmd__ != null) { FixerEx.__FixFunction_20__ ((Fixer)__fix_HandlerCmd__, this, cmd, args); return; }
        if (cmd == "ServerTime") {
        }
    }
}
