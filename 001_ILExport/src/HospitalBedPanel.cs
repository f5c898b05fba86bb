/*
 * Shows the hospital's bed usage and lets the player choose how many wounded soldiers to treat,
 * what it costs, and how to start, speed up or finish treatment. OnEnable refreshes only the usage
 * bar, while Start registers for server commands, wires the buttons and calls UpdateBedUI.
 * UpdateBedUI rebuilds every row from HospitalMgr. With treatment running it shows treating and
 * waiting soldiers; otherwise it fills `datas` with a chosen count per soldier id.
 * DynamicUpdateText is called by rows when a count changes; it writes into `datas` and recomputes
 * resource and time totals from it. Most commands rebuild the whole panel.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 医院床位面板
/// </summary>
public class HospitalBedPanel : CmdComponent
{
    /// <summary>
    /// bedObj
    /// </summary>
    [SerializeField]
    GameObject bedObj = null;

    /// <summary>
    /// 床位进度条
    /// </summary>
    [SerializeField]
    ProgressBar bedProgress = null;

    /// <summary>
    /// 床位进度条文本
    /// </summary>
    [SerializeField]
    Text bedProgressTxt = null;

    /// <summary>
    /// 医疗预览节点
    /// </summary>
    [SerializeField]
    Transform itemTf = null;

    /// <summary>
    /// 生成治疗申请按钮
    /// </summary>
    [SerializeField]
    UIButton freeTreatmentBtn = null;

    /// <summary>
    /// 立即治疗按钮
    /// </summary>
    [SerializeField]
    UIButton nowTreatmentBtn = null;

    /// <summary>
    /// 立即治疗黄金花费文本
    /// </summary>
    [SerializeField]
    RichText goldTxt = null;

    /// <summary>
    /// 开始治疗按钮
    /// </summary>
    [SerializeField]
    UIButton treatmentBtn = null;

    /// <summary>
    /// 治疗所需资源文本
    /// </summary>
    [SerializeField]
    List<Text> sourceTxt = null;

    /// <summary>
    /// 资源选择按钮组
    /// </summary>
    [SerializeField]
    Buttongroup sourceGroup = null;

    /// <summary>
    /// 总时长
    /// </summary>
    [SerializeField]
    Text timeTxt = null;

    /// <summary>
    /// 医院无土兵提示界面
    /// </summary>
    [SerializeField]
    GameObject tipObj = null;

    /// <summary>
    /// 治疗效果面板
    /// </summary>
    [SerializeField]
    GameObject treatmentObj = null;

    /// <summary>
    /// 黄金加速按钮
    /// </summary>
    [SerializeField]
    UIButton goldBtn = null;

    /// <summary>
    /// 加速花费文本
    /// </summary>
    [SerializeField]
    RichText goldCostTxt = null;

    /// <summary>
    /// 使用加速钥匙按钮
    /// </summary>
    [SerializeField]
    UIButton addSpeedBtn = null;

    /// <summary>
    /// 治疗进度条
    /// </summary>
    [SerializeField]
    ProgressBar treatProgress = null;

    /// <summary>
    /// 治疗进度文本
    /// </summary>
    [SerializeField]
    Text treatTxt = null;

    /// <summary>
    /// 建筑数据
    /// </summary>
    Building buildingData;

    /// <summary>
    /// 创建请求列表,根据需求去列表数据
    /// </summary>
    Dictionary<ushort, Soldier> datas = new Dictionary<ushort, Soldier>();
    /// <summary>
    /// Rows created by the last UpdateBedUI; cleared and refilled on every rebuild.
    /// </summary>
    public List<BedItem> bedItems = new List<BedItem>();

    /// <summary>
    /// 医院当前床位使用数量
    /// </summary>
    int _bedUsedCount = 0;
    /// <summary>
    /// Bed capacity from GetHospitalLevelCount; the denominator of the usage bar, refreshed in
    /// OnEnable and UpdateBedUI.
    /// </summary>
    int hospitalBedCount;

    /// <summary>
    /// Runs on every activation, unlike Start, so the usage bar is current each time the panel is
    /// shown again.
    /// </summary>
    void OnEnable()
    {
        HospitalManager hospital = Player.Instance.HospitalMgr;
        hospitalBedCount = hospital.GetHospitalLevelCount();
        _bedUsedCount = hospital.GetAllHospitalCount();
        // Example: 30 beds used of 120 gives a bar of 0.25.
        bedProgress.Percent = (float)_bedUsedCount / (float)hospitalBedCount;
        bedProgressTxt.text = Language.Trans("##14035", _bedUsedCount, hospitalBedCount);
    }

    void Start()
    {
        //监听玩家推送通道
        this.RegistCmd("ServerTime");
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Player_SourceChanged");
        this.RegistCmd("Terat_Begin");
        this.RegistCmd("FreeTreat_Begin");
        this.RegistCmd("Treat_Complete");
        this.RegistCmd("Treat_ImmediateComplete");
        this.RegistCmd("Hospital_ReceiveMessages");
        nowTreatmentBtn.onClick.AddListener(Onclick_NowTreatment);
        treatmentBtn.onClick.AddListener(Onclick_Treatment);
        goldBtn.onClick.AddListener(Onclick_GoldAddSpeed);
        addSpeedBtn.onClick.AddListener(Onclick_AddSpeed);
        sourceGroup.listener = SourceClick;
        // Hidden here; UpdateBedUI then shows it only when there is nothing to treat.
        tipObj.SetActive(false);
        UpdateBedUI();
    }

    /// <summary>
    /// 打开资源购买界面
    /// </summary>
    void SourceClick(RadioButton btn)
    {
        // The button Index is 1-based and matches the Player indexer, while the cost array is
        // 0-based. Index 2 compares needSourece[1] with Player.Instance[2], the same pairing
        // DynamicUpdateText uses.
        if (btn == null)
            return;
        sourceGroup.UnSelectBtn();
        int[] needSourece = Player.Instance.HospitalMgr.GetTreatResByDict(datas);
        if (needSourece[btn.Index - 1] > Player.Instance[btn.Index])
        {
            // When the player is short, the window is also given the amount the current selection
            // needs.
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, btn.Index, needSourece[btn.Index - 1]);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, btn.Index);
        }
    }


    /// <summary>
    /// 前往军团大厅
    /// </summary>
    void Onclick_Free()
    {
        // A missing legion or an id of 0 or below shows a tip; otherwise the map opens at the
        // legion hall coordinates.
        LegionSelf mineLegion = Player.Instance.LegionMgr.Self;
        if (mineLegion == null || mineLegion.Id <= 0)
        {
            TipsCoontrol.Show(Language.Trans("##14027"), ColorCC.orangeColor);
            return;
        }
        MapManager.Instance.EnterMap(mineLegion.HallX, mineLegion.HallY, false);
    }

    /// <summary>
    /// 开始治疗
    /// </summary>
    void Onclick_Treatment()
    {
        // Only soldier types with a chosen count above zero are sent. If every count is zero,
        // nothing is requested, and SourceReached is checked against all of `datas`.
        List<Soldier> Treatments = new List<Soldier>();
        foreach (Soldier v in datas.Values)
        {
            if (v.Count > 0)
            {
                Treatments.Add(v);
            }
        }
        if (Treatments.Count > 0)
        {
            if (Player.Instance.HospitalMgr.SourceReached(datas))
            {
                RqtMedicalTroops req = new RqtMedicalTroops(Treatments);
                req.Exec();
            }
        }
    }

    /// <summary>
    /// 立即治疗
    /// </summary>
    void Onclick_NowTreatment()
    {
        // Uses every soldier the manager reports as needing treatment, not the counts chosen in
        // `datas`. A request is sent only if the gold check passes.
        HospitalManager hospital = Player.Instance.HospitalMgr;
        List<Soldier> soliders = hospital.GetAllNeedTreat();
        if (soliders.Count > 0)
        {
            if (PrompTools.CheckCoin(hospital.GetImmediateCoin()))
            {
                RqtCoinTreateSoldier request = new RqtCoinTreateSoldier(soliders);
                request.Exec();
            }
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##14042"), ColorCC.orangeColor);
        }
    }

    /// <summary>
    /// 更新床位UI
    /// </summary>
    void UpdateBedUI()
    {
        // ClearViews destroys the old rows and zeroes the texts first. Clearing `datas` afterwards
        // means DynamicUpdateText only sees entries added by this rebuild.
        ClearViews();
        bedItems.Clear();
        datas.Clear();
        treatmentObj.SetActive(false);
        bedObj.SetActive(true);
        HospitalManager hospital = Player.Instance.HospitalMgr;
        hospitalBedCount = hospital.GetHospitalLevelCount();
        goldTxt.text = Language.Trans("##14051", hospital.GetImmediateCoin());
        BedItem bedItem = null;
        // needMedical is the copy that NeedMedical builds on each read; the Remove calls below change
        // only that copy, so the manager keeps the entries merged into treating rows.
        Dictionary<ushort, Soldier> needMedical = hospital.NeedMedical;
        // Treatment in progress: the selection view is hidden, rows are read-only and `datas`
        // stays empty.
        if (Player.Instance.HospitalMgr.HasTreat())
        {
            bedObj.SetActive(false);
            treatmentObj.SetActive(true);
            treatProgress.Percent = 0f;
            List<Soldier> lists = hospital.TreatInfo.SoldiersList;
            for (int i = 0; i < lists.Count; i++)
            {
                int curCount = lists[i].Count;
                //治疗队列政中的的士兵是否存在指挥官申请队列中的sid
                if (needMedical.ContainsKey(lists[i].Sid))
                {
                    // Example: 5 of a soldier id are being treated and 8 more are waiting. The row
                    // shows 5 of 13, and the id is removed so the waiting loop below does not list
                    // it again.
                    int needCount = lists[i].Count + needMedical[lists[i].Sid].Count;
                    needMedical.Remove(lists[i].Sid);
                    bedItem = BedItem.Create(lists[i], itemTf, curCount, needCount);
                    bedItem.IsTreating = true;
                    bedItems.Add(bedItem);
                }
                else
                {
                    bedItem = BedItem.Create(lists[i], itemTf, curCount, curCount);
                    bedItem.IsTreating = true;
                    bedItems.Add(bedItem);
                }
            }
            // Waiting soldiers whose id has no treating row get a row with 0 in treatment.
            foreach (Soldier item in needMedical.Values)
            {
                bedItem = BedItem.Create(item, itemTf, 0, item.Count);
                bedItem.IsTreating = false;
                bedItems.Add(bedItem);
            }
            TreatmentInfo info = Player.Instance.HospitalMgr.TreatInfo;
            // Example: TotalTime 100 and 25 seconds remaining gives 0.75.
            treatProgress.Percent = 1.0f - (float)info.GetRemainingtime() / info.TotalTime;
            treatTxt.text = Language.Trans("##14033", Number2StringUtils.Number2Time(info.GetRemainingtime()));
            goldCostTxt.text = Language.Trans("##14051", info.GetAccelerateCoin());
        }
        else
        {
            if (needMedical.Count > 0)
            {
                // GetMaxCount is a budget shared out in dictionary order. With a budget of 10 and
                // waiting counts 6 and 7, the rows start at 6 and 4, and any later rows start at
                // 0.
                int bedMaxCount = Player.Instance.HospitalMgr.GetMaxCount();
                foreach (Soldier v in needMedical.Values)
                {
                    int _count = 0;
                    if (bedMaxCount > 0)
                    {
                        _count = bedMaxCount > v.Count ? v.Count : bedMaxCount;
                        bedMaxCount -= _count;
                    }
                    // Passing DynamicUpdateText lets the row report count changes back to `datas`.
                    bedItem = BedItem.Create(v, itemTf, DynamicUpdateText, _count);
                    bedItems.Add(bedItem);

                    // `datas` holds a new entity per id with the chosen count, separate from the
                    // soldier shown in the row. Ids are unique because they come from dictionary
                    // keys, so Add cannot hit a duplicate.
                    Soldier SCount1 = BaseConfig<Soldier, SoldierFactory>.CreateEntity(v.Sid);
                    SCount1.Count = _count;
                    datas.Add(SCount1.Sid, SCount1);
                }
            }
        }
        // bedItem is the last row created. Its pair triggers one recomputation of totals over all
        // of `datas`. In the treating branch `datas` is empty, so the call returns at once.
        if (bedItem != null)
        {
            DynamicUpdateText(bedItem.Pair);
        }
        _bedUsedCount = hospital.GetAllHospitalCount();
        bedProgress.Percent = (float)_bedUsedCount / (float)hospitalBedCount;
        bedProgressTxt.text = Language.Trans("##14035", _bedUsedCount, hospitalBedCount);

        // The tip appears and the immediate button is greyed only when no treatment is running and
        // no soldier is waiting.
        bool isShowTip = !Player.Instance.HospitalMgr.HasTreat() && !(needMedical.Count > 0);
        tipObj.SetActive(isShowTip);
        nowTreatmentBtn.SetGray(isShowTip, false);
    }

    /// <summary>
    /// 动态刷新治疗所需参数
    /// </summary>
    void DynamicUpdateText(Pair<ushort, int> pair)
    {
        Debug.LogFormat("pair key {0},pair value {1}", pair.Key, pair.Value);
        // Pairs for ids that are not in `datas`, such as those from treating rows, are ignored.
        if(!datas.ContainsKey(pair.Key)) { 
            return;
        }
        datas[(ushort)pair.Key].Count = pair.Value;
        HospitalManager hospital = Player.Instance.HospitalMgr;
        int[] needSourece = hospital.GetTreatResByDict(datas);
        // Cost slot i belongs to resource i + 1. A cost shows red when it exceeds what the player
        // holds and white otherwise.
        for (int i = 0; i < needSourece.Length; i++)
        {
            if (needSourece[i] > Player.Instance[i + 1])
            {
                sourceTxt[i].text = Number2StringUtils.Number2String(needSourece[i]);
                sourceTxt[i].color = ColorCC.RED;
            }
            else
            {
                sourceTxt[i].text = Number2StringUtils.Number2String(needSourece[i]);
                sourceTxt[i].color = ColorCC.WHITE;
            }
        }
        Debug.LogFormat("需要消耗的资源：木材：{0}，铁矿：{1}，银币：{2}", needSourece[0], needSourece[1], needSourece[2]);
        // Total duration for the counts currently in `datas`.
        timeTxt.text = Number2StringUtils.Number2Time(hospital.GetTimeByDict(datas));

    }

    /// <summary>
    /// Sends a gold speed-up for the running treatment if the current speed-up price passes the
    /// coin check.
    /// </summary>
    void Onclick_GoldAddSpeed()
    {
        TreatmentInfo info = Player.Instance.HospitalMgr.TreatInfo;
        if (PrompTools.CheckCoin(info.GetAccelerateCoin()))
        {
            RqtCoinAccelerationTreatSoldier request = new RqtCoinAccelerationTreatSoldier(info);
            request.Exec();
        }
    }

    /// <summary>
    /// Opens the speed-up item window for the running treatment.
    /// </summary>
    void Onclick_AddSpeed()
    {
        TreatmentInfo info = Player.Instance.HospitalMgr.TreatInfo;
        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, info);
    }

    /// <summary>
    /// Removes every row under itemTf and zeroes the usage bar, costs, time and gold text. The bar
    /// uses the previous capacity, and UpdateBedUI sets the real values afterwards.
    /// </summary>
    void ClearViews()
    {
        UIUtils.ClearAll(itemTf);
        _bedUsedCount = 0;
        bedProgress.Percent = (float)_bedUsedCount / (float)hospitalBedCount;
        bedProgressTxt.text = Language.Trans("##14035", _bedUsedCount, hospitalBedCount);
        for (int i = 0; i < 3; i++)
        {
            sourceTxt[i].text = Number2StringUtils.Number2String(0);
            sourceTxt[i].color = ColorCC.WHITE;
        }
        timeTxt.text = Number2StringUtils.Number2Time(0);
        goldTxt.text = Language.Trans("##14051", 0);
        Debug.Log("=================医院清空了===============");
    }

    /// <summary>
    /// 处理指令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Every command except ServerTime rebuilds the panel, which resets chosen counts to their
        // defaults. ServerTime only updates the treatment progress, remaining time and speed-up
        // cost, so a selection survives clock ticks.
        if (cmd == "PlayerLogin")
        {
            UpdateBedUI();
        }
        else if (cmd == "Terat_Begin")
        {
            Debug.LogFormat("====开始====");
            UpdateBedUI();
        }
        else if (cmd == "Treat_Complete")
        {
            Debug.LogFormat("====完成====");
            UpdateBedUI();
        }
        else if (cmd == "Treat_ImmediateComplete")
        {
            Debug.LogFormat("====立即完成====");
            UpdateBedUI();
        }
        else if (cmd == "ServerTime")
        {
            if (Player.Instance.HospitalMgr.HasTreat())
            {
                TreatmentInfo info = Player.Instance.HospitalMgr.TreatInfo;
                treatProgress.Percent = 1.0f - (float)info.GetRemainingtime() / info.TotalTime;
                treatTxt.text = Language.Trans("##14033", Number2StringUtils.Number2Time(info.GetRemainingtime()));
                goldCostTxt.text = Language.Trans("##14051", info.GetAccelerateCoin());
            }
        }
        else if (cmd == "Hospital_ReceiveMessages")
        {
            Debug.LogFormat("收到医疗推送 刷新数据");
            UpdateBedUI();
        }
        else if (cmd == "FreeTreat_Begin")
        {
            UpdateBedUI();
        }
        else if (cmd == "Player_SourceChanged")
        {
            Debug.LogFormat("收到资源更新 刷新数据");
            UpdateBedUI();
        }
    }
    /// <summary>
    /// Stores the building given by the caller.
    /// </summary>
    public void SetBuildingData(Building data)
    {
        this.buildingData = data;
    }
    /// <summary>
    /// Loads the panel prefab synchronously and parents it without keeping world position. Making
    /// it the first sibling draws it beneath later siblings.
    /// </summary>
    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject g = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/HospitalBedPanel.prefab");
        g.transform.SetParent(parent, false);
        g.transform.SetAsFirstSibling();
        return g;
    }
}
