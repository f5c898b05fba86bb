/*
 * Keeps the client-side state of wounded soldiers: a dictionary of those still waiting for
 * treatment, keyed by soldier id, and two lists of running treatments, one paid and one free. Byte
 * readers fill these from server data. Soldiers already in a running treatment are then subtracted
 * from the waiting dictionary, so they are not counted twice. Cost, time and capacity helpers read
 * the waiting soldiers through GetAllNeedTreat and price each one through the soldier config. A
 * ServerTime command, registered in the constructor, drives completion: an expired treatment sends
 * a notify request, is dropped, and listeners are told by a dispatched command.
 */
using System;
using System.Collections.Generic;
using Core;

public class HospitalManager : ICmdReceiver
{
    /// <summary>
    /// Waiting soldiers keyed by Sid; each entry's Count is the number not yet in any treatment.
    /// </summary>
    private Dictionary<ushort, Soldier> _needMedicalDict;
    public Dictionary<ushort, Soldier> NeedMedical
    {
        // Each entry is rebuilt through CreateEntity with only Count carried over, rather than
        // handing out the stored objects.
        get
        {
            var ret = new Dictionary<ushort, Soldier>();
            var soldiers = GetAllNeedTreat();
            foreach (var soldier in soldiers)
            {
                Soldier data = BaseConfig<Soldier, SoldierFactory>.CreateEntity(soldier.Sid);
                data.Count = soldier.Count;
                ret.Add(data.Sid, data);
            }
            return ret;
        }
    }
    /// <summary>
    /// Filters the waiting soldiers on their type byte; the result is in dictionary enumeration
    /// order, not sorted by order.
    /// </summary>
    public List<Soldier> GetSoldierByType(byte type)
    {
        var ret = new List<Soldier>();
        foreach (var soldier in _needMedicalDict.Values)
        {
            if (soldier.type == type)
                ret.Add(soldier);
        }
        return ret;
    }
    /// <summary>
    /// Returns a new list sorted ascending by order, so GetMaxCount spends resources on low-order
    /// soldiers first.
    /// </summary>
    public List<Soldier> GetAllNeedTreat()
    {
        var ret = new List<Soldier>(_needMedicalDict.Count);
        foreach (var soldier in _needMedicalDict)
        {
            ret.Add(soldier.Value);
        }
        ret.Sort((a,b)=> { return a.order < b.order ? -1 : 1; });
        return ret;
    }

    /// <summary>
    /// Bed capacity is the hospital building's Bed value plus the BedAdd values from hero halos and
    /// technology, each truncated to int before summing.
    /// </summary>
    public int GetHospitalLevelCount()
    {
        var ret = 0;
        var fixedLevel = (int)(Player.Instance.City.GetFuncBuilding(BuildingType.YiYuan).GetStatusProperty().GetValue(StatusPropertyType.Bed));
        var fixedHeroValue = (int)Player.Instance.HeroMgr.GetAllHaloStatusProperty().GetValue(StatusPropertyType.BedAdd);
        var techValue = (int)Player.Instance.TecMgr.GetAllStatusProperty().GetValue(StatusPropertyType.BedAdd);

        UnityEngine.Debug.LogFormat("医院等级固有加成:{0}==英雄加成：{1}==军事学院科技加成：{2}", fixedLevel, fixedHeroValue, techValue);
        ret = fixedLevel + fixedHeroValue + techValue;

        return ret;
    }
    

    /// <summary>
    /// Scratch field shared by every cost method below; each call overwrites it with the condition
    /// of the soldier it is pricing.
    /// </summary>
    private SoldierCondition _condition;
    public int GetCountBySid(ushort sid)
    {
        Soldier soldier;
        if (_needMedicalDict.TryGetValue(sid,out soldier))
        {
            return soldier.Count;
        }
        return 0;
    }
    /// <summary>
    /// Greedily counts how many waiting soldiers the current wood, iron and silver can pay for, in
    /// order. It stops at the first type that cannot be fully covered. Example: with 1000 wood, 500
    /// iron and 50 silver, type A (10/10/0, 30 waiting) takes all 30, leaving 700 wood and 200
    /// iron. Type B (20/5/2, 100 waiting) then gets min(35, 40, 25) = 25, so the loop breaks and 55
    /// is returned.
    /// </summary>
    public int GetMaxCount()
    {
        var woodVal = Player.Instance.Wood;
        var ironVal = Player.Instance.Iron;
        var silverVal = Player.Instance.Silver;
        var ret = 0;
        var allSoldiers = GetAllNeedTreat();
        for (int i = 0; i < allSoldiers.Count; i++)
        {
            _condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(allSoldiers[i].Sid).GetTreatCondition();
            var count = woodVal / _condition.wood;
            var temp = ironVal / _condition.iron;
            count = temp < count ? temp : count;
            // Silver is optional for treatment, so a zero silver cost is skipped rather than
            // divided by.
            if (_condition.silver != 0)
            {
                temp = silverVal / _condition.silver;
                count = temp < count ? temp : count;
            }
            // Takes at most the number waiting, so the leftover resources carry over to the next
            // soldier type.
            var source = count >= allSoldiers[i].Count ? allSoldiers[i].Count : count;
            woodVal -= _condition.wood * source;
            ironVal -= _condition.iron * source;
            silverVal -= _condition.silver * source;
            ret += source;
            if (source < allSoldiers[i].Count)
            {
                break;
            }
        }
        return ret;
    }

