/*
 * Lists tent treatments from TentMgr as rows and lets the player finish all of them with gold.
 * Start records the scroll area and bottom bar sizes before registering for two tent commands and
 * building the list. Clicking a row calls TentCallBack, which opens, moves or closes one shared
 * pop-up row below the clicked row and slides the bottom bar with DOTween. Both commands rebuild
 * the list through UpdateUI.
 */
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 医院帐篷界面
/// </summary>
public class HospitalTentPanel : CmdComponent
{
    /// <summary>
    /// 容器面板RectTransform
    /// </summary>
    [SerializeField]
    Transform itemTf = null;

    /// <summary>
    /// 黄金按钮
    /// </summary>
    [SerializeField]
    UIButton goldBtn = null;

    /// <summary>
    /// 治疗黄金文本
    /// </summary>
    [SerializeField]
    RichText goldTxt = null;

    /// <summary>
    /// 无帐篷信息文本提示占位
    /// </summary>
    [SerializeField]
    GameObject tipObj = null;

    /// <summary>
    /// 内部填充
    /// </summary>
    [SerializeField]
    ContentSizeFitter fitter = null;

    /// <summary>
    /// 内部垂直布局
    /// </summary>
    [SerializeField]
    VerticalLayoutGroup vGroup = null;

    /// <summary>
    /// ScrollRect
    /// </summary>
    [SerializeField]
    ScrollRect _uiScrollRect = null;

    /// <summary>
    /// ScrollRect下面的bottom RectTransform
    /// </summary>
    [SerializeField]
    RectTransform _bottomObj = null;

    /// <summary>
    /// 屏幕宽
    /// </summary>
    float _uiScrollRectInitwidth = 0;
    
    /// <summary>
    /// 屏幕高
    /// </summary>
    float _uiScrollRectInitHight = 0;

    /// <summary>
    /// buttom高度
    /// </summary>
    float _uiBottomInitHight = 0;

    /// <summary>
    /// 需要花费的黄金
    /// </summary>
    int needCostGoldCount = 0;
    
    /// <summary>
    /// 上一个脚本相关参数
    /// </summary>
    TentItem LastTentItem = null;
    
    /// <summary>
    /// 弹出项脚本相关参数
    /// </summary>
    TentPopItem tentPopItem = null;
    
    /// <summary>
    /// 建筑物ui数据
    /// </summary>
    Building buildingData;

