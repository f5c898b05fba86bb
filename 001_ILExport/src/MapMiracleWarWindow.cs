/*
 * A window with two tabs for a map miracle war: a battle log built from MapMiracleManager's war
 * info, and a points ranking built from its occupy integral data. Both lists are filled in
 * response to the Map_MiracleWarInfo and Map_GetIntegral commands registered in Awake. The log is
 * also rebuilt whenever its tab is chosen. SetInitParams must supply the MapDataSpecial before
 * Start, which compares its TargetId against the known miracles. Log rows share a single
 * highlighted selection through ChooseItem.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapMiracleWarWindow : UIWindow
{
    #region  UI
    [SerializeField]
    protected Text attackName = null;
    [SerializeField]
    protected Text defenseName = null;
    [SerializeField]
    protected ScrollRect scrollRect = null;
     [SerializeField]
    protected Buttongroup buttongroup = null;
    [SerializeField]
    protected GameObject warInfo = null;
    [SerializeField]
    protected GameObject integralRank = null;
    [SerializeField]
    protected ScrollRect rankView = null;
    [SerializeField]
    protected Image tip = null;
    [SerializeField]
    protected Image warTip = null;
    #endregion


    /// <summary>
    /// Rows now in the log view, kept so that UpdateWarInfo can destroy them and ChooseItem can
    /// clear their highlight.
    /// </summary>
    private List<MiracleWarItem> miracleList = new List<MiracleWarItem>();


    private MapDataSpecial data;
    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(() => { Close(); });
        ExtensionICmdReceiver.RegistCmd(this, "Map_MiracleWarInfo");
        ExtensionICmdReceiver.RegistCmd(this, "Map_GetIntegral");
    }

    protected override void Start()
    {
        attackName.text = Language.Trans("##10128");
        defenseName.text = Language.Trans("##10129");
        integralRank.gameObject.SetActive(false);
        warInfo.gameObject.SetActive(true);
        // The tip ends up visible unless some miracle entry has an SID equal to the target. An
        // empty list never enters the loop, which is why it gets its own check.
        if (MapMiracleManager.Instance.GetMiracleInfo().Count == 0)
        {
            tip.gameObject.SetActive(true);
        }
        foreach (var item in MapMiracleManager.Instance.GetMiracleInfo())
        {
            if (item.SID == data.TargetId)
            {
                tip.gameObject.SetActive(false);
                break;
            }
            else
            {
                tip.gameObject.SetActive(true);
            }
        }
        buttongroup.SetSelectBtn(0);
    }

    /// <summary>
    /// Earlier rows are removed before the current log is added, so each call shows one copy of
    /// the log.
    /// </summary>
    private void UpdateWarInfo()
    {
        foreach (var old in miracleList)
        {
            Destroy(old.gameObject);
        }
        miracleList.Clear();
        // Flips for each row to stripe the backgrounds: rows 0, 2 and 4 show theirs, and rows 1, 3
        // and 5 hide theirs.
        bool a = true;
        foreach (var item in MapMiracleManager.Instance.GetWarInfo())
        {
            MiracleWarItem miracleWarItem = MiracleWarItem.Create(item, ChooseItem,data);
            miracleWarItem.transform.SetParent(scrollRect.content.transform, false);
            miracleWarItem.bg.gameObject.SetActive(a);
            a = !a;
            miracleList.Add(miracleWarItem);
        }
        warTip.gameObject.SetActive(false);
        if (MapMiracleManager.Instance.GetWarInfo().Count == 0)
        {
                 warTip.gameObject.SetActive(true);            
        }
        // Forces the content to resize to the new rows at once instead of waiting for the next
        // layout pass.
        scrollRect.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical() ;
    }

    #region CMD
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Map_MiracleWarInfo")
        {
            UpdateWarInfo();
        }
        else if (cmd == "Map_GetIntegral")
        {
            UpdateRankInfo();
        }    
    }
    #endregion

    /// <summary>
    /// 更新排名信息
    /// </summary>
    private void UpdateRankInfo()
    {
        List<MapMiracleOccupyIntegralData> rankData = MapMiracleManager.Instance.GetOccupyIntegralInfo();
        for (byte i = 0; i < rankData.Count; i++)
        {
            // Rows are only appended here, and entries keep the order of the list the manager
            // returns.
            IntegralRankItem integralRankItem = IntegralRankItem.Create(rankData[i], i);
            integralRankItem.transform.SetParent(rankView.content.transform, false);
        }
    }

    /// <summary>
    /// 切换到排行按钮
    /// </summary>
    public void OnClickRank()
    {
        warInfo.SetActive(false);
        integralRank.SetActive(true);
        // The empty-log tip belongs to the log tab, so it is hidden while the ranking shows.
        // OnClickWarInfo brings it back through UpdateWarInfo.
        warTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换到战斗信息
    /// </summary>
    public void OnClickWarInfo()
    {
        warInfo.SetActive(true);
        integralRank.SetActive(false);
        UpdateWarInfo();
    }
    
    #region MyRegion
    private void ChooseItem(MiracleWarItem item)
    {
        // Clears every row first, so only the clicked row stays active.
        foreach (var Item in miracleList)
        {
            Item.IsAvtive = false;
        }
        item.IsAvtive = true;
    }
        #endregion

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as MapDataSpecial;
    }
}