    private int GetAllTreatTime()
    {
        var ret = 0;
        var allSoldiers = GetAllNeedTreat();

        foreach (Soldier soldier in allSoldiers)
        {
            ret += BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTreatTime(soldier.Count);
        }

        return ret;
    }

    /// <summary>
    /// A time cost above 0 but at most 1 is raised to 1. The resource coin cost is then added and
    /// the sum truncated, so 0.4 and 2.7 give 1 + 2.7 = 3.
    /// </summary>
    public int GetImmediateCoin()
    {
        var ft = TimeQueue.CalculationTime2Coin(GetAllTreatTime());
        if (ft > 0 && ft <= 1)
        {
            ft = 1;
        }
        int ret = (int)(ft + GetCoinCost());
        return ret;
    }

    /// <summary>
    /// Totals the treatment cost of every waiting soldier as wood, iron and silver in slots 0, 1
    /// and 2.
    /// </summary>
    private int[] GetTreatRes()
    {
        var ret = new int[3];
        var allSoldiers = GetAllNeedTreat();
        foreach (var soldier in allSoldiers)
        {
            _condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTreatCondition();
            ret[0] += _condition.wood * soldier.Count;
            ret[1] += _condition.iron * soldier.Count;
            ret[2] += _condition.silver * soldier.Count;
        }
        return ret;
    }

    /// <summary>
    /// Passes the shortfall of each resource (required minus held) to the coin conversion; the
    /// value is negative when the player holds more than needed.
    /// </summary>
    private float GetCoinCost()
    {
        var source = GetTreatRes();
        return Condition.CalculationSource2Coin(source[0] - Player.Instance.Wood, source[1] - Player.Instance.Iron, source[2] - Player.Instance.Silver);
    }

    /// <summary>
    /// Same sum as GetTreatRes, but over a caller-supplied selection instead of all waiting
    /// soldiers.
    /// </summary>
    public int[] GetTreatResByDict(Dictionary<ushort, Soldier> dict)
    {
        var ret = new int[3];
        foreach (var soldier in dict.Values)
        {
            _condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTreatCondition();
            ret[0] += _condition.wood * soldier.Count;
            ret[1] += _condition.iron * soldier.Count;
            ret[2] += _condition.silver * soldier.Count;
        }
        return ret;
    }
        
    public int GetTimeByDict(Dictionary<ushort, Soldier> dict)
    {
        var ret = 0;
        foreach (var soldier in dict.Values)
        {
            ret += BaseConfig<Soldier, SoldierFactory>.GetConfig(soldier.Sid).GetTreatTime(soldier.Count);
        }
        return ret;
    }

    /// <summary>
    /// Adds the waiting counts to the counts of every entry in both treatment lists; freeTreatCount
    /// stays 0 as written.
    /// </summary>
    public int GetAllHospitalCount()
    {
        var ret = 0;
        var noTreatCount = 0;
        var treatingCount = 0;
        var freeTreatCount = 0;
        foreach (var item in _needMedicalDict)
        {
            noTreatCount += item.Value.Count;
        }
        if (HasTreat())
        {
            foreach (var info in _treatList)
            {
                treatingCount += info.GetCount();
            }
        }
        if (HasFreeTreat())
        {
            foreach (var info in _freeTreatList)
            {
                treatingCount += info.GetCount();
            }
        }
        ret = noTreatCount + treatingCount + freeTreatCount;
        return ret;
    }


    /// <summary>
    /// The beds a selection needs equal the sum of its soldier counts.
    /// </summary>
    public int GetNeedBedCountByDict(Dictionary<ushort, Soldier> dict)
    {
        var ret = 0;
        foreach (var soldier in dict.Values)
        {
            ret += soldier.Count;
        }
        return ret;

    }

