/*
 * Shows the legion tech buffs. Start fills the explanation with the legion's radius and free
 * count, then creates one buff item under itemTf for each legion tech gain entry. Clicking the
 * window's own background closes it.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Buff界面
/// </summary>
public class LegionTecBuffWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private Text explainTxt = null;
    [SerializeField]
    private Transform itemTf = null;

    protected override void Awake()
    {
        base.Awake();

        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        LegionSelf _legionSelf = Player.Instance.LegionMgr.Self;
        int radius = _legionSelf.TechMgr.GetLegionRadius();
        int count = _legionSelf.TechMgr.GetLegionFreeCount();
        explainTxt.text = Language.Trans("##14283", radius, count);
        List<BaseGain> baseGainData = Player.Instance.BaseGainMgr.GetLegionTecDatas();
        if (baseGainData != null)
        {
            // Entries whose effect type is 28 get false as the third argument to Create, and all
            // others get true.
            for (int index = 0; index < baseGainData.Count; index++)
            {
                //特殊处理集团军数量
                LegionBuffItem.Create(itemTf, baseGainData[index], baseGainData[index].EffectType != 28);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter equals this object only when the click lands on the window itself rather
        // than on a child element.
        if (eventData.pointerEnter == this.gameObject)
        {
            this.Close();
        }
    }
}
