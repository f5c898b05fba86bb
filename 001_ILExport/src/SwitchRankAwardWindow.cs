/*
 * Shows rank awards in two scroll lists, stage awards in the first and total awards in the second.
 * SetInitParams expects both lists, fills one group per award, and selects the first button. The
 * button group's listener then shows only the scroll whose index matches the pressed button. A
 * click whose pointer target is the window object itself closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Core;
using UnityEngine.UI;

public class SwitchRankAwardWindow : UIWindow,IPointerClickHandler
{
    [SerializeField]
    [Header("按钮组")]
    private Buttongroup m_btnGroup  =null;

    [SerializeField]
    [Header("滑动组件")]
    UIScrollRect[] m_scrolls = null;
    protected override void Awake()
    {
        base.Awake();
        
        m_btnGroup.listener += SelectPage;
        
    }
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // The arguments are cast with as, so a missing or wrongly typed list becomes null;
        // UpdataDisplay then logs and adds nothing.
        UpdataDisplay(args[0] as List<ActivityRankAward>, args[1] as List<ActivityRankAward>);
    }
    
    void UpdataDisplay(List<ActivityRankAward> stageAwards,List<ActivityRankAward> totalAwards)
    {
        if (stageAwards == null || totalAwards == null)
        {
            Debug.Log("数据错误！");
            return;
        }
        foreach(ActivityRankAward ara in stageAwards)
        {
            // Scroll 0 holds stage awards and scroll 1 holds total awards, matching button indexes
            // 0 and 1.
            RankAwardGroup.Create(m_scrolls[0].content, ara);
        }
        foreach(ActivityRankAward ara in totalAwards)
        {
            RankAwardGroup.Create(m_scrolls[1].content, ara);
        }

        m_btnGroup.SetSelectBtn(0);
    }

    private void SelectPage(RadioButton btn)
    {
        for (int i=0;i< m_scrolls.Length;i++)
        {
            // Exactly one scroll stays active: the one whose index equals the button's.
            m_scrolls[i].gameObject.SetActive(i == btn.Index);
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks on child elements report that child as pointerEnter, so only clicks on the
        // window's own object close it.
        if (eventData.pointerEnter==this.gameObject)
        {
            Close();
        }
    }

}