    /// <summary>
    /// The player's indexer at 1, 2 and 3 is compared against the wood, iron and silver totals in
    /// that order. The tip is shown, and false returned, at the first shortfall.
    /// </summary>
    public bool SourceReached(Dictionary<ushort, Soldier> dict)
    {
        var player = Player.Instance;
        var treatRes = GetTreatResByDict(dict);
        for (int i = 0; i < treatRes.Length; ++i)
        {
            if (player[i + 1] < treatRes[i])
            {
                TipsCoontrol.Show(Language.Trans("##14036"));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A sid that is not waiting gets a fresh entity before the subtraction. The entry is removed
    /// only when its count lands exactly on zero.
    /// </summary>
    public void RemoveTreatSoldier(ushort sid,int count)
    {
        UnityEngine.Debug.LogFormat("从医院部队里移除正在治疗的部队:sid {0},count :{1}", sid,count);
        if (!_needMedicalDict.ContainsKey(sid)) 
        {
            _needMedicalDict[sid] = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
        }
        _needMedicalDict[sid].Count -= count;
        if(_needMedicalDict[sid].Count == 0)
        {
            _needMedicalDict.Remove(sid);
        }
    }

    public void UpdateBattalion(TreatmentInfo info)
    {
        foreach(var item in info.SoldiersList)
        {
            Player.Instance.BattalionMgr.UpdateSoldier(item.Sid, item.Count);
        }
    }

    /// <summary>
    /// The leading count is a single unsigned byte, so at most 255 entries are read. A duplicate
    /// sid in the stream makes Dictionary.Add throw.
    /// </summary>
    public void InitBytesRead(ByteArray data)
    {
        var len = data.ReadUInt8();
        _needMedicalDict.Clear();
        for (var i = 0; i < len; i++)
        {
            var sid = data.ReadUInt16();
            var soldier = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid).BytesRead(data);
            _needMedicalDict.Add(soldier.Sid, soldier);
            UnityEngine.Debug.LogFormat("序列化医院部队 sid is：{0} Count is：{1}", soldier.Sid, soldier.Count);
        }
    }

    /// <summary>
    /// A pushed snapshot holds every wounded soldier, including those already in treatment. So
    /// after replacing the dictionary, the soldiers in the active treatments are subtracted again,
    /// before the listeners are told.
    /// </summary>
    public void ReadHospitalData(ByteArray data)
    {
        _needMedicalDict.Clear();
        var len = data.ReadUInt8();
        for (var i = 0; i < len; i++)
        {
            var sid = data.ReadUInt16();
            var soldier = BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid).BytesRead(data);
            _needMedicalDict.Add(soldier.Sid, soldier);
            UnityEngine.Debug.LogFormat("推送的医院部队 sid is：{0} Count is：{1}", soldier.Sid, soldier.Count);
        }
        if (HasTreat())
        {
            foreach (var item in TreatInfo.SoldiersList)
            {
                RemoveTreatSoldier(item.Sid, item.Count);
            }
        }
        if (HasFreeTreat())
        {
            foreach (var item in FreeTreatInfo.SoldiersList)
            {
                RemoveTreatSoldier(item.Sid, item.Count);
            }
        }
        CMDCenter.DispatchCmd("Hospital_ReceiveMessages");
    }

    /// <summary>
    /// Running paid treatments; AddTreatInfo keeps it to one entry, and TreatInfo is null when it
    /// is empty.
    /// </summary>
    private List<TreatmentInfo> _treatList;
    public TreatmentInfo TreatInfo { get { return _treatList.Count > 0 ? _treatList[0] : null; } }
    public bool HasTreat()
    {
        return _treatList.Count > 0;
    }

    /// <summary>
    /// 治愈加载中增加速度值
    /// </summary>
    public void PropSpeed(TreatmentInfo info)
    {
        // Swaps in the updated info for the entry with the same Id, so a changed CompleteTime is
        // seen by the ServerTime check.
        for (int i = 0; i < _treatList.Count; i++)
        {
            if (info.Id == _treatList[i].Id)
            {
                _treatList[i] = info;
            }
        }
    }

    /// <summary>
    /// 治愈完成
    /// </summary>
    public void RemoveTreatInfo(TreatmentInfo info)
    {
        for (int i = 0; i < _treatList.Count; i++)
        {
            if (info.Id == _treatList[i].Id)
            {
                _treatList.Remove(info);
            }
        }
        CMDCenter.DispatchCmd("Treat_Complete");
    }

    /// <summary>
    /// 开始治愈指定部队
    /// </summary>
    public void AddTreatInfo(TreatmentInfo info)
    {
        // Clearing first leaves exactly one running treatment, the newly added one.
        _treatList.Clear();
        _treatList.Add(info);
        CMDCenter.DispatchCmd("Terat_Begin");
    }

    /// <summary>
    /// 治疗中的部队初始化
    /// </summary>
    public void InitBytesReadTreat(ByteArray data)
    {
        _treatList.Clear();
        // The count is read as a signed byte, so a negative value reads no entries.
        var len = data.ReadInt8();
        for(int i = 0;i<len;i++)
        {
            _treatList.Add(new TreatmentInfo().ReadByteInit(data));
        }
        // The subtraction only has effect if the waiting dictionary is already filled; a later
        // InitBytesRead clears it again.
        if (HasTreat())
        {
            foreach (var item in TreatInfo.SoldiersList)
            {
                RemoveTreatSoldier(item.Sid, item.Count);
            }
        }
    }



    /// <summary>
    /// 以下是免费的部队治疗数据处理
    /// </summary>
    private List<TreatmentInfo> _freeTreatList;
    /// <summary>
    /// Indexes the list directly with no empty check, so callers first test HasFreeTreat, as the
    /// methods here do.
    /// </summary>
    public TreatmentInfo FreeTreatInfo { get { return _freeTreatList[0]; } }
    public bool HasFreeTreat()
    {
        return _freeTreatList.Count > 0;
    }

    /// <summary>
    /// 免费治疗中的总兵力
    /// </summary>
    public int GetFreeTreatingCount()
    {
        var result = 0;
        if (HasFreeTreat())
        {
            foreach (var item in FreeTreatInfo.SoldiersList)
            {
                result += item.Count;
            }
        }
        return result;
    }

    private void RemoveFreeInfo(TreatmentInfo info)
    {
        if (_freeTreatList.Contains(info))
        {
            _freeTreatList.Remove(info);
        }
        CMDCenter.DispatchCmd("FreeTreat_Complete", info);
    }

    public void AddFreeInfo(TreatmentInfo info)
    {
        // Like AddTreatInfo, this leaves exactly one free treatment, and the info is passed along
        // with the dispatched command.
        _freeTreatList.Clear();
        _freeTreatList.Add(info);
        CMDCenter.DispatchCmd("FreeTreat_Begin", info);
    }

    /// <summary>
    /// 免费治疗中的部队初始化
    /// </summary>
    public void InitBytesReadFreeTreat(ByteArray data)
    {
        _freeTreatList.Clear();
        var len = data.ReadInt8();
        for (int i = 0; i < len; i++)
        {
            _freeTreatList.Add(new TreatmentInfo().ReadByteInit(data));
        }
        if (HasFreeTreat())
        {
            // Only the first free treatment's soldiers are subtracted from the waiting counts.
            foreach (var item in FreeTreatInfo.SoldiersList)
            {
                RemoveTreatSoldier(item.Sid, item.Count);
            }
        }
    }

    public HospitalManager()
    {
        _needMedicalDict = new Dictionary<ushort, Soldier>();
        _treatList = new List<TreatmentInfo>();
        _freeTreatList = new List<TreatmentInfo>();
        // Subscribes to ServerTime so HandlerCmd can check completion deadlines.
        this.RegistCmd("ServerTime");
    }

    public void Reset()
    {
        _needMedicalDict.Clear();
        _treatList.Clear();
        _freeTreatList.Clear();
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "ServerTime":
                {
                    // A treatment counts as finished only once the server time is strictly past
                    // its CompleteTime.
                    int curTime = ServerDateSync.Instance.ServerUTC;
                    for (int i = 0; i < _treatList.Count; i++)
                    {
                        if (curTime > _treatList[i].CompleteTime)
                        {
                            var info = _treatList[i];
                            // The server is notified before the local entry is removed and the
                            // completion command is dispatched.
                            new RqtMedicalCompleteNotify(info).Exec();
                            RemoveTreatInfo(info);
                        }
                    }

                    for (int i = 0; i < _freeTreatList.Count; i++)
                    {
                        if (curTime > _freeTreatList[i].CompleteTime)
                        {
                            var info = _freeTreatList[i];
                            new RqtFreeMedicalCompleteNotify(info).Exec();
                            RemoveFreeInfo(info);
                        }
                    }
                }
                break;
        }
    }
}
