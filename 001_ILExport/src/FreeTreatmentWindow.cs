/*
 * Runs the free medical treatment window. It lists wounded soldier types as BedItem rows, lets the
 * player split the legion's free bed capacity among them, and sends the chosen counts as a
 * treatment request. UpdateItem rebuilds everything from the HospitalManager and is rerun on
 * treatment, login and hospital push commands. While a free treatment is active the rows are
 * read-only; otherwise they are editable and report back through DynamicUpdate, which edits datas
 * for Onclick_Treatment to read. ServerTime commands drive the progress bar and countdown during
 * treatment.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;
/// <summary>
/// 免费医疗治疗界面
/// </summary>
public class FreeTreatmentWindow : UIWindow
{
    [SerializeField]
    private Transform itemTf = null;
    [SerializeField]
    private UIButton treatmentBtn = null;
    [SerializeField]
    private GameObject tipObj = null;
    [SerializeField]
    private ProgressBar treatProgress = null;
    [SerializeField]
    private Text freeBedTxt = null;
    [SerializeField]
    private Text treatTimeTxt = null;

    /// <summary>
    /// Maps each Sid to a fresh Soldier entity whose Count is the amount picked for free treatment.
    /// It is filled only in the editable mode.
    /// </summary>
    private Dictionary<ushort, Soldier> datas = new Dictionary<ushort, Soldier>();
    public List<BedItem> bedItems = new List<BedItem>();

    /// <summary>
    /// Free bed capacity from the legion's technology, read once in Start.
    /// </summary>
    private int _maxCount = 0;
    private int _useCount = 0;

    private Building buildingData;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        tipObj.SetActive(false);
        treatTimeTxt.enabled = false;
    }

    protected override void Start()
    {
        this.RegistCmd("ServerTime");
        this.RegistCmd("Terat_Begin");
        this.RegistCmd("FreeTreat_Begin");
        this.RegistCmd("FreeTreat_Complete");
        this.RegistCmd("Hospital_ReceiveMessages");
        treatmentBtn.onClick.AddListener(Onclick_Treatment);
        // Must be read before UpdateItem, which uses it to split capacity.
        _maxCount = Player.Instance.LegionMgr.Self.TechMgr.GetLegionFreeCount();
        Debug.LogFormat("max  is :{0}", _maxCount);
        UpdateItem();
    }

    private void Onclick_Treatment()
    {
        List<Soldier> soldiers = new List<Soldier>();
        // Only types with a chosen count above 0 go into the request.
        foreach (var soldier in datas.Values)
        {
            if (soldier.Count > 0)
            {
                soldiers.Add(soldier);
            }
        }
        RqtFreeMedicalTroops rqt = new RqtFreeMedicalTroops(soldiers);
        rqt.Exec();
    }

    private void UpdateItem()
    {
        ClearViews();
        bedItems.Clear();
        datas.Clear();
        HospitalManager hospitalManager = Player.Instance.HospitalMgr;
        freeBedTxt.text = Language.Trans("##14074", hospitalManager.GetFreeTreatingCount(), _maxCount);
        BedItem bedItem = null;
        var needMedical = hospitalManager.NeedMedical;
        bool isHas = Player.Instance.HospitalMgr.HasFreeTreat();
        treatmentBtn.SetGray(!isHas, true);
        treatmentBtn.interactable = isHas;
        // While a free treatment runs, rows are read-only. Each treated type shows its treated
        // count out of treated plus still-wounded, and its Sid is taken out of needMedical so the
        // later loop does not list it twice. Remaining wounded types get a row at 0.
        if (isHas)
        {
            treatProgress.Percent = 0;
            List<Soldier> souderList = hospitalManager.FreeTreatInfo.SoldiersList;
            for (int i = 0; i < souderList.Count; i++)
            {
                int soldierTreatCount = souderList[i].Count;
                if (needMedical.ContainsKey(souderList[i].Sid))
                {
                    // 计算需要治疗的士兵总数
                    int totalTreatCount = souderList[i].Count + needMedical[souderList[i].Sid].Count;
                    // 需要治疗的士兵剔除正在治疗的士兵
                    needMedical.Remove(souderList[i].Sid);
                    bedItem = BedItem.Create(souderList[i], itemTf, soldierTreatCount, totalTreatCount);
                    bedItem.IsTreating = true;
                    bedItems.Add(bedItem);
                }
                else
                {
                    bedItem = BedItem.Create(souderList[i], itemTf, soldierTreatCount, soldierTreatCount);
                    bedItem.IsTreating = true;
                    bedItems.Add(bedItem);
                }
            }
            // 可治疗的士兵
            foreach (var item in needMedical.Values)
            {
                bedItem = BedItem.Create(item, itemTf, 0, item.Count);
                bedItem.IsTreating = false;
                bedItems.Add(bedItem);
            }
            // datas is empty in this branch, so this call returns at once.
            DynamicUpdate(bedItem.Pair);
        }
        else
        {
            List<Soldier> souderList = hospitalManager.GetAllNeedTreat();
            if (needMedical.Count > 0)
            {
                // Capacity is handed out greedily in dictionary order. With 100 free beds and
                // types of 60 and 70, the first gets 60, the second 40, and any later ones 0.
                int maxCount = _maxCount;
                foreach (var item in needMedical.Values)
                {
                    int count = 0;
                    if (maxCount > 0)
                    {
                        count = maxCount > item.Count ? item.Count : maxCount;
                        maxCount -= count;
                    }
                    // Each row reports slider changes to DynamicUpdate, which writes the count
                    // into the matching datas entry.
                    bedItem = BedItem.Create(item, itemTf, DynamicUpdate, count);
                    bedItems.Add(bedItem);
                    Soldier soldier = BaseConfig<Soldier, SoldierFactory>.CreateEntity(item.Sid);
                    soldier.Count = count;
                    datas.Add(soldier.Sid, soldier);
                }
                DynamicUpdate(bedItem.Pair);
            }
        }
        // The tip shows only when nothing is being treated and no one needs treatment.
        tipObj.SetActive(!Player.Instance.HospitalMgr.HasFreeTreat() && needMedical.Count == 0);
    }

    private void ClearViews()
    {
        int count = itemTf.childCount;
        // Iterates from the last child down; Destroy is deferred until the end of the frame.
        for (int i = count - 1; i >= 0; i--)
        {
            Destroy(itemTf.GetChild(i).gameObject);
        }
        treatProgress.Percent = 0;
        _useCount = 0;
        treatProgress.Percent = (float)_useCount / (float)_maxCount;
        freeBedTxt.text = Language.Trans("##14074", _useCount, _maxCount);
        Debug.LogFormat("免费医疗界面清空:{0}====={1}", _useCount, _maxCount);
    }

    private void DynamicUpdate(Pair<ushort, int> pair)
    {
        if (!datas.ContainsKey(pair.Key))
            return;

        datas[pair.Key].Count = pair.Value;
        HospitalManager hospitalManager = Player.Instance.HospitalMgr;
        // The bed need is recomputed over all of datas, not only the changed row.
        _useCount = hospitalManager.GetNeedBedCountByDict(datas);
        // The button is enabled only when 0 < beds used ≤ capacity. Using 120 of 100, or 0, grays
        // it out.
        bool isTreating = _useCount <= 0 || _useCount > _maxCount;
        treatmentBtn.SetGray(isTreating, false);
        treatmentBtn.interactable = !isTreating;
        treatProgress.Percent = (float)_useCount / (float)_maxCount;
        freeBedTxt.text = Language.Trans("##14074", _useCount, _maxCount);
        Debug.LogFormat("跟新键值对:{0}====={1}", _useCount, _maxCount);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "PlayerLogin")
        {
            UpdateItem();
        }
        else if (cmd == "FreeTreat_Begin")
        {
            Debug.LogFormat("======免费医疗开始=======");
            UpdateItem();
        }
        else if (cmd == "Terat_Begin")
        {
            UpdateItem();
        }
        else if (cmd == "FreeTreat_Complete")
        {
            Debug.LogFormat("======免费医疗完成=======");
            UpdateItem();
        }
        else if (cmd == "ServerTime")
        {
            bool isHas = Player.Instance.HospitalMgr.HasFreeTreat();
            if (isHas)
            {
                TreatmentInfo treatmentInfo = Player.Instance.HospitalMgr.FreeTreatInfo;
                // Progress is the elapsed share of the total: 30 s left of 120 gives 1 - 0.25 =
                // 0.75.
                treatProgress.Percent = 1 - ((float)treatmentInfo.GetRemainingtime() / (float)treatmentInfo.TotalTime);
                treatTimeTxt.text = Number2StringUtils.Number2Time(treatmentInfo.GetRemainingtime());
            }
            treatTimeTxt.enabled = isHas;
        }
        else if (cmd == "Hospital_ReceiveMessages")
        {
            Debug.LogFormat("收到医疗推送 刷新数据");
            UpdateItem();
        }

    }

    public void SetBuildingData(Building data)
    {
        this.buildingData = data;
    }
}
