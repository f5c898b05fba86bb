/*
 * Popup that lists points rules. SetInitParams chooses the content from the first argument. A
 * ushort array of describe sids gives IntegralItem rows. A MapDataSpecial gives miracle bonus rows
 * built from a common config list. A click on the window's own background object closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;
using HotIL;

public class IntegralWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private Transform content = null;
    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter equals this object only when the click lands on the window root itself
        // rather than on one of its children.
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    private void UpdataDisplay(ushort[] sids)
    {
        if (sids != null)
        { 
            bool flag = true;
            foreach (var sid in sids)
            {
                // Each sid is loaded as a Describe entry, and flag alternates the row backgrounds.
                IntegralItem.Create(content, BaseConfig<Describe, DescribeFactory>.CreateEntity(sid), flag);
                flag = !flag;
            }
        }
    }
    private MapDataSpecial data;
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // Empty arguments, or a first argument of any other type, build nothing.
        if (args.Length != 0)
        {
            if (args[0] is ushort[])
            {
                UpdataDisplay(args[0] as ushort[]);
            }
            else if (args[0] is MapDataSpecial)
            {
                data = args[0] as MapDataSpecial;
                UpdataMapMiracleBonus();
            }
        }
    }
    private void UpdataMapMiracleBonus() 
    {
        // The config's Datas hold describe sids and are narrowed to ushort one at a time.
        int[] datas= CommonConfig.GetConfig(CommonCfgType.MAP_MIRACLEINTEGRAL).Datas;
        bool flag = true;
        for (int i = 0; i < datas.Length; i++)
        {
            Describe describe = BaseConfig<Describe, DescribeFactory>.CreateEntity((ushort)datas[i]);
            // Entries whose Arg1 is "5" or "6" are skipped. flag toggles only for rows that are
            // shown, so the stripes alternate without gaps.
            if (describe.Arg1 != "5" && describe.Arg1 != "6")
            {
                MiracleBonusItem miracleBonusItem = MiracleBonusItem.Create(describe);
                miracleBonusItem.bg.gameObject.SetActive(flag);
                flag = !flag;
                miracleBonusItem.transform.SetParent(content.transform,false);
            }

        }
    }
}