    /// <summary>
    /// The recorded sizes are the baseline that BottomUp and BottomDown restore.
    /// </summary>
    void Start()
    {
        //此处代码是控制物体动画效果参数
        RectTransform rectTrans = _uiScrollRect.transform as RectTransform;
        _uiScrollRectInitwidth = rectTrans.rect.width;
        _uiScrollRectInitHight = rectTrans.rect.height;
        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight);
        _uiBottomInitHight = _bottomObj.rect.height;
        Debug.LogFormat("初始宽度：{0}初始高度：{1}，底部：{2}", _uiScrollRectInitwidth, _uiScrollRectInitHight, _uiBottomInitHight);
        //监听玩家推送通道
        this.RegistCmd("Tent_Complete");
        this.RegistCmd("Tent_ReceiveMessages");
        goldBtn.onClick.AddListener(Onclick_Gold);
        UpdateUI();
    }

    void UpdateUI()
    {
        ClearViews();
        TentManager tent = Player.Instance.TentMgr;
        needCostGoldCount = tent.GetImmediateCoin();
        goldTxt.text = Language.Trans("##14051", needCostGoldCount);
        List<TentInfo> t = tent.GetTentInfos();
        // A null list greys and disables the gold button and shows the tip. An empty but non-null
        // list keeps the button active and creates no rows.
        bool isNull = t == null ? true : false;
        goldBtn.SetGray(isNull, false);
        goldBtn.interactable = !isNull;
        tipObj.SetActive(isNull);
        if (!isNull)
        {
            for (int i = 0; i < t.Count; i++)
            {
                // Each row gets TentCallBack as its click handler.
                TentItem item = TentItem.Create(itemTf, TentCallBack, t[i]);
            }
        }
    }

    /// <summary>
    /// With no pop-up yet, one is created for the clicked row. Otherwise the pop-up is destroyed.
    /// Clicking the same row again closes it, and clicking another row collapses the old row and
    /// opens a new pop-up for the clicked one.
    /// </summary>
    void TentCallBack(TentItem tentItem)
    {
        if (tentPopItem == null)
        {
            tentPopItem = TentPopItem.Create(itemTf);
            LastTentItem = tentItem;
        }
        else
        {
            GameObject.Destroy(tentPopItem.gameObject);
            tentItem.ReductionSoldierCount();
            if (tentItem.Id == LastTentItem.Id)
            {
                LastTentItem.IsUp = false;
                LastTentItem.ReductionSoldierCount();
                LastTentItem = null;
            }
            else
            {
                if (LastTentItem != null)
                {
                    LastTentItem.IsUp = false;
                    LastTentItem.ReductionSoldierCount();
                }
                tentPopItem = TentPopItem.Create(itemTf);
                LastTentItem = tentItem;
            }

        }
        if (LastTentItem != null)
        {
            LastTentItem.IsUp = true;
            // Inserting at sibling index + 1 places the pop-up directly below the clicked row, so
            // a row at index 2 gets its pop-up at 3.
            int index = tentItem.gameObject.transform.GetSiblingIndex() + 1;
            // The pop-up gets the row's UpdateSoldierCount, so edits in the pop-up reach that row.
            tentPopItem.ChangeInfo(itemTf, index, tentItem.UpdateSoldierCount, tentItem.Info);
            BottomDown();
        }
        else
        {
            BottomUp();
        }
        // Recomputes the vertical layout after a pop-up is added or removed so the content height
        // matches.
        fitter.SetLayoutVertical();
        vGroup.SetLayoutVertical();
    }

    void BottomUp()
    {
        // Tweens the bottom bar to a local y equal to its recorded height over 0.5 seconds and
        // resets the viewport to its initial height.
        _bottomObj.DOLocalMoveY(_uiBottomInitHight, 0.5f);
        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight);
    }

    void BottomDown()
    {
        BottomUp();
        _uiScrollRect.viewport.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _uiScrollRectInitHight);
        // Slides the bottom bar to local y 0 over 0.5 seconds.
        _bottomObj.DOLocalMoveY(0f, 0.5f);
    }

    /// <summary>
    /// 点击黄金完成治疗
    /// </summary>
    void Onclick_Gold()
    {
        // The price is the one read at the last UpdateUI. The request carries the tent list as it
        // is now.
        if (PrompTools.CheckCoin(needCostGoldCount))
        {
            List<TentInfo> t = Player.Instance.TentMgr.GetTentInfos();
            RqtCoinTreateTentSoldier req = new RqtCoinTreateTentSoldier(t);
            req.Exec();
        }
    }

    /// <summary>
    /// 容器面板RectTransform清空
    /// </summary>
    void ClearViews()
    {
        UIUtils.ClearAll(itemTf);
    }
    
    /// <summary>
    /// 处理指令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Both commands rebuild the full list from TentMgr.
        if (cmd == "Tent_Complete")
        {
            Debug.LogFormat("单个帐篷治疗完成，刷新UI===Cmd：{0}", cmd);
            UpdateUI();
        }
        else if (cmd == "Tent_ReceiveMessages")
        {
            Debug.LogFormat("帐篷推送，刷新UI===Cmd：{0}", cmd);
            UpdateUI();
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
    /// Loads the tent panel prefab synchronously, parents it without keeping world position and
    /// makes it the first sibling.
    /// </summary>
    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject g = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/HospitalTentPanel.prefab");
        g.transform.SetParent(parent, false);
        g.transform.SetAsFirstSibling();
        return g;
    }
}
