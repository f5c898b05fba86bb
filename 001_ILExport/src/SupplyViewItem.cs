/*
 * Shows the timed-gift slot, switching between a claim button and a countdown with progress, both
 * read from the player's TimeGiftMgr. Clicking closes the overview and issues the TIME_GIFT hint.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
public class SupplyViewItem : OverviewItem
{
    protected override void Awake()
    {
        base.Awake();
        // Subscribed once here rather than in Active, and DisActive only calls the base, so the
        // slot keeps updating each tick.
        this.RegistCmd(CMDDef.ServerTime);
        title.text = Language.Trans("##8649");
        ShowState = false;
        ShowTip = false;
        btn.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Draws once before the first ServerTime tick arrives.
    /// </summary>
    void Start()
    {
        UpdateTime();
    }

    public override void Active()
    {
        base.Active();
    }

    public void OnClick()
    {
        CMDCenter.DispatchCmd(CMDDef.UI_Close_OverView);
        HintExtendManger.Instance.Hint(HintConst.TIME_GIFT);
    }

    public void UpdateTime()
    {
        // A claimable gift hides the countdown and shows the button.
        if (Player.Instance.TimeGiftMgr.CanRecived)
        {
            ShowButton = true;
            ShowState = false;
            ShowProgress = false;
        }
        else
        {
            ShowButton = false;
            ShowState = true;
            ShowProgress = true;
            state.text = Player.Instance.TimeGiftMgr.ResidueTime;
            progress.Percent = Player.Instance.TimeGiftMgr.Percent;
        }
    }
    public override void DisActive()
    {
        base.DisActive();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.ServerTime)
        {
            UpdateTime();
        }
    }

    public static SupplyViewItem Create(Transform parent, int index)
    {
        SupplyViewItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/OverView/ViewItems/SupplyViewItem.prefab", parent).GetComponent<SupplyViewItem>();
        item.index = index;
        return item;
    }
}
