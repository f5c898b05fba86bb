/*
 * A page of the pay window that lists gold top-up offers. Init creates a ChargeGoldControl,
 * instantiates one PayItem per model under the scroll panel, and then sends a NetPayGetInfo
 * request with that control. Show and the "Pay_GoldUpdate" command refresh every item's state.
 * "Pay_Complete" first updates the control's state for an id and flag, then refreshes. The item
 * list exists only after Init has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class PayGoldPanel : PagePanel
{
    /// <summary>
    /// 充值广告
    /// </summary>
    [SerializeField] UIImage advert_Image = null;
    /// <summary>
    /// 滚动窗口
    /// </summary>
    [SerializeField] RectTransform scroll_Panel = null;
    List<PayItem> goldItemList;
    ChargeGoldControl chargeGoldControl;

    protected override void Awake()
    {
        base.Awake();
        // These command names must match the cases in HandlerCmd, or the commands are not received
        // there.
        this.RegistCmd("Pay_GoldUpdate");
        this.RegistCmd("Pay_Complete");
    }
    private void Start()
    {
        // Reports census id 104 once, when the panel starts.
        Player.Instance.GuideCensusManager.SendCensus(104);
    }

    public override void Init()
    {
        chargeGoldControl = new ChargeGoldControl();
        goldItemList = new List<PayItem>();
        Dictionary<ushort, ChargeGoldModel> dic = BaseConfig<ChargeGoldModel, ChargeGoldFactory>.CreateEntities();
        // Items are created in the control's model order and kept in goldItemList so later
        // refreshes can reach them.
        for (int i = 0; i < chargeGoldControl.Models.Count; ++i)
        {
            PayItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gold/PayItem.prefab").GetComponent<PayItem>();
            item.transform.SetParent(scroll_Panel, false);
            item.Data = chargeGoldControl.Models[i];
            goldItemList.Add(item);
        }
        //发送活动信息接口
        new NetPayGetInfo(chargeGoldControl).Exec();
    }


    public override void Show()
    {
        UpdateAllItem();
    }

    void UpdateAllItem()
    {
        for(int i=0;i< goldItemList.Count;++i)
        {
            goldItemList[i].UpdateState();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "Pay_GoldUpdate":
                UpdateAllItem();
                break;
            case "Pay_Complete":
                // args[0] must be a boxed ushort and args[1] a boxed bool; any other runtime type
                // makes the unboxing casts throw InvalidCastException.
                chargeGoldControl.UpdateState((ushort)args[0], (bool)args[1]);
                UpdateAllItem();
                break;
        }
    }
}
