/*
 * Window listing the legion's buffs. Start registers for legion gold changes, writes the
 * description and the current gold, then rebuilds one LegionBuffItem per buff from BaseGainMgr. A
 * gold change refreshes only the gold text; the item list is built once. The back button closes
 * the window, and so does a click on the window's own background.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

public class LegionBuffWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private UnityEngine.UI.Text desTxt = null;
    [SerializeField]
    private UnityEngine.UI.Text goldTxt = null;
    [SerializeField]
    private Transform itemTf = null;

    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(this.Close);
    }

    protected override void Start()
    {
        base.Start();
        ExtensionICmdReceiver.RegistCmd(this, "Legion_Goldhanged");
        UpdateDisplay();
        UpdateItem();
    }

    private void UpdateDisplay()
    {
        var selfData = Player.Instance.LegionMgr.Self;
        desTxt.text = Language.Trans("军团技能可以为本军团成员提供时效性gain，仅军团长和副军团长可进行开通和续费操作！");
        goldTxt.text = selfData.Gold.ToString();
    }
    
    void UpdateItem()
    {
        ClearViews();
        var buffDatas =  Player.Instance.BaseGainMgr.GetLegionWholeDatas();
        if (buffDatas!=null)
        {
            for (int i = 0; i < buffDatas.Count; i++)
            {
                // Every buff other than EffectType 28 is created with NotShowbutton true, so only
                // type 28 rows can show the open button.
                LegionBuffItem.Create(itemTf, buffDatas[i], !(buffDatas[i].EffectType == 28));//28攻城拔寨。
            }
        }
    }

    private void ClearViews()
    {
        int count = itemTf.childCount;
        // Children are destroyed from the last index down. The loop bound is taken before it
        // starts, and Destroy removes the objects only at the end of the frame.
        for (int i = count - 1; i >= 0; i--)
        {
            GameObject.Destroy(itemTf.GetChild(i).gameObject);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals("Legion_Goldhanged"))
        {
            UpdateDisplay();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter equals this object only when the click lands on the window itself, not on a
        // child element such as an item row.
        if (eventData.pointerEnter == this.gameObject)
        {
            this.Close();
        }
    }
}
