/*
 * Shows one prop requirement of a condition as an icon, name and owned/required count, and opens a
 * purchase or gift flow when touched. Assigning ConditionCell redraws at once. UpdateConditionCell
 * can be called again later to re-read the player's current count, and Create instantiates the
 * prefab under a parent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Core;

public class ConditionPropItem : MonoBehaviour
{
    [SerializeField]
    protected Text m_nameTxt;
    [SerializeField]
    protected Text m_countTxt;
    [SerializeField]
    protected PropIcon m_icon;

    private ConditionCell m_condition;
    public ConditionCell ConditionCell
    {
        set
        {
            m_condition = value;
            UpdateConditionCell();
        }
        get { return m_condition; }
    }

    public void UpdateConditionCell()
    {
        // Cells of any other type leave the icon and texts as they were.
        if (m_condition.Type != ConditionType.Prop)
            return;

        Prop p = Player.Instance.PropMgr.GetProp(m_condition.Sid);
        m_icon.Prop = p;
        m_nameTxt.text = p.Name;

        // Two translation keys are chosen by whether the owned count reaches Value; e.g. owning 3
        // of a required 5 uses the first, owning 5 or more the second.
        if (p.Count < m_condition.Value)
        {
            m_countTxt.text = Language.Trans("##1365", p.Count, m_condition.Value);
        }
        else
        {
            m_countTxt.text = Language.Trans("##1364", p.Count, m_condition.Value);
        }
    }

    public void TouchHandler()
    {
        Prop prop = Player.Instance.PropMgr.GetProp(m_condition.Sid);
        // A hero piece whose hero comes from neither chapters nor the market runs the hero gift
        // check request and returns; every other prop reaches the quick-buy window with its Sid.
        if (prop.type == (uint)Prop.TYPE_HERO_PIECE)
        {
            PropHeroPiece piece = prop as PropHeroPiece;
            Hero h = BaseConfig<Hero, HeroFactory>.GetConfig(piece.hero);

            if (h.t_source != Hero.TYPE_SOURCE_CHAPTER && h.t_source != Hero.TYPE_SOURCE_MARKET)
            {
                // 显示礼包
                new NetPayCheckHeroGift(h.Sid).Exec();
                return;
            }
        }

        UIManager.Instance.ShowWindow(WINDOW_DEF.GoodsQuickBuyWindow, prop.Sid);
    }

    public static ConditionPropItem Create(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/ConditionPropItem.prefab", parent);
        ConditionPropItem item = go.GetComponent<ConditionPropItem>();
        return item;
    }
}
